/*
 * Spawns the livestock prefab at the block under the mouse and parents it under the saved map
 * objects. It then adds a CowsToSave record with the animal's name, position and growth.
 */
using UnityEngine;
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class PlaceLivestock : Paint<Block>
    {
        public override int Cost { get { return livestock.BuyCost; } }
        public Livestock livestock;
        public int cowsCounter;

        public override void Perform()
        {
            // The counter lives in PlayerPrefs, so names keep counting across sessions. With a
            // stored 3 and prefab Cow, this spawns Cow3 and stores 4.
            cowsCounter = PlayerPrefs.GetInt("CowsCounter");
            var instance = Instantiate(livestock, Mouse.Block.transform.position, Quaternion.identity);
            instance.name = livestock.name + cowsCounter;
            instance.transform.parent = ItemsSaveManager.instance.newMapObjects.transform;
            ItemsSaveManager.instance.cows.Add(new CowsToSave { cowName = instance.transform.name, cowPosition = instance.transform.position, cowGrowth = instance.growth });
            cowsCounter++;
            PlayerPrefs.SetInt("CowsCounter", cowsCounter);
        }

        public override bool Requirements()
        {
            return !Brush.IsCollidingWith<Livestock>();
        }
    }
}
