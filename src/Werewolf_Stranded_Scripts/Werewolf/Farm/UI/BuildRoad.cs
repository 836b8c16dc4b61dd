/*
 * Places a road prefab on the block under the mouse and records the change in ItemsSaveManager's
 * swap list. If an earlier swap already sits at that position, its entry is replaced, but the name
 * of the block it first swapped out is kept, so the list holds one entry per spot.
 */
using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class BuildRoad : Paint<Block>
    {
        public GameObject roadPrefab;
        public Vector3 Rotation; //if needed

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
            GameObject block = Mouse.Block.gameObject;
            GameObject newRoad = Instantiate(roadPrefab);

            //this code setup set road in 3d space
            newRoad.transform.position = block.transform.position;
            // Assigning transform.parent keeps the world position that was just set, so this order
            // does not shift the road.
            newRoad.transform.parent = ItemsSaveManager.instance.newMapObjects.transform;
            newRoad.transform.eulerAngles = Rotation; //set local angle to default form here!
            newRoad.name = roadPrefab.name;

            string swappedBlockName;
            // Vector3 == compares within a small tolerance. For example, a fence swapped in for
            // block Grass12 is later covered by a road, and the new entry keeps Grass12 as
            // swappedBlockName rather than the fence's name.
            if (ItemsSaveManager.instance.blockSwapList.Exists(x => x.position == newRoad.transform.position))
            {
                swappedBlockName = ItemsSaveManager.instance.blockSwapList[ItemsSaveManager.instance.blockSwapList.FindIndex(x => x.position == newRoad.transform.position)].swappedBlockName;
                ItemsSaveManager.instance.blockSwapList.RemoveAt(ItemsSaveManager.instance.blockSwapList.FindIndex(x => x.position == newRoad.transform.position));
            }
            else
            {
                swappedBlockName = block.name;
            }


            // The saved rotation is in Euler angles, as the load reads it.
            ItemsSaveManager.instance.blockSwapList.Add(new BlocksSwap
            {
                swappedBlockName = swappedBlockName,
                newBlockPrefabName = roadPrefab.name,
                newBlockName = newRoad.name,
                position = newRoad.transform.position,
                rotation = newRoad.transform.eulerAngles, //rotation
                newBlockGrowth = 0,
                hasSprinkler = false
            });
        }    

        public override bool Requirements()
        {
            // Same test as PlaceCrop: the block must be plowed dirt that accepts a crop.
            return Mouse.Block.IsPlowedDirt && Mouse.Block.CanBePlaceCrop;
        }
    }
}
