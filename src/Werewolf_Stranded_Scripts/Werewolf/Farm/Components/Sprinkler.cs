/*
 * Waters blocks by distance on the x–z plane each frame, and marks the block it is placed on so
 * crops can't be placed there; destroying the sprinkler clears that mark.
 */
using UnityEngine;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// Waters every block within Radius of it each frame while enabled.
    /// </summary>
    public class Sprinkler : MonoBehaviour
    {
        public float Radius = 1.5f;
        public GameObject RadiusView;
        public GameObject Spray;
        private Block block;

        void Update()
        {
            foreach (var other in BlockManager.blocks ?? new Block[0])
            {
                float x = other.transform.position.x - transform.position.x;
                float z = other.transform.position.z - transform.position.z;
                // Compares squared distances: with Radius 1.5, side neighbours (1) and diagonals
                // (2, under 2.25) are watered, but cells two away (4) are not.
                if (x * x + z * z <= Radius * Radius)
                {
                    other.Water();
                }
            }
        }

        public void UpdateSprinklerRadius()
        {
            RadiusView.transform.localScale = new Vector3(Radius * 2f, 1f, Radius * 2f);
        }

        public void PlaceOn(Block block)
        {
            this.block = block;
            transform.position = block.transform.position;
            // Parented to the block, so destroying the block destroys the sprinkler too.
            transform.SetParent(block.transform);
            block.hasSprinkler = true;
        }

        public void ShowRadius(bool show)
        {
            RadiusView.SetActive(show);
        }

        public void StopSprinkler()
        {
            Spray.SetActive(false);
        }

        void OnDestroy()
        {
            if (block != null)
            {
                block.hasSprinkler = false;
            }
        }
    }
}
