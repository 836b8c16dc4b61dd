using UnityEngine;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// Whether the pointer is over the tool panel, so that map clicks are ignored there.
    /// </summary>
    public class MobileControls : MonoBehaviour
    {
        public static MobileControls instance;
        public bool mouseOver;

        private void Awake()
        {
            instance = this;
        }
    }
}
