/*
 * Compares the level's current time with the developer time in the level config. BrokeRecord
 * returns true only when the current level time is strictly less than that developer time.
 */
using System;
using Belmera.Common.Events;
using Belmera.Common.Profiles;
using Belmera.Game.Level;
using Belmera.Game.Sorting;
using Belmera.Utils.Singleton;
using UnityEngine;

public class DeveloperRecordObserver : MonoBehaviour
{
    public static Action BrokeRecordHandler;
    [SerializeField] private GameObject puzzleIcon;

    public bool BrokeRecord()
    {
        // The cast yields null if the level config is not a MegaraLevelConfig.
        var config = SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig as Level.MegaraLevelConfig;
        var currentTime = SceneSingleton<Belmera.Game.Level.Level>.Instance.CurrentLevelTime;
        return config.DeveloperTime > currentTime;
    }
}
