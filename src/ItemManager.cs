/*
 * Persists the player's quick bar and item inventory through SaveManager string keys, and picks a
 * recommended weapon. Every quick bar and inventory edit follows the same path: load the whole
 * list, change it in memory, then serialize and write the whole list back. Nothing is cached
 * between calls. Inventory access is routed by SaveTo: DATA uses the stored "inventory" string,
 * while INVENTORY reads PredefinedWeapons.INVENTORY and writes nothing. The recommended weapon is
 * stored as an ID with a timestamp and reused for six hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemManager {
  
  public static char[] SEPARATOR = { '*' };
  public static string ASTERISK = "*";
  public const string WEAPON_INFO = "WeaponInfo";
  public const string PICKUP_INFO = "PickupInfo";
  public const string QUICK_BAR_ITEM = "QuickBarItem";

  private static void SerializeQuickBar(List<QuickBarItem> items) {
    SaveManager.Serialize(items);
  }

  /// <summary>
  /// Reads the "quick_bar" key, and an empty or missing value yields the default quick bar instead.
  /// A stored string that does not deserialize to a List&lt;QuickBarItem&gt; becomes null through
  /// the as-cast, which is why callers check for null.
  /// </summary>
  private static List<QuickBarItem> LoadQuickBarItems() {
    List<QuickBarItem> loadedItems = null;
    string itemsString = SaveManager.GetString("quick_bar", string.Empty);
    if (!string.IsNullOrEmpty(itemsString)) {
      loadedItems = SaveManager.Deserialize(itemsString, typeof(List<QuickBarItem>)) as List<QuickBarItem>;
    } else {
      loadedItems = GetDefaultQuickBar();
    }
    return loadedItems;
  }

  public static void SetQuickBar(List<QuickBarItem> items) {
    SaveManager.SetString("quick_bar", SaveManager.Serialize(items));
  }

  /// <summary>
  /// Loads the stored list and replaces the first entry whose Type matches. If no entry matches, it
  /// appends newItem. The whole list is then written back.
  /// </summary>
  public static void SetQuickBarItem(QuickBarButtonType type, QuickBarItem newItem) {
    List<QuickBarItem> curValues = LoadQuickBarItems();
    if (curValues != null) {
      var i = curValues.FindIndex(it => it.Type == type);
      if (i >= 0) {
        curValues[i] = newItem;
      } else {
        curValues.Add(newItem);
      }
    }

    SetQuickBar(curValues);
  }

  /// <summary>
  /// Returns the first stored entry whose Type equals type, or null when none matches. If loading
  /// gives null, it falls back to a fresh default list.
  /// </summary>
  public static QuickBarItem GetQuickBarItem(Container container, QuickBarButtonType type, SaveTo saveDestination) {
    List<QuickBarItem> curValues = LoadQuickBarItems();
    if (curValues == null) {
      curValues = GetDefaultQuickBar();
    }

    foreach (QuickBarItem item in curValues) {
      if (item.Type == type) {
        return item;
      }
    }

    return null;
  }


  /// <summary>
  /// The default quick bar is an empty list, and it is written to the "quick_bar" key right away
  /// before being returned.
  /// </summary>
  private static List<QuickBarItem> GetDefaultQuickBar() {
    List<QuickBarItem> defaultQuickBar = new List<QuickBarItem>();
    SetQuickBar(defaultQuickBar);
    return defaultQuickBar;
  }

  public static List<QuickBarItem> GetAllQuickBarItems(Container container, SaveTo saveDestination) {
    List<QuickBarItem> curValues = LoadQuickBarItems();
    if (curValues == null) {
      Debug.Log("GetAllQucikBarItems: curValues is null, return default quickbar");
      curValues = GetDefaultQuickBar();
    }
    Debug.Log("QuicBar values count: " + curValues.Count);
    return curValues;
  }
    

  /// <summary>
  /// Loads the inventory for the given destination and returns the first item whose ID matches, or
  /// null.
  /// </summary>
  public static BaseItem GetItemByID(string ID, SaveTo destination) {
    List<BaseItem> goods = LoadInventory(destination);
    var item = goods.Find(it => it.ID == ID);
    if (item != null) {
      return item;
    }
    return null;
  }

  /// <summary>
  /// Drops every item that shares replaceItem's ID and appends replaceItem at the end, so the
  /// replaced item moves to the last position in the saved list. For a SaveTo.INVENTORY
  /// destination, the save step writes nothing.
  /// </summary>
  public static void ReplaceItem(BaseItem replaceItem, SaveTo destination) {
    List<BaseItem> goods = LoadInventory(destination);
    var existingItem = goods.Find(it => it.ID == replaceItem.ID);
    if (existingItem != null) {
      var modifiedItems = new List<BaseItem>();
      foreach (BaseItem item in goods) {
        if (item.ID != replaceItem.ID) {
          modifiedItems.Add(item);
        }
      }
      modifiedItems.Add(replaceItem);
      SaveInventory(destination, modifiedItems);

      Debug.Log("Item with ID " + replaceItem.ID + " replaced.");
    } else {
      Debug.LogError("Nothing to replace");
    }
  }
    
  /// <summary>
  /// Removes every item with this ID, not only the first. If no item matches, it only logs an error
  /// and saves nothing.
  /// </summary>
  public static void RemoveItem(string ID, SaveTo destination) {
    List<BaseItem> goods = LoadInventory(destination);
    var removedItem = goods.Find(it => it.ID == ID);
    if (removedItem != null) {
      var modifiedGoods = new List<BaseItem>();
      foreach (BaseItem item in goods) {
        if (item.ID != ID) {
          modifiedGoods.Add(item);
        }
      }
      SaveInventory(destination, modifiedGoods);
    } else {
      Debug.LogError("Nothing to remove");
    }

  }
    
  // Loads the inventory from runtime data or from saved data.
  // n.b this method is not responsible for storing inventory to RAM
  public static List<BaseItem> LoadInventory(SaveTo saveDest) {
    // Stays an empty list for any other SaveTo value, or when deserialization throws, because the
    // catch only logs the error.
    List<BaseItem> items = new List<BaseItem>();
    try {
      if (saveDest == SaveTo.INVENTORY) {
        items = PredefinedWeapons.INVENTORY;
      } else if (saveDest == SaveTo.DATA) {
        DateTime start = DateTime.Now;
        if (Debug.isDebugBuild) {
          Debug.Log("LoadInventory get string: " + SaveManager.GetString("inventory", string.Empty));
        }
        // A stored value that is not a List<BaseItem> becomes null through the as-cast, so callers
        // can receive null from this method.
        items = SaveManager.Deserialize(SaveManager.GetString("inventory", string.Empty), typeof(List<BaseItem>)) as List<BaseItem>;
        Helpers.DebugLogTime(start, "LoadInventory deserialize");
      }

    } catch(Exception ex) {
      Debug.Log("Loadinventory error: " + ex.Message);
    }

    return items;

  }

  public static void SaveInventory(SaveTo saveDest, List<BaseItem> items) {
    try {
      // The INVENTORY destination writes nothing; only DATA persists, to the "inventory" key.
      if (saveDest == SaveTo.INVENTORY) {
      } else if (saveDest == SaveTo.DATA) {

        string serializedItems = SaveManager.Serialize(items);
        if (Debug.isDebugBuild) {
          Debug.Log("SaveInventory serialized: " + serializedItems);
        }
        SaveManager.SetString("inventory", serializedItems);

      }
    } catch (Exception ex) {
      Debug.Log("SaveInventory error: " + ex.Message);
    }
    
  }

  public static void DeleteInventory() {
    Debug.LogWarning("Inventory deleted");
    SaveManager.DeleteKey("inventory");
  }

  /// <summary>
  /// Takes the locked weapons, sorts them by UnlockPriceGold in ascending order, keeps the three
  /// cheapest, shuffles them and picks the first. For example, locked prices 500, 100, 300 and 900
  /// keep 100, 300 and 500. The pick is stored as "ID;timestamp" under "recommended_weapon". With
  /// no locked weapons it returns null and stores nothing.
  /// </summary>
  private static WeaponInfo GenerateRecommenedWeapon(List<BaseItem> inv) {
    var lockedWeapons = inv.FindAll(el => el is WeaponInfo && el.IsLocked);
    var orderedWeapons = lockedWeapons.OrderBy(el => (el as WeaponInfo).UnlockPriceGold);
    List<WeaponInfo> recommendedWeapons = new List<WeaponInfo>();
    if (orderedWeapons != null && orderedWeapons.Count() > 0) {
      int count = orderedWeapons.Count();
      for (int i = 0; i < 3 && i < count; i++) {
        recommendedWeapons.Add(orderedWeapons.ElementAt(i) as WeaponInfo);
      }
    }
    if (recommendedWeapons.Count == 0) {
      return null;
    }
    recommendedWeapons.Shuffle();
    WeaponInfo recommendedWeap = recommendedWeapons[0];
    SaveManager.SetString("recommended_weapon", recommendedWeap.ID + ';' + DateTime.Now.ToString());
    return recommendedWeap;
  }

  public static WeaponInfo GetRecommendedWeapon(List<BaseItem> inv) {
    WeaponInfo recommendedWeapon = null;
    DateTime start = DateTime.Now;
    string savedWeap = SaveManager.GetString("recommended_weapon", string.Empty);
    if (!string.IsNullOrEmpty(savedWeap)) {
      DateTime lastSelectionDate = DateTime.Parse(savedWeap.Split(';')[1]);
      // Reuses the stored pick for up to six hours. A pick stored at 10:00 and read at 15:30 is
      // 5.5 hours old and is kept; read at 16:30, it is 6.5 hours old and a new one is generated.
      if ((DateTime.Now - lastSelectionDate).TotalHours <= 6) {
        // Returns null if the stored ID no longer matches a weapon in inv; no new pick is made in
        // that case.
        recommendedWeapon = inv.Find(el => el is WeaponInfo && el.ID == savedWeap.Split(';')[0]) as WeaponInfo;
      } else {
        recommendedWeapon = GenerateRecommenedWeapon(inv);
      }

    } else {
      recommendedWeapon = GenerateRecommenedWeapon(inv);
    }

    Debug.Log("Generating random recommended weapon took : " + (DateTime.Now - start).TotalMilliseconds + " ms");
    return recommendedWeapon;

  }
}
