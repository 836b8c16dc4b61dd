/*
 * Sells the sellable under the mouse, first passing its SellValue and position to
 * ScoreFloat.Print.
 */
using Werewolf.Farm.Behaviours;

namespace Werewolf.Farm.UI
{
    public class Sell : Paint<Sell>
    {
        public override void Perform()
        {
            if (Requirements())
            {
                ScoreFloat.Print(Mouse.Sellable.SellValue(), Mouse.Sellable.GetGameObject().transform.position);
                Mouse.Sellable.Sell();
            }        
        }

        public override bool Requirements()
        {
            // The null check comes first, so CanSell is never called on a missing target.
            return Mouse.Sellable != null && Mouse.Sellable.CanSell();
        }
    }
}
