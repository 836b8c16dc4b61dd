/*
 * A toolbar button that shows or hides the fence panel. The panel starts hidden at Start, and each
 * click runs the base click handling, then flips the panel's active state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{

    public class BuildFenceOpenTab : Paint<Interactable>
    {
        public GameObject FenceTab;

        public int cost;
        public override int Cost
        {
            get
            {
                return cost;
            }
        }

        public override void Perform() { }

        private void Start()
        {
            FenceTab.SetActive(false);
        }
        
        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            FenceTab.SetActive(!FenceTab.activeSelf);            
        }

        /// <summary>
        /// Always false, so CheckRequirements fails for this button whatever the money, and it
        /// never passes as a painting tool.
        /// </summary>
        public override bool Requirements()
        {
            return false;
        }
    }
}
