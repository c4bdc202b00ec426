namespace MyCatVsZombies
{
    /// <summary>
    /// Names five quests, valued 0 to 4 in declared order.
    /// </summary>
    public enum eeQuests
    {
        SavingSprinkles,
        AMessage,
        ZombieHunter,
        HuntforNezratu,
        JourneyToWiskertown
    }
}
