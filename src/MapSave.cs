/*
 * Saves the list of generated map parts (prefab name, new name, position) and rebuilds the map
 * from it. LoadMap reads the list, clears the generator's map, instantiates each part from the
 * prefab with the matching name under mapParent, and rebuilds the navmesh. It then starts
 * ItemsSaveManager.LoadBlocks, so saved player changes are applied to the rebuilt parts. The waits
 * between steps spread this over 0.3 + 0.3 + 0.1 = 0.7 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Werewolf.Farm;
using Werewolf.Farm.Components;

[Serializable]
public class MapPartsToSave
{
    public SerializableVector3 positon;
    public string prefName;
    public string newName;
    

}
public class MapSave : MonoBehaviour
{
    public static MapSave instance;
    public List<GameObject> mapPartPrefList = new List<GameObject>();
    public List<MapPartsToSave> mapPartsToSaveList = new List<MapPartsToSave>();
    public Transform mapParent;
    
    private void Awake()
    {
        instance = this;
    }

    public void SaveGeneratedMap()
    {

        // The list is written even when it is empty.
        if (mapPartsToSaveList != null)
        {
            DataManager.SaveData("MapSavedParts", mapPartsToSaveList);
        }

    }
    public void LoadGeneratedMap()
    {
        StartCoroutine(LoadMap());
    }
    IEnumerator LoadMap()
    {
        var gen = FindObjectOfType<MapGenerator>();
        DeserializeMapSave();
        yield return new WaitForSeconds(0.3f);
        gen.ClearAll();
        BuildMap();

        yield return new WaitForSeconds(0.3f);
        gen.StartCoroutine(gen.SetNavMesh());
        yield return new WaitForSeconds(0.1f);
        ItemsSaveManager.instance.LoadBlocks();

    }

    void DeserializeMapSave()
    {
        mapPartsToSaveList = DataManager.LoadData<List<MapPartsToSave>>("MapSavedParts");
    }

    private void BuildMap()
    {
        foreach (var mapPart in mapPartsToSaveList)
        {
            foreach (var mapPartPref in mapPartPrefList)
            {
                if (mapPartPref.name == mapPart.prefName)
                {
                    GameObject obj = Instantiate(mapPartPref, new Vector3(mapPart.positon.x, mapPart.positon.y, mapPart.positon.z), Quaternion.identity);
                    // Instances take the saved name instead of the default clone name from
                    // Instantiate.
                    obj.name = mapPart.newName;
                    obj.transform.parent = mapParent;

                    // Parts built from the "Grass" prefab get the Tiers of their child Crop set to
                    // an empty array.
                    if (mapPartPref.name == "Grass")
                    {
                        Crop.Tier[] arr = new Crop.Tier[] { };
                        obj.GetComponentInChildren<Crop>().Tiers = arr;
                    }
                }
            }
            
        }
    }
}
