/*
 * Update advances a float of game seconds and splits it into the static Hours, Minutes and Seconds
 * that Weather reads; Start seeds them from StartHour.
 */
using UnityEngine;

namespace Werewolf.Farm
{
    /// <summary>
    /// Game time of day; Speed game seconds pass each real second, wrapping at 24:00.
    /// </summary>
    public class Clock : MonoBehaviour
    {
        public static bool isNormal;
        public static int Hours;
        public static int Minutes;
        public static int Seconds;

        public float Speed = 600f;
        public int StartHour = 6;
        private float time;

        void Start()
        {
            time = StartHour * 3600f;
            Hours = StartHour;
            Minutes = 0;
            Seconds = 0;
        }

        void Update()
        {
            // At Speed 600, one real second adds ten game minutes, and the modulo wraps 86400 back
            // to midnight.
            time = (time + Time.deltaTime * Speed) % 86400f;
            Hours = (int)(time / 3600f);
            Minutes = (int)(time / 60f) % 60;
            Seconds = (int)time % 60;
        }
    }
}
