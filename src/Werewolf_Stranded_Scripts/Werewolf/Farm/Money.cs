namespace Werewolf.Farm
{
    /// <summary>
    /// The player's money; ItemsSaveManager saves it under MONEY and restores it on load.
    /// </summary>
    public static class Money
    {
        public static int Value = 500;
    }
}
