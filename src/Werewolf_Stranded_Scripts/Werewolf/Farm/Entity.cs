using UnityEngine;

namespace Werewolf.Farm
{
    /// <summary>
    /// Base of the game's behaviours; gives them the scene's Game.
    /// </summary>
    public abstract class Entity : MonoBehaviour
    {
        public static Game Game;
    }
}
