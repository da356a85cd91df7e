/*
 * A bundled store offer: a product ID built from a shared prefix, a weapon name, gold and cash
 * amounts, up to five item-count pairs set through object initializers, and current price, old
 * price, percent off and expiry time.
 */
using System.Collections.Generic;

namespace IAP
{
	public class SpecialOffer
	{
		/// <summary>
		/// The last argument is multiplied by 3600, so 4 gives ExpireSeconds 14400.
		/// </summary>
		public SpecialOffer(string id, string weapon, string name, int gold, int cash, decimal usdPrice, decimal oldPrice, int off, int initialExpireInSeconds)
		{
			ID = "com.peldelia.killdead." + id;
			Gold = gold;
			Cash = cash;
			Weapon = weapon;
			USDPrice = usdPrice;
			OldUSDPrice = oldPrice;
			PrecentOff = off;
			ExpireSeconds = initialExpireInSeconds * 60 * 60;
			Name = name;
		}
		
		/// <summary>
		/// The short form leaves Name null and both prices, PrecentOff and ExpireSeconds at zero.
		/// </summary>
		public SpecialOffer(string id, string weapon, int gold, int cash)
		{
			ID = "com.peldelia.killdead." + id;
			Gold = gold;
			Cash = cash;
			Weapon = weapon;
		}

		public string ID { get; private set; }

		public string Name { get; private set; }

		public string Weapon { get; private set; }

		/// <summary>
		/// Each pair is an item key with a count. Unlike the other properties, these have public
		/// setters, so they are filled by object initializers after construction.
		/// </summary>
		public KeyValuePair<string, int> TopItem { get; set; }

		public KeyValuePair<string, int> BottomItem { get; set; }

		public KeyValuePair<string, int> BottomItem2 { get; set; }

		public KeyValuePair<string, int> BottomItem3 { get; set; }

		public KeyValuePair<string, int> BottomItem4 { get; set; }

		public decimal USDPrice { get; private set; }

		public decimal OldUSDPrice { get; private set; }

		public int PrecentOff { get; private set; }

		public int ExpireSeconds { get; private set; }

		public int Gold { get; private set; }

		public int Cash { get; private set; }
	}
}
