using UnityEngine;
using UnityEngine.EventSystems;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// One tile of the map. A crop block grows while watered and shows the tier of its Crop
    /// that it has reached.
    /// </summary>
    public class Block : Entity, ISellable, IPointerEnterHandler, IPointerClickHandler
    {
        public string Name;
        public bool IsPlowable;
        public bool IsPlowedDirt;
        public int BuyCost;
        public int SellPrice;
        /// <summary>
        /// Growth a second while watered; 0 for a block with no crop.
        /// </summary>
        public float GrowthRate;
        [Range(0, 1)]
        public float growth;
        public bool hasSprinkler;
        private bool watered;

        public float Growth
        {
            get { return growth; }
        }

        public bool HasSprinkler
        {
            get { return hasSprinkler; }
        }

        public bool CanBePlaceCrop
        {
            get { return !hasSprinkler; }
        }

        /// <summary>
        /// Called by a sprinkler in range; lasts until the next BlockUpdate.
        /// </summary>
        public void Water()
        {
            watered = true;
        }

        public void BlockUpdate()
        {
            if (GrowthRate > 0f && growth < 1f && (watered || Weather.IsRaining))
            {
                growth = Mathf.Min(1f, growth + GrowthRate * Time.deltaTime);
                UpdateGrowthAfterLoad();
            }
            watered = false;
        }

        public void UpdateGrowthAfterLoad()
        {
            var crop = GetComponentInChildren<Crop>();
            if (crop == null)
            {
                return;
            }
            Crop.Tier reached = null;
            foreach (var tier in crop.Tiers)
            {
                tier.Model.SetActive(false);
                if (growth >= tier.Growth)
                {
                    reached = tier;
                }
            }
            reached?.Model.SetActive(true);
        }

        /// <summary>
        /// Puts a copy of the prefab in this block's place and records the swap, one record a
        /// position that keeps the name of the block that was there first.
        /// </summary>
        public void Replace(Block prefab)
        {
            var swaps = ItemsSaveManager.instance.blockSwapList;
            var newBlock = Instantiate(prefab, transform.position, transform.rotation, ItemsSaveManager.instance.newMapObjects.transform);
            newBlock.name = prefab.name;
            int index = swaps.FindIndex(x => x.position == transform.position);
            string swappedBlockName = index < 0 ? name : swaps[index].swappedBlockName;
            if (index >= 0)
            {
                swaps.RemoveAt(index);
            }
            swaps.Add(new BlocksSwap
            {
                swappedBlockName = swappedBlockName,
                newBlockPrefabName = prefab.name,
                newBlockName = newBlock.name,
                rotation = newBlock.transform.eulerAngles,
                position = newBlock.transform.position,
                newBlockGrowth = newBlock.growth,
                hasSprinkler = false
            });
            Destroy(gameObject);
            BlockManager.instance.UpdateBlocksTab();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Mouse.Block = this;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            FindObjectOfType<Brush>().Paint();
        }

        public int SellValue()
        {
            return SellPrice;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool CanSell()
        {
            return GrowthRate > 0f && growth >= 1f;
        }

        public void Sell()
        {
            Money.Value += SellValue();
            Replace(Game.Dirt);
        }
    }
}
