/*
 * Writes a time as mm:ss into a TextMeshPro label, either the running level time or one of the
 * star or developer thresholds from the level config, as chosen by timeType. The value is read on
 * each enable, so the current time shows the moment of enabling unless WriteTime is called again.
 */
using Profile;
using Belmera.Game.Level;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;


public class LevelTimeView : MonoBehaviour
{
    [SerializeField] private TimeType timeType;

    public enum TimeType
    {
        Current,
        OneStar,
        TwoStar,
        ThreeStar,
        FourStar,
        DevTime,
    }

    private Level.MegaraLevelConfig levelConfig;
    private TextMeshProUGUI textLabel;
    private int intTime;

    private void Awake()
    {
        levelConfig = (Level.MegaraLevelConfig) SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig;
        textLabel = GetComponent<TextMeshProUGUI>();
    }
    private void OnEnable()
    {
        // Both come from Awake; when either is missing the error is logged and nothing is written.
        if (textLabel == null || levelConfig == null)
        {
            Debug.LogError("Smth is null in LevelTimeView", gameObject);
            return;
        }

        WriteTime();
    }

    public void WriteTime()
    {
        switch (timeType)
        {
            case TimeType.Current:
                // The cast drops fractions, so 89.9 seconds shows as 89.
                intTime = (int) SceneSingleton<Belmera.Game.Level.Level>.Instance.CurrentLevelTime;
                break;
            case TimeType.OneStar:
                intTime = (int) levelConfig.OneStarTime;
                break;
            case TimeType.TwoStar:
                intTime = (int) levelConfig.TwoStarsTime;
                break;
            case TimeType.ThreeStar:
                intTime = (int) levelConfig.ThreeStarsTime;
                break;
            case TimeType.FourStar:
                intTime = (int) levelConfig.FourStarsTime;
                break;
            case TimeType.DevTime:
                intTime = (int) levelConfig.DeveloperTime;
                break;
        }
        textLabel.SetText(IntToStringTime(intTime));
    }

    /// <summary>
    /// Example: 125 gives 2 minutes 5 seconds, "02:05"; 3725 gives "62:05", since minutes are not
    /// split into hours.
    /// </summary>
    string IntToStringTime(int intTime)
    {
        string stringTime = "";

        int seconds = intTime % 60;
        int mins = intTime / 60;
        if (mins < 10)
        {
            stringTime += "0";
        }
        stringTime += $"{mins}:{(seconds >= 10 ? seconds.ToString() : "0" + seconds.ToString())}";
        return stringTime;
    }

    private void Update()
    {
    }
}
