namespace Werewolf.Farm.Services
{
    /// <summary>
    /// Held by WeatherDisplay; none of its members is called.
    /// </summary>
    public class Timer
    {
    }
}
