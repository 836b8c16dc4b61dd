/*
 * Clears the block under the mouse. A sprinkler child is destroyed and its save entry is marked
 * sprinkler-free, and a fence block is turned back into dirt. Both can happen in one call.
 */
using Werewolf.Farm.Components;
using UnityEngine;

namespace Werewolf.Farm.UI
{
    public class Demolish : Paint<Block>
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
            if (Mouse.Block.HasSprinkler)
            {
                Destroy(Mouse.Block.GetComponentInChildren<Sprinkler>().gameObject);
                // Finds the swap entry by matching the block's position, the same key BuildRoad
                // uses.
                ItemsSaveManager.instance.blockSwapList[ItemsSaveManager.instance.blockSwapList.FindIndex(x => x.position == Mouse.Block.transform.position)].hasSprinkler = false;
            }

            if(Mouse.Block.GetComponent<Fence>() != null)
            {
                Mouse.Block.Replace(Entity.Game.Dirt);
            }
        }

        public override bool Requirements()
        {
            return Mouse.Block.HasSprinkler || Mouse.Block.GetComponent<Fence>() != null;
        }
    }
}
