using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm
{
    /// <summary>
    /// Holds the scene's shared prefabs and makes itself Entity.Game.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public Block Dirt;

        private void Awake()
        {
            Entity.Game = this;
        }
    }
}
