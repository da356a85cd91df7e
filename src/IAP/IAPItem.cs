/*
 * A fixed store entry for an in-app purchase. It holds a product ID built from a shared prefix
 * plus a short id, a display name, the currency type and amount granted, a USD price, a sprite
 * size and an optional ribbon label. Every property has a private setter, so values are fixed once
 * constructed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IAP
{
    public class IAPItem
    {
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        internal IAPItem()
        {
        }

        public IAPItem(string id, string name, CoinType coinType, int amountAdded, decimal price, SaveManager.SpriteSize sprite)
        {
            // Callers pass only the id suffix, such as "luckyfind.3usd", and the fixed
            // reverse-domain prefix is prepended here.
            ID = "com.peldelia.killdead." + id;
            Name = name;
            CoinTypeAdded = coinType;
            AmountAdded = amountAdded;
            USDPrice = price;
            SpriteSize = sprite;
        }

        /// <summary>
        /// Same as the six-argument constructor, but also sets RibbonText, which the shorter form
        /// leaves unset.
        /// </summary>
        public IAPItem(string id, string name, CoinType coinType, int amountAdded, decimal price, SaveManager.SpriteSize sprite, string ribbonText)
        {
            ID = "com.peldelia.killdead." + id;
            Name = name;
            CoinTypeAdded = coinType;
            AmountAdded = amountAdded;
            USDPrice = price;
            SpriteSize = sprite;
            RibbonText = ribbonText;
        }

        public ObscuredString ID { get; private set; }

        public ObscuredString Name { get; private set; }

        public ObscuredString RibbonText { get; private set; }

        public CoinType CoinTypeAdded { get; private set; }

        public ObscuredInt AmountAdded { get; private set; }

        public ObscuredDecimal USDPrice { get; private set; }

        public ObscuredString CurrencySymbol { get; private set; }

        public SaveManager.SpriteSize SpriteSize { get; private set; } 
    }
}
