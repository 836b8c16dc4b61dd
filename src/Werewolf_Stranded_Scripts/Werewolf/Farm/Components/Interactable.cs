namespace Werewolf.Farm.Components
{
    /// <summary>
    /// Something standing on a block that the pointer can act on.
    /// </summary>
    public class Interactable : Entity
    {
    }
}
