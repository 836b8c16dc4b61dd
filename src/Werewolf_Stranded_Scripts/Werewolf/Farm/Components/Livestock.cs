/*
 * An animal's growth rises by GrowthRate per second of frame time, capped at 1, so the default
 * 0.05 takes twenty seconds. Selling adds SellPrice to Money, drops saved cow records with this
 * object's name and destroys it.
 */
using UnityEngine;

namespace Werewolf.Farm.Components
{
    /// <summary>
    /// An animal that grows by itself and can be sold once grown.
    /// </summary>
    public class Livestock : Interactable, ISellable
    {
        [Range(0, 1)]
        public float growth;
        public float GrowthRate = 0.05f;
        public int BuyCost;
        public int SellPrice;

        void Update()
        {
            growth = Mathf.Min(1f, growth + GrowthRate * Time.deltaTime);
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
            return growth >= 1f;
        }

        public void Sell()
        {
            Money.Value += SellValue();
            ItemsSaveManager.instance.cows.RemoveAll(x => x.cowName == name);
            Destroy(gameObject);
        }
    }
}
