/*
 * Marks tree objects as Interactable, so Mouse.Interactable can find them.
 */
namespace Werewolf.Farm.Components
{
    public class Tree : Interactable
    {
    }
}
