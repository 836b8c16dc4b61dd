/*
 * Supplies a Cost of zero for tools that do not override it.
 */
namespace Werewolf.Farm.UI
{
    public abstract class Paint<T> : PaintBase
    {
        public override int Cost
        {
            get
            {
                return 0;
            }
        }
    }
}
