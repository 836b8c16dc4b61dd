/*
 * What can be sold on the map: price, object, readiness and sale.
 */
using UnityEngine;

namespace Werewolf.Farm
{
    public interface ISellable
    {
        int SellValue();
        GameObject GetGameObject();
        void Sell();
        bool CanSell();
    }
}
