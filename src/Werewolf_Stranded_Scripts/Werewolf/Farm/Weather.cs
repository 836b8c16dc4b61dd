using UnityEngine;

namespace Werewolf.Farm
{
    /// <summary>
    /// At each new game hour, rain starts or stops by RainChance.
    /// </summary>
    public class Weather : MonoBehaviour
    {
        public static bool IsRaining;

        [Range(0, 1)]
        public float RainChance = 0.25f;
        private int hour;

        void Start()
        {
            hour = Clock.Hours;
        }

        void Update()
        {
            if (Clock.Hours != hour)
            {
                hour = Clock.Hours;
                IsRaining = Random.value < RainChance;
            }
        }
    }
}
