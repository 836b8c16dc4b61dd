/*
 * Saves and restores the player's changes to a generated farm map: bought blocks that replaced
 * original ones, cows, felled trees, the house position and money. The data is kept in
 * serializable lists and stored through DataManager under named keys. Loading indexes the map's
 * original trees and blocks, reads the saved lists, destroys felled trees, rebuilds swapped blocks
 * from prefabs under newMapObjects, respawns cows and the house, then refreshes BlockManager and
 * turns on its updates. Saved entries are matched to objects by name, and swapped blocks on save
 * by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Werewolf.Farm;
using Werewolf.Farm.Components;
using Wugner.Localize;

[Serializable]
public struct SerializableVector3
{
    public float x;
    public float y;
    public float z;

    public SerializableVector3(float rX, float rY, float rZ)
    {
        x = rX;
        y = rY;
        z = rZ;
    }

    public static implicit operator Vector3(SerializableVector3 rValue)
    {
        return new Vector3(rValue.x, rValue.y, rValue.z);
    }

    public static implicit operator SerializableVector3(Vector3 rValue)
    {
        return new SerializableVector3(rValue.x, rValue.y, rValue.z);
    }
}
[Serializable]
public class BlocksSwap
{
    public string swappedBlockName;
    public string newBlockPrefabName;
    public string newBlockName;
    public SerializableVector3 rotation;
    /// <summary>
    /// On save this finds the live block under newMapObjects; on load the new block goes at the
    /// replaced block's position, not this one.
    /// </summary>
    public SerializableVector3 position;
    public float newBlockGrowth;
    public bool hasSprinkler;

}
[Serializable]
public class CowsToSave
{
    public string cowName;
    public float cowGrowth;
    public SerializableVector3 cowPosition;
}
[Serializable]
public class TreesToDelete
{
  public string treeName; 
}
[Serializable]
public class HousePosClass
{
    public SerializableVector3 housePos;
}
public class ItemsSaveManager : MonoBehaviour
{
    public static ItemsSaveManager instance; 

    public List<Transform> trees = new List<Transform>();
    public List<Transform> blocks = new List<Transform>();
    public List<CowsToSave> cows = new List<CowsToSave>();
    public List<TreesToDelete> treesToDelete = new List<TreesToDelete>();
    public List<BlocksSwap> blockSwapList = new List<BlocksSwap>();
    public List<GameObject> blockToBuy = new List<GameObject>();
    public List<HousePosClass> housePosList = new List<HousePosClass>();

    public GameObject map;
    /// <summary>
    /// Parent of everything placed at runtime or rebuilt on load; SaveBlocksIe reads current state
    /// only from its descendants.
    /// </summary>
    public GameObject newMapObjects;
    public GameObject sprinkler;
    public GameObject cowPrefab;
    public GameObject housePrefab;

    private void Awake()
    {
        instance = this;
    }


    public void StartMap()
    {
        trees.Clear();
        blocks.Clear();
        SetMapItemsToLists();

    }
    /// <summary>
    /// Only active objects are scanned, map itself included, and an object with a Tree component is
    /// listed as a tree even if it also has a Block.
    /// </summary>
    private void SetMapItemsToLists()
    {
        Transform[] children = map.GetComponentsInChildren<Transform>();
        foreach (var child in children)
        {
            if (child.GetComponent<Werewolf.Farm.Components.Tree>() != null)
            {
                trees.Add(child);

            }
            else if (child.GetComponent<Block>() != null)
            {
                blocks.Add(child);

            }

        }

    }

    /// <summary>
    /// Remembers a felled tree by name until the next save writes the list; each call adds an
    /// entry, even for a name already listed.
    /// </summary>
    public void SaveDeletedTreeToList( GameObject treeObject)
    {
        TreesToDelete treeToDelete = new TreesToDelete();
        treeToDelete.treeName = treeObject.name;
        treesToDelete.Add(treeToDelete);
    }

    private void SerializeDeletedTrees()
    {
        if (treesToDelete != null)
        {
            DataManager.SaveData("TreesToDelete", treesToDelete);
        }
    }

    private void DeserializeDeletedTrees()
    {
        if (PlayerPrefs.HasKey("TreesToDelete"))
        {
            treesToDelete = DataManager.LoadData<List<TreesToDelete>>("TreesToDelete");
        }

    }
    /// <summary>
    /// Destroys every tree whose name matches any entry, so trees sharing a name all go. Destroy is
    /// deferred to the end of the frame, so the list stays intact during the loop.
    /// </summary>
    private void LoadDeletedTrees()
    {
        for (int i = 0; i < trees.Count; i++)
        {
            for (int j = 0; j < treesToDelete.Count; j++)
            {
                if (treesToDelete[j].treeName == trees[i].name)
                {
                    Destroy(trees[i].gameObject);
                }
            }
            
        }

    }



    #region BLOCKS
    public void SaveBlocks()
    {

        // The write happens in a coroutine, so the data is not stored when this returns but about
        // 0.5 s later.
        StartCoroutine(SaveBlocksIe());
    }
    public void LoadBlocks()
    {
        StartCoroutine(LoadBlocksIe());
    }
    IEnumerator SaveBlocksIe()
    {
        PlayerPrefs.SetInt("MONEY", Money.Value);

        // For each descendant of newMapObjects, including itself, a swap at the same position
        // takes the block's current growth and sprinkler flag, and a cow with the same name takes
        // its growth and position.
        Transform[] childrenNewMapPar = newMapObjects.GetComponentsInChildren<Transform>();
        foreach (var child in childrenNewMapPar)
        {
            for (int i = 0; i < blockSwapList.Count; i++)
            {
                if (blockSwapList[i].position == child.position)
                {
                    Debug.Log("done");
                    if (child.GetComponent<Block>() != null)
                    {
                        blockSwapList[i].newBlockGrowth = child.GetComponent<Block>().Growth;
                        blockSwapList[i].hasSprinkler = child.GetComponent<Block>().hasSprinkler;
                        Debug.Log(child.GetComponent<Block>().hasSprinkler.ToString() + child.name);
                    }
                    
                }
            }
            for (int i = 0; i < cows.Count; i++)
            {
                if (cows[i].cowName == child.name)
                {
                    cows[i].cowGrowth = child.GetComponent<Livestock>().growth;
                    cows[i].cowPosition = child.position;
                   
                }
            }


        }
       

       

        // Lists are written 0.4 s in and flushed to disk by PlayerPrefs.Save 0.1 s after that.
        yield return new WaitForSeconds(0.4f);
        SerializeDeletedTrees();
        SaveSerializedData();
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.Save();
    }

    private void SaveSerializedData()
    {
        // An empty swap list is not written; the cow list is, so sold cows stay sold.
        if (blockSwapList != null && blockSwapList.Count > 0)
        {
            DataManager.SaveData("blocksVal", blockSwapList);


        }
        if (cows != null)
        {
            DataManager.SaveData("cowVal", cows);


        }

    }

    IEnumerator LoadBlocksIe()
    {
       
        // StartMap runs first, so trees and blocks hold the original map objects that the saved
        // names refer to.
        StartMap();
        yield return new WaitForSeconds(0.05f);
        
        LoadSerializedData();

        yield return new WaitForSeconds(0.5f);
        LoadDeletedTrees();
        

        LoadBlocksList();
        LoadCowsList();
        LoadHouse();
        yield return new WaitForSeconds(1f);
        // The block array is refreshed only after the new blocks exist and the replaced ones are
        // gone, and canUse turns on 0.5 s later, so updates start with a filled array: 0.05 + 0.5
        // + 1 + 0.5 = 2.05 s after LoadBlocks.
        BlockManager.instance.UpdateBlocksTab();
        yield return new WaitForSeconds(0.5f);
        BlockManager.instance.canUse = true;

    }

    /// <summary>
    /// Each list or value is replaced only when its key exists, so on a first run the current
    /// in-memory values stay.
    /// </summary>
    private void LoadSerializedData()
    {
        if (PlayerPrefs.HasKey("blocksVal"))
        {
            blockSwapList = DataManager.LoadData<List<BlocksSwap>>("blocksVal");

        }
        if (PlayerPrefs.HasKey("cowVal"))
        {
            cows = DataManager.LoadData<List<CowsToSave>>("cowVal");
        }
        if (PlayerPrefs.HasKey("MONEY"))
        {
            Money.Value = PlayerPrefs.GetInt("MONEY");
        }
        DeserializeDeletedTrees();
    }
    private void LoadCowsList()
    {
        
        // Each cow is respawned with its saved name, which lets the next save find it among the
        // descendants of newMapObjects.
        if (cows != null && cows.Count > 0)
        {
            foreach (var cow in cows)
            {
                GameObject newCow = Instantiate(cowPrefab, cow.cowPosition, Quaternion.identity);
                newCow.transform.parent = newMapObjects.transform;
                newCow.transform.position = cow.cowPosition;
                newCow.name = cow.cowName;
                newCow.GetComponent<Livestock>().growth = cow.cowGrowth;


            }
        }
    }
    /// <summary>
    /// For each saved swap, finds the original block and the prefab by name. On a match it builds
    /// the new block at the original's position with the saved rotation and growth, adds a
    /// sprinkler if flagged, and destroys the original.
    /// </summary>
    private void LoadBlocksList()
    {
       
        if (blockSwapList != null)
        {
            GameObject newBlockInRow;
            foreach (var item in blockSwapList)
            {
                foreach (var child in blocks)
                {
                    if (item.swappedBlockName == child.name)
                    {
                        foreach (var newPrefBlock in blockToBuy)
                        {
                            if (item.newBlockPrefabName == newPrefBlock.name)
                            {
                                newBlockInRow = Instantiate(newPrefBlock, child.transform.position, Quaternion.identity);
                                newBlockInRow.transform.parent = newMapObjects.transform;
                                newBlockInRow.transform.rotation = Quaternion.Euler(item.rotation);
                                Debug.Log("Instantiated " + newBlockInRow.name);
                                if (newBlockInRow.GetComponent<Block>() != null)
                                {
                                    newBlockInRow.GetComponent<Block>().growth = item.newBlockGrowth;
                                    newBlockInRow.GetComponent<Block>().UpdateGrowthAfterLoad();
                                }
                                if (item.hasSprinkler)
                                {
                                    GameObject spri = Instantiate(sprinkler);
                                    spri.GetComponent<Sprinkler>().UpdateSprinklerRadius();
                                    spri.GetComponent<Sprinkler>().PlaceOn(newBlockInRow.GetComponent<Block>());
                                }
                                
                                // Because Destroy is deferred, the blocks list is not changed
                                // while it is being looped over.
                                Destroy(child.gameObject);
                                Debug.Log("Destroyed " + child.gameObject.name);
                            }
                        }


                    }

                }
            }
        }
    }

    #endregion

    #region HOUSE
    public void SaveHouse(Vector3 pos)
    {
        HousePosClass housePosCl = new HousePosClass();
        housePosCl.housePos = pos;
        // Only the latest position is kept, as loading uses the first stored one.
        housePosList.Clear();
        housePosList.Add(housePosCl);

        DataManager.SaveData("HousePos", housePosList);
        

    }

    /// <summary>
    /// Only the first stored position is used; the house is placed under newMapObjects, set to
    /// layer 10, and its footprint hidden.
    /// </summary>
    private void LoadHouse()
    {
        if (PlayerPrefs.HasKey("HousePos"))
        {
            housePosList = DataManager.LoadData<List<HousePosClass>>("HousePos");
            Vector3 posit = housePosList[0].housePos;
            GameObject objhouse = Instantiate(housePrefab, posit, Quaternion.identity, newMapObjects.transform);
            objhouse.transform.position = posit;
            objhouse.transform.gameObject.layer = 10;
            objhouse.transform.GetComponentInChildren<HouseFootprint>().Hide();
            
        }
    }
    #endregion 
}
