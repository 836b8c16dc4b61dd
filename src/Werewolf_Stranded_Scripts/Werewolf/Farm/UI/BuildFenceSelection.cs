/*
 * Turns the block under the mouse into a fence. It spawns the fence prefab at the block's position
 * with the configured rotation and records the swap in ItemsSaveManager so it can be saved. Then
 * it destroys the old block.
 */
using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{

    public class BuildFenceSelection : Paint<Block>
    {
        public Vector3 Rotation;

        public GameObject FencePrefab;

        public int cost;
        public override int Cost
        {
            get
            {
                return cost;
            }
        }

        /// <summary>
        /// Per-instance count that only gives fences distinct names such as Fence0 and Fence1. It
        /// is not stored, so it starts at zero for each new tool instance.
        /// </summary>
        private int fenceCounter = 0;

        public override void Perform()
        {
            GameObject block = Mouse.Block.gameObject;
            GameObject newFence = Instantiate(FencePrefab);

            //this code setup set fence in 3d space
            newFence.transform.parent = ItemsSaveManager.instance.newMapObjects.transform;
            newFence.transform.position = block.transform.position;
            newFence.transform.eulerAngles = Rotation; //set local angle to default form here!
            newFence.name = "Fence" + fenceCounter;

            //this code setup set fence in data to be saved
            ItemsSaveManager.instance.blockSwapList.Add(new BlocksSwap
            {
                swappedBlockName = Mouse.Block.gameObject.name,
                newBlockPrefabName = FencePrefab.name,
                newBlockName = newFence.name,
                rotation = newFence.transform.eulerAngles,
                position = newFence.transform.position,
                newBlockGrowth = 0,
                hasSprinkler = false
            });

            fenceCounter++;

            // The block's name has already been copied into the swap record above, so the block
            // can go now.
            Destroy(block);
        }

        public override bool Requirements()
        {
            // Fails whenever the brush overlaps any Interactable.
            return !Brush.IsCollidingWith<Interactable>();
        }
    }
}
