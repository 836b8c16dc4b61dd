/*
 * Replaces the block under the mouse with the PlowedDirt block, provided the block is plowable and
 * the brush does not overlap a tree.
 */
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class Plow : Paint<Block>
    {
        public int cost;
        public override int Cost
        {
            get
            {
                return cost;
            }
        }
        public Block PlowedDirt;

        public override void Perform()
        {
            Mouse.Block.Replace(PlowedDirt);
        }

        public override bool Requirements()
        {
            return !Brush.IsCollidingWith<Tree>() && Mouse.Block.IsPlowable;
        }
    }
}
