/*
 * A zero-cost tool whose requirements always pass; it performs nothing itself.
 */
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class Inspector : Paint<Inspector>
    {
        public override bool Requirements()
        {
            return true;
        }
    }
}
