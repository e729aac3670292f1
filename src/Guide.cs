/*
 * Describes, as an asset, the guide shown for one level: its number, whether it is a bonus level,
 * and pages of guide lines. Each Page stores GuideString values. A static table shared by all
 * pages maps each value to a localization key, which LocalizationManager turns into text.
 * ScreenshotName and LevelName are built from the level number and the bonus flag.
 */
using System;
using System.Collections.Generic;
using Belmera.Common.Localization;
using Belmera.Utils.Singleton;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New Guide", menuName = "Megara/Guide")]
public class Guide : ScriptableObject
{
    [Serializable]
    public class Page
    {
        [SerializeField] private List<GuideString> _strings;
        
        public List<GuideString> Strings => _strings;
        
        /// <summary>
        /// This is the only mapping from GuideString to key. A value missing here makes both
        /// GetString overloads throw KeyNotFoundException from the dictionary indexer.
        /// </summary>
        private static readonly Dictionary<GuideString, string> _dictionary = 
            new Dictionary<GuideString, string>()
            {
                {GuideString.CollectResources, "wres1"},
                {GuideString.RemoveObstacles, "wobst"},
                {GuideString.BuildProductions, "wprod"},
                {GuideString.CompleteGoals, "wgoal"},
                {GuideString.DontForgerResources, "wres2"},
                {GuideString.UpgradeBase, "wbase"},
                {GuideString.UseTorches, "wtorc"},
                {GuideString.ActivatePortal, "wport"},
                {GuideString.Trade, "wtrad"},
                {GuideString.UseLevers, "wleve"},
                {GuideString.AttackDruid, "wdrui"},
                {GuideString.UseBonuses, "wabil"},
                {GuideString.CatchGoat, "wgoat"},
                {GuideString.CollectFood, "lgf"},
                {GuideString.CollectWood, "lgw"},
                {GuideString.CollectGold, "lgg"},
                {GuideString.CollectMoreFood, "lamapgf"},
                {GuideString.CollectMoreWood, "lamapgw"},
                {GuideString.CollectMoreGold, "lamapgg"},
                {GuideString.FixFarm, "lrfm"},
                {GuideString.FixSawmill, "lrs"},
                {GuideString.UpgradeProdBuild, "lub"},
                {GuideString.ClearPathToBush, "lcptb"},
                {GuideString.ClearPathToShed, "lcpwh"},
                {GuideString.ClearPathToMine, "lcptm"},
                {GuideString.ClearPathToMarket, "lcptt"},
                {GuideString.OpenChest, "loc"},
                {GuideString.FixBridge, "lrb"},
                {GuideString.YouDontNeedThis, "lydnnt"},
                {GuideString.GetHOB, "whidd"}
            };

        public static string GetString(GuideString guideString)
        {
            return SceneSingleton<LocalizationManager>.Instance.GetString(_dictionary[guideString]);
        }

        /// <summary>
        /// Looks up the line at index in this page's Strings; an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetString(int index)
        {
            return SceneSingleton<LocalizationManager>.Instance.GetString(_dictionary[Strings[index]]);
        }
    }

    [SerializeField] private int _lvlNumber;
    [SerializeField] private bool _isBonusLvl;
    [SerializeField] private List<Page> _pages;
    
    public List<Page> Pages => _pages;
    public int LvlNumber => _lvlNumber;
    public bool IsBonusLvl => _isBonusLvl;

    public string ScreenshotName
    {
        get
        {
            var lvlNumber = LvlNumber;
            // Example: LvlNumber 5 gives bonus_lvl5 for a bonus level and lvl5 otherwise.
            return _isBonusLvl ? $"bonus_lvl{lvlNumber}" : $"lvl{lvlNumber}";
        }
    }
    
    public string LevelName
    {
        get
        {
            var lvlNumber = LvlNumber;
            // The localized word for level or bonus level is followed by a space and the number,
            // so LvlNumber 5 reads as that word followed by 5.
            return _isBonusLvl
                ? $"{SceneSingleton<LocalizationManager>.Instance.GetString("bonus_level")} {lvlNumber}"
                : $"{SceneSingleton<LocalizationManager>.Instance.GetString("level")} {lvlNumber}";
        }
    }
}
