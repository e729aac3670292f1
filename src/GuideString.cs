/// <summary>
/// Keys for in-level guidance steps, ranging from broad goals such as collecting resources and
/// upgrading the base to specific tasks like clearing paths, fixing buildings and opening chests.
/// </summary>
public enum GuideString
{
    CollectResources,
    RemoveObstacles,
    BuildProductions,
    CompleteGoals,
    DontForgerResources,
    UpgradeBase,
    UseTorches,
    ActivatePortal,
    Trade,
    UseLevers,
    AttackDruid,
    UseBonuses,
    CatchGoat,
    CollectFood,
    CollectWood,
    CollectGold,
    CollectMoreFood,
    CollectMoreWood,
    CollectMoreGold,
    FixFarm,
    FixSawmill,
    UpgradeProdBuild,
    ClearPathToBush,
    ClearPathToShed,
    ClearPathToMine,
    ClearPathToMarket,
    OpenChest,
    FixBridge,
    YouDontNeedThis,
    GetHOB
}
