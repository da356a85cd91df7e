/// <summary>
/// Upgrade state of an item: current and maximum rank, next rank's required level, price and
/// multiplier.
/// </summary>
public interface IUpgradable
{
    bool IsUpgradable { get; }
    int CurrentUpgradeRank { get; }
    int MaxUpgradeRank { get; }
    int NextUpgradeRequiredLVL { get; }
    int UpgradePrice { get; }
    double UpgradeMultiplier { get; }
}
