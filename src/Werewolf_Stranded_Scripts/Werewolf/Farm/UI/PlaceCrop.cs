/*
 * Plants the chosen crop block in place of the block under the mouse and charges the crop's
 * BuyCost. Only plowed dirt that accepts crops qualifies.
 */
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class PlaceCrop : Paint<Block>
    {
        public override int Cost { get { return Crop.BuyCost; } }
        public Block Crop;

        public override void Perform()
        {
            Mouse.Block.Replace(Crop);
        }

        public override bool Requirements()
        {
            return Mouse.Block.IsPlowedDirt && Mouse.Block.CanBePlaceCrop;
        }
    }
}
