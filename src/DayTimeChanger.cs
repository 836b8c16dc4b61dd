using Funly.SkyStudio;
using UnityEngine;
using UnityEngine.UI;
using Werewolf.Farm;
/// <summary>
/// Maps the game clock onto the sky's time of day; the button toggles between minute and second
/// resolution.
/// </summary>
public class DayTimeChanger : MonoBehaviour
{
    public Button changeTimeBttn;
    public TimeOfDayController timeOfDayController;
    void Start()
    {
        timeOfDayController = FindObjectOfType<TimeOfDayController>();
        changeTimeBttn.onClick.AddListener(() => Clock.isNormal = !Clock.isNormal);
        Clock.isNormal = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (Clock.isNormal == true)
        {
            // skyTime runs 0..1 over a day; 0.00069444444 is 1/1440 per minute, so 12:30 gives 0.5
            // + 0.0208 = 0.5208.
            timeOfDayController.skyTime = (float)Clock.Hours / 24 + 0.00069444444f * Clock.Minutes;
        }
        else
        {
            // Adds seconds at 1/86400 each, so sky movement is continuous between minutes instead
            // of stepping.
            timeOfDayController.skyTime = (float)Clock.Hours / 24 + 0.00069444444f * Clock.Minutes + 0.000011574074f * Clock.Seconds;
        }
    }
}
