/// <summary>
/// One change to an inventory item, applied by UserInfo.UpdateItem: Amount for the counting and
/// SET_ operations, Flag for SET_RECENTLY_UNLOCKED.
/// </summary>
public class ItemOperation
{
    public ItemOperation(ItemOperationType type, int amount)
    {
        Type = type;
        Amount = amount;
    }

    public ItemOperation(ItemOperationType type, bool flag)
    {
        Type = type;
        Flag = flag;
    }

    public ItemOperationType Type { get; private set; }

    public int Amount { get; private set; }

    public bool Flag { get; private set; }
}
