/*
 * Shows the watched LevelObject's state name in a UI Text on each StateChanged event for that
 * object.
 */
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelObjectView : MonoBehaviour
{
  
    [SerializeField]
    private LevelObject levelObject;

    private Text text;


    private void Start()
    {
        text = GetComponent<Text>();
                SceneSingleton<EventManager>.Instance.AddEventListener
           <LevelObjectEvent
           >(OnLevelObjectEvent);
    }

    private void OnLevelObjectEvent(LevelObjectEvent obj)
    {
        if (obj.EventSubtype != LevelObjectEventType.StateChanged)
            return;
        if (obj.Target != levelObject)
            return;

        // The text stays as authored until the first state change after Start.
        text.text = levelObject.CurrentStateName;
    }

    private void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance.RemoveEventListener
       <LevelObjectEvent
       >(OnLevelObjectEvent);
    }

}
