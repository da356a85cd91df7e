/*
 * A fixed record of one quick bar button: its type, whether it is locked, and the inventory ID it
 * points to.
 */
using UnityEngine;
using System;


public class QuickBarItem
{
    internal QuickBarItem()
    {
    }

    public QuickBarItem(QuickBarButtonType type, bool locked, string inventoryID)
    {
        Type = type;
        Locked = locked;
        InventoryID = inventoryID;
    }

    public QuickBarButtonType Type { get; private set; }

    public bool Locked { get; private set; }

    public string InventoryID { get; private set; }
}
