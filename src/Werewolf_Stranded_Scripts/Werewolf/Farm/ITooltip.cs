/*
 * Something that returns its tooltip text as one string.
 */
namespace Werewolf.Farm
{
    public interface ITooltip
    {
        string Tooltip();
    }
}
