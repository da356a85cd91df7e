/// <summary>
/// What unlocking an item takes: a cash price, a gold price and a required level.
/// </summary>
public interface IUnlockable
{
    int UnlockPriceCash { get; }
    int UnlockPriceGold { get; }
    int UnlockLVLRequired { get; }
}
