using System;
using UnityEngine;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// The looks of a crop: each tier's model shows from its growth on.
    /// </summary>
    public class Crop : MonoBehaviour
    {
        public Tier[] Tiers;

        [Serializable]
        public class Tier
        {
            public float Growth;
            public GameObject Model;
        }
    }
}
