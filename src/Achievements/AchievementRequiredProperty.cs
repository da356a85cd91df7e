namespace Achievements
{
    /// <summary>
    /// Saved with each achievement as an int, so the order is fixed.
    /// </summary>
    public enum AchievementRequiredProperty
    {
        KILL_USING_WEAPON,
        HEADSHOT_USING_WEAPON,
        UPGRADE_WEAPON_TO_LVL,
        TOTAL_CASH_EARNED,
        TOTAL_HEADSHOTS,
        TOTAL_KILLS,
        TOTAL_MISSIONS,
        DAILY_KILL,
        DAILY_HEADSHOT,
        DAILY_CASH_EARN
    }
}
