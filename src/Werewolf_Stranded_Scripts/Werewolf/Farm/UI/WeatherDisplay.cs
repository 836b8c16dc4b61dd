/*
 * Shows one of four weather icons on this object's Image, refreshed every LateUpdate: day or night
 * follows whether the time-of-day controller's day audio object is active, and rain follows
 * Weather.IsRaining.
 */
using UnityEngine;
using UnityEngine.UI;
using Funly.SkyStudio;
using Werewolf.Farm.Services;

namespace Werewolf.Farm.UI
{
    public class WeatherDisplay : MonoBehaviour
    {

        public Sprite Day;
        public Sprite Night;
        public Sprite DayRain;
        public Sprite NightRain;
        private Timer timer;
        private Image image;

        void Start()
        {
            // LateUpdate reads this every frame, so an Image must be on the same GameObject.
            image = GetComponent<Image>();
        }

        private void LateUpdate()
        {
            if (TimeOfDayController.instance.dayAudio.activeSelf)
            {
                // The sprite is assigned only when it differs from the one chosen by rain state.
                if (image.sprite != DayRain && Weather.IsRaining)
                {
                    image.sprite = DayRain;
                }
                if (image.sprite != Day && !Weather.IsRaining)
                {
                    image.sprite = Day;
                }
            } else {
                if (image.sprite != NightRain && Weather.IsRaining)
                {
                    image.sprite = NightRain;
                }
                if (image.sprite != Night && !Weather.IsRaining)
                {
                    image.sprite = Night;
                }
            }
        }
    }
}
