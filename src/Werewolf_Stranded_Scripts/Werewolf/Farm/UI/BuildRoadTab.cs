/*
 * Toggles the road panel on each click, and the panel is hidden at Start. Requirements is always
 * false, so it never passes CheckRequirements.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class BuildRoadTab : Paint<Interactable>
    {
        public GameObject roadTab;

        private void Start()
        {
            roadTab.SetActive(false);
        }

        public override void Perform() { }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Base handling plays the click and calls Brush.Set before the panel toggles.
            base.OnPointerClick(eventData);
            roadTab.SetActive(!roadTab.activeSelf);
        }

        public override bool Requirements()
        {
            return false;
        }

    }
}
