/*
 * A zero-cost selection tool whose requirements always pass and which performs nothing.
 */
using Werewolf.Farm.Components;

namespace Werewolf.Farm.UI
{
    public class Select : Paint<Interactable>
    {
        public override bool Requirements()
        {
            return true;
        }
    }
}
