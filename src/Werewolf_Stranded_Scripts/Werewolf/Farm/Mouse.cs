using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm
{
    /// <summary>
    /// What the pointer is on: the block, the interactable standing on it and what can be sold
    /// there.
    /// </summary>
    public static class Mouse
    {
        public static Block Block;

        public static Interactable Interactable
        {
            get
            {
                foreach (var interactable in Object.FindObjectsOfType<Interactable>())
                {
                    if (IsOnBlock(interactable))
                    {
                        return interactable;
                    }
                }
                return null;
            }
        }

        public static ISellable Sellable
        {
            get { return Interactable as ISellable ?? Block; }
        }

        /// <summary>
        /// True when the component stands on the pointed block: the same x and z.
        /// </summary>
        public static bool IsOnBlock(Component component)
        {
            var position = component.transform.position;
            return Block != null && position.x == Block.transform.position.x && position.z == Block.transform.position.z;
        }
    }
}
