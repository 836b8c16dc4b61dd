// Replacements of the outside packages the game uses: DOTween (DG.Tweening), the sky renderer
// of Sky Studio (Funly.SkyStudio, a plain stand-in: no sky is drawn) and the localization
// package (Wugner.Localize).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    /// <summary>
    /// Moves its target's x linearly to the end value over the duration, one step a frame.
    /// </summary>
    public class Tweener : MonoBehaviour
    {
        private static GameObject host;
        private Transform target;
        private float from;
        private float to;
        private float duration;
        private float elapsed;

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        internal static Tweener MoveX(Transform target, float to, float duration)
        {
            if (host == null)
            {
                host = new GameObject("[DOTween]");
            }
            var tween = host.AddComponent<Tweener>();
            tween.target = target;
            tween.from = target.position.x;
            tween.to = to;
            tween.duration = duration;
            return tween;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            float t = Math.Min(1f, elapsed / duration);
            var position = target.position;
            position.x = from + (to - from) * t;
            target.position = position;
            if (t >= 1f)
            {
                Destroy(this);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Tweener.MoveX(target, endValue, duration);
        }
    }
}

namespace Funly.SkyStudio
{
    /// <summary>
    /// Keeps dayAudio active while skyTime is in daytime (0.25 to 0.75).
    /// </summary>
    public class TimeOfDayController : MonoBehaviour
    {
        public static TimeOfDayController instance;
        public float skyTime;
        public GameObject dayAudio;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            dayAudio.SetActive(skyTime >= 0.25f && skyTime < 0.75f);
        }
    }
}

namespace Wugner.Localize
{
    public class RuntimeVocabularyEntry
    {
        public string Content;
    }

    /// <summary>
    /// Reads Resources/Vocabulary.txt from the output folder, one id=text a line.
    /// </summary>
    public static class Localization
    {
        private static Dictionary<string, string> entries;

        public static RuntimeVocabularyEntry GetEntry(string id)
        {
            if (entries == null)
            {
                entries = new Dictionary<string, string>();
                foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Vocabulary.txt")))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        entries[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            entries.TryGetValue(id, out var content);
            return new RuntimeVocabularyEntry { Content = content };
        }
    }
}
