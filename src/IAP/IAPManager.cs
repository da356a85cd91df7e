/*
 * A static store catalog. It holds three special offers, each bundling a weapon, gold, cash and
 * item counts, plus two fixed lists of gold and cash packs. Each entry has a USD price and a
 * sprite size. IDs here are suffixes only; SpecialOffer and IAPItem prepend the shared prefix.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace IAP
{
	public class IAPManager
	{
		public const string OFFER_TITLE_STARTER = "Zombie Starter Special";
		public const string OFFER_TITLE_SURVIVOR = "Zombie Survivor Special";
		public const string OFFER_TITLE_MASTER = "Zombie Master Hunter";

		/// <summary>
		/// Ribbon labels; of these, only RIBBON_BEST_VALUE is used in this class, on the last pack
		/// of each list.
		/// </summary>
		public const string RIBBON_20_OFF = "20% OFF!";
		public const string RIBBON_40_OFF = "40% OFF!";
		public const string RIBBON_50_OFF = "50% OFF!";
		public const string RIBBON_BEST_VALUE = "BEST VALUE!";

		/// <summary>
		/// The number in each offer id matches the whole-dollar part of that offer's price (19.99,
		/// 49.99, 99.99).
		/// </summary>
		public const string OFFER_ID_19 = "specialoffer_19";
		public const string OFFER_ID_49 = "specialoffer_49";
		public const string OFFER_ID_99 = "specialoffer_99";

		/// <summary>
		/// A sprite name followed by its width and height.
		/// </summary>
		public static readonly SaveManager.SpriteSize GOLD_1 = new SaveManager.SpriteSize("gold_bar",152, 109);
		public static readonly SaveManager.SpriteSize GOLD_BIG = new SaveManager.SpriteSize("gold_big",235, 109);
		public static readonly SaveManager.SpriteSize CASH_1 = new SaveManager.SpriteSize("cash_pack_bigger",137, 145);

		/// <summary>
		/// The arguments in order are id, weapon, title, gold 2500, cash 500000, price 19.99, old
		/// price 79.99, 75 percent off, and 4. The last value is multiplied by 3600, so this offer
		/// expires after 14400 seconds. Each item pair is an item key with a count.
		/// </summary>
		public static readonly SpecialOffer OFFER_19 = new SpecialOffer(
		    OFFER_ID_19,
			"G3SG1",
			OFFER_TITLE_STARTER,
			2500,
			500000,
			19.99m,
			79.99m,
			75,
			4)
		{
			TopItem = new KeyValuePair<string, int>("health_kit", 50),
			BottomItem = new KeyValuePair<string, int>("frag_grenade", 50),
			BottomItem2 = new KeyValuePair<string, int>("double_money", 50),
			BottomItem3 = new KeyValuePair<string, int>("more_damage_20", 50),
			BottomItem4 = new KeyValuePair<string, int>("faster_reload_30", 50)
		};

		/// <summary>
		/// Same item keys as OFFER_19, with counts of 100. The 50 percent matches 49.99 against
		/// 99.99, and 3 gives 10800 seconds.
		/// </summary>
		public static readonly SpecialOffer OFFER_49 = new SpecialOffer(
			OFFER_ID_49,
			"PKM",
			OFFER_TITLE_SURVIVOR,
			3500,
			1000000,
			49.99m,
			99.99m,
			50,
			3)
		{
			TopItem = new KeyValuePair<string, int>("health_kit", 100),
			BottomItem = new KeyValuePair<string, int>("frag_grenade", 100),
			BottomItem2 = new KeyValuePair<string, int>("double_money", 100),
			BottomItem3 = new KeyValuePair<string, int>("more_damage_20", 100),
			BottomItem4 = new KeyValuePair<string, int>("faster_reload_30", 100)
		};

		/// <summary>
		/// The largest offer: 5000 gold, 5,000,000 cash and 250 of each item, priced 99.99 against
		/// 199.99 and expiring after 10800 seconds.
		/// </summary>
		public static readonly SpecialOffer OFFER_99 = new SpecialOffer(
			OFFER_ID_99,
			"Jackhammer",
			OFFER_TITLE_MASTER,
			5000,
			5000000,
			99.99m,
			199.99m,
			50,
			3)
		{
			TopItem = new KeyValuePair<string, int>("health_kit", 250),
			BottomItem = new KeyValuePair<string, int>("frag_grenade", 250),
			BottomItem2 = new KeyValuePair<string, int>("double_money", 250),
			BottomItem3 = new KeyValuePair<string, int>("more_damage_20", 250),
			BottomItem4 = new KeyValuePair<string, int>("faster_reload_30", 250)
	    };

		/// <summary>
		/// Sorted by price from 2.99 to 99.99. The two largest packs use the wider GOLD_BIG sprite.
		/// Gold per dollar runs from about 50 (150 / 2.99) to about 120 (12000 / 99.99) for the
		/// last pack.
		/// </summary>
		public static readonly List<IAPItem> GoldItems = new List<IAPItem>
		{
			new IAPItem("luckyfind.3usd", "Lucky Find", CoinType.GOLD, 150, 2.99m, GOLD_1),
			new IAPItem("survivalkit.5usd", "Basic Survival Kit", CoinType.GOLD, 380, 4.99m, GOLD_1),
			new IAPItem("prepperpack.10usd", "Prepper's Stash", CoinType.GOLD, 1000, 9.99m, GOLD_1),
			new IAPItem("survivalistcache.20usd", "Survivalist's Cache", CoinType.GOLD, 1500, 19.99m, GOLD_1),
			new IAPItem("survivalexpert.50usd", "Expert's Storage", CoinType.GOLD, 4500, 49.99m, GOLD_BIG),
			new IAPItem("capitalist.100usd", "Underground Palace", CoinType.GOLD, 12000, 99.99m, GOLD_BIG, RIBBON_BEST_VALUE)
		};

		/// <summary>
		/// All packs share the CASH_1 sprite. Cash per dollar runs from about 20,000 (60000 / 2.99)
		/// to about 75,000 (7500000 / 99.99).
		/// </summary>
		public static readonly List<IAPItem> CashItems = new List<IAPItem>
		{
			new IAPItem("foundwallet.3usd", "Found Wallet", CoinType.CASH, 60000, 2.99m, CASH_1),
			new IAPItem("cashbox.5usd", "Cash Box", CoinType.CASH, 150000, 4.99m, CASH_1),
			new IAPItem("safebox.10usd", "Safebox", CoinType.CASH, 400000, 9.99m, CASH_1),
			new IAPItem("cashcrate.20usd", "Cash Crate", CoinType.CASH, 1000000, 19.99m, CASH_1),
			new IAPItem("baller.50usd", "Baller", CoinType.CASH, 3000000, 49.99m, CASH_1),
			new IAPItem("ancap.100usd", "Capitalist", CoinType.CASH, 7500000, 99.99m, CASH_1, RIBBON_BEST_VALUE)
		};
	}
}
