using UnityEngine;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// The outline of a house shown while it is placed.
    /// </summary>
    public class HouseFootprint : MonoBehaviour
    {
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
