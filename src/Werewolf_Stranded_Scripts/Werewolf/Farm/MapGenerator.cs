/*
 * Builds the farm ground at start: with a saved map under MapSavedParts it hands over to MapSave,
 * otherwise it fills a Width by Depth grid with random parts, records and saves them, then marks
 * BlockManager usable. ClearAll empties the map and the placed objects; the navigation mesh is
 * built one frame later.
 */
using System.Collections;
using Unity.AI.Navigation;
using UnityEngine;

namespace Werewolf.Farm
{
    /// <summary>
    /// Loads the saved map, or makes and saves a new one of random parts when none is saved.
    /// </summary>
    public class MapGenerator : MonoBehaviour
    {
        public int Width = 10;
        public int Depth = 10;
        public NavMeshSurface Surface;

        void Start()
        {
            var map = MapSave.instance;
            if (PlayerPrefs.HasKey("MapSavedParts"))
            {
                map.LoadGeneratedMap();
                return;
            }
            for (int i = 0; i < Width * Depth; i++)
            {
                var prefab = map.mapPartPrefList[Random.Range(0, map.mapPartPrefList.Count)];
                // Cell index to grid: with Width 10, i = 23 lands at x 3, z 2.
                var position = new Vector3(i % Width, 0f, i / Width);
                var part = Instantiate(prefab, position, Quaternion.identity, map.mapParent);
                part.name = prefab.name + i;
                map.mapPartsToSaveList.Add(new MapPartsToSave { positon = position, prefName = prefab.name, newName = part.name });
            }
            map.SaveGeneratedMap();
            StartCoroutine(SetNavMesh());
            BlockManager.instance.UpdateBlocksTab();
            BlockManager.instance.canUse = true;
        }

        /// <summary>
        /// Destroys the map's parts and the objects placed on it.
        /// </summary>
        public void ClearAll()
        {
            foreach (var parent in new[] { MapSave.instance.mapParent, ItemsSaveManager.instance.newMapObjects.transform })
            {
                foreach (var child in parent.GetComponentsInChildren<Transform>())
                {
                    // Only direct children are destroyed; GetComponentsInChildren also returns the
                    // parent itself and deeper objects, which go with their parent.
                    if (child.parent == parent)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }

        public IEnumerator SetNavMesh()
        {
            yield return null;
            Surface.BuildNavMesh();
        }
    }
}
