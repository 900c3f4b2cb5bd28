// Stands in for the DG in-app store behind DGIAPSDKManager: nothing is ever paid, a restore finds no products.
using System;
using UnityEngine;

namespace DG
{
    public static class Store
    {
        // done(paid)
        public static void Purchase(string productId, Action<bool> done)
        {
            Debug.Log("[Store] Purchase(" + productId + "): not paid");
            done(false);
        }

        // done(ids of the products bought before)
        public static void Restore(Action<string[]> done)
        {
            Debug.Log("[Store] Restore(): nothing found");
            done(new string[0]);
        }
    }
}
