/*
 * Print builds a labelled object showing the value after a plus sign and attaches this behaviour,
 * whose Update then lifts it and counts down its life.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Werewolf.Farm.Behaviours
{
    /// <summary>
    /// A "+value" label that rises from a spot and is gone after a second.
    /// </summary>
    public class ScoreFloat : MonoBehaviour
    {
        public float Speed = 1f;
        public float Lifetime = 1f;

        public static void Print(int value, Vector3 position)
        {
            var label = new GameObject("ScoreFloat");
            label.transform.position = position;
            label.AddComponent<Text>().text = "+" + value;
            label.AddComponent<ScoreFloat>();
        }

        void Update()
        {
            transform.position = transform.position + new Vector3(0f, Speed * Time.deltaTime, 0f);
            Lifetime -= Time.deltaTime;
            // With the default Speed and Lifetime of 1, the label rises about one unit in one
            // second before it is destroyed.
            if (Lifetime <= 0f)
            {
                Destroy(gameObject);
            }
        }
    }
}
