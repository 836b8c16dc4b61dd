namespace Werewolf.Farm.Components
{
    /// <summary>
    /// Marks a fence block.
    /// </summary>
    public class Fence : Entity
    {
    }
}
