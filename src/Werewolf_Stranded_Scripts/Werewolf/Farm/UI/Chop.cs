/*
 * Chopping tool. When the thing under the mouse is a tree, it records the tree as deleted for
 * saving, then destroys it.
 */
using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class Chop : Paint<Interactable>
    {
        public int cost;
        public override int Cost
        {
            get
            {
                return cost;
            }
        }

        public override void Perform()
        {
            Debug.Log("performingChoop");
            ItemsSaveManager.instance.SaveDeletedTreeToList(Mouse.Interactable.gameObject);
            Destroy(Mouse.Interactable.gameObject);
        }

        public override bool Requirements()
        {
            Debug.Log(Mouse.Interactable + " interactable");
            // Fully qualified because UnityEngine also defines a Tree class, and both namespaces
            // are imported here.
            return Mouse.Interactable is Werewolf.Farm.Components.Tree;
        }
    }
}
