// Billing stand-in for the Soomla store (namespace Soomla.Store). It answers unpaid: BuyItem
// completes no purchase and raises no OnMarketPurchase, and nothing here can make it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;

        public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

        internal static void Initialized() { if (OnSoomlaStoreInitialized != null) OnSoomlaStoreInitialized(); }

        // Host side: drops every listener between runs.
        internal static void HostReset()
        {
            OnSoomlaStoreInitialized = null;
            OnMarketPurchase = null;
        }
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            Debug.Log("Billing stand-in: store initialized with " + storeAssets.GetType().Name);
            StoreEvents.Initialized();
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Debug.Log("Billing stand-in: purchase of " + itemId + " not completed (unpaid)");
        }
    }
}
