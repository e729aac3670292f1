/*
 * Makes this sprite render only outside sprite masks on the levels listed in nums, and ignore
 * masks elsewhere, using the current level's number parsed from its config.
 */
using Level;
using Belmera.Game.Level;
using Belmera.Utils.Singleton;
using System.Collections.Generic;
using UnityEngine;

public class MaskSwitcher : MonoBehaviour
{
    [Header("Номера уровней, на которых используеься маска")]
    [SerializeField] private List<int> nums;

    void Start()
    {
        var levelNum = int.Parse((SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig as MegaraLevelConfig).LevelNum);
        GetComponent<SpriteRenderer>().maskInteraction = nums.Contains(levelNum) ? SpriteMaskInteraction.VisibleOutsideMask : SpriteMaskInteraction.None;
    }
}
