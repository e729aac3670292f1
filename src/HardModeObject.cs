/*
 * Shows or hides its GameObject at Start by comparing the profile's GameMode with the chosen
 * difficulty, with isRevert flipping the result.
 */
using Profile;
using Belmera.Common.Profiles;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.UI;

public class HardModeObject : MonoBehaviour
{
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard
    }

    [Header("Show on:")]
    [SerializeField] private Difficulty difficulty;
    [SerializeField] private bool isRevert;

    private void Start()
    {
        var profile = SceneSingleton<ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        // Easy, Normal and Hard cast to 0, 1, 2; with Hard and GameMode 2 the object stays active,
        // or is hidden when isRevert is set.
        gameObject.SetActive((profile.GameMode == (int)difficulty) == !isRevert);
    }
}
