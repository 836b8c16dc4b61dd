/*
 * Calls BlockUpdate on each Block once per frame through a scheduled Unity job that Update waits
 * on, once the block array has been filled and canUse is on.
 */
using UnityEngine;
using Werewolf.Farm.Components;
using Unity.Jobs;

public class BlockManager : MonoBehaviour
{
    public static BlockManager instance;
    public bool canUse = false;
    public static Block[] blocks;
    private JobHandle jobHandle;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
       
       
    }

    
    void Update()
    {
        if (canUse)
        {
            jobHandle = BlockTaskJob();
            // Complete blocks until the job ends, so the blocks finish updating within this frame.
            jobHandle.Complete();
        }
    }

    
    public void UpdateBlocksTab()
    {
        // Takes a snapshot of the Blocks present now, so blocks created later are left out until
        // this runs again.
        blocks = FindObjectsOfType<Block>();
    }
    public static void BlocksUpdatesJobs()
    {
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i].BlockUpdate();
        }
    }
    private JobHandle BlockTaskJob()
    {
        BlockJob job = new BlockJob();
     
        return job.Schedule();
       
    }
}
public struct BlockJob : IJob
{
    public void Execute()
    {
        BlockManager.BlocksUpdatesJobs();
    }
}
