/*
 * Provides a static instance and the three currency token strings that PlayerData15 uses when
 * reporting purchased and consumed amounts through ItemPurchased and ItemConsumed; ReadFromServer
 * reports a zero purchase for each token. IsTransactionsWaiting reports whether the transaction
 * queue holds anything, and HasSynced returns true.
 */
using System.Collections.Generic;
using UnityEngine;

class PlayerInventory : MonoBehaviour
{
    /// <summary>
    /// Callers pass these constants as the item name to identify which currency changed.
    /// </summary>
    public const string TOKEN_GOLD = "Gold";
    public const string TOKEN_CREDITS = "Credits";
    public const string TOKEN_RESEARCH = "ResearchPoints";

    private bool m_hasSynced = false;
    private List<Transaction> m_tranactionQueue = new List<Transaction>(4);

    private class Transaction
    {
        public string item = string.Empty;
        public int amount;
        public bool isPurchase;
        public bool posted;
        /// <summary>
        /// NUM_PRODUCTS is the default, which PlayerData15 also passes for awards that did not come
        /// from a store product.
        /// </summary>
        public Purchases.eProduct productID = Purchases.eProduct.NUM_PRODUCTS;
    }
    
    private static PlayerInventory g_instance = null;

    private void Awake()
    {
        g_instance = this;
    }

    public void ReadFromServer()
    {
        ItemPurchased(PlayerInventory.TOKEN_GOLD, 0);
        ItemPurchased(PlayerInventory.TOKEN_CREDITS, 0);
        ItemPurchased(PlayerInventory.TOKEN_RESEARCH, 0);
        return;
    }

    public void ItemPurchased(string item, int amount, Purchases.eProduct productID = Purchases.eProduct.NUM_PRODUCTS)
    {
    }

    public void ItemConsumed(string item, int amount)
    {
    }

    public bool IsTransactionsWaiting()
    {
        return m_tranactionQueue.Count > 0;
    }

    public bool HasSynced()
    {
        return true;
    }

    public static PlayerInventory Instance()
    {
        return g_instance;
    }
}
