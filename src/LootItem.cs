/*
 * Holds a loot type with Amount and ValuePer stored as ObscuredInt, all with private setters.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class LootItem
{
    public LootType Type { get; private set; }
    public ObscuredInt Amount { get; private set; }
    public ObscuredInt ValuePer { get; private set; }
}
