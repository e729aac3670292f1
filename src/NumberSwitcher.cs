/*
 * One wheel of a CombinationLock: each time its LevelObject enters incState the number goes up by
 * one, wrapping past maxNum to minNum, and the new number goes to the lock.
 */
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using UnityEngine;

public class NumberSwitcher : MonoBehaviour
{
    [Header("Increment state")]
    [SerializeField]
    private string incState;

    [SerializeField]
    private int startNum;
    [SerializeField]
    private int maxNum;
    [SerializeField]
    private int minNum;

    [SerializeField]
    private CombinationLock combinationLock;

    private int curNum;
    private LevelObject levelObject;

    private void OnEnable()
    {
        levelObject = GetComponent<LevelObject>();
        SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(OnLevelObjectEvent);
        // On the first enable curNum is still 0, since Start sets startNum later.
        combinationLock.ChangeNumber(this, curNum);
    }

    private void Start()
    {
        curNum = startNum;
        // If the object already starts in incState, the number steps once right away.
        CheckState();
        combinationLock.ChangeNumber(this, curNum);
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        if (obj.Target == levelObject)
        {
            if (obj.EventSubtype == LevelObjectEventType.StateChanged)
            {
		        CheckState();
            }
        }
    }
    
    private void CheckState()
    {
	if (levelObject.CurrentStateName == incState)
		{
			curNum++;
			// With minNum 0 and maxNum 9, 9 steps to 10 and wraps to 0.
			curNum = curNum > maxNum ? minNum : curNum;
		    combinationLock.ChangeNumber(this, curNum);
		}
	}

    void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
    }
}
