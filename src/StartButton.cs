/*
 * A window that opens when the level's click-to-start trigger begins handling. On click it
 * announces the game start, stops the trigger and closes itself. Start reads the trigger from the
 * level config, subscribes to trigger events and then starts the handler. OnDestroy removes the
 * subscription.
 */
using System;
using Level;
using Belmera.Common.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = System.Object;

public class StartButton : Window
{
    private                         bool                  isShowed;
    public                          bool                  IsShowed            { get => isShowed; set => isShowed = value; }
    private                         MegaraLevelConfig     config;
    private Belmera.Common.Triggers.ITriggerHandler showWindowTrigger;

    private void Start()
    {
        // The level config must be a MegaraLevelConfig, because the next line dereferences the
        // result of the cast.
        config            = Belmera.Utils.Singleton.SceneSingleton<Belmera.Game.Level.Level>.Instance.LevelConfig as MegaraLevelConfig;
        showWindowTrigger = config.ShowClickToStartTrigger.GetHandler();
        // Subscribing before showWindowTrigger.Start() means a StartHandle event raised during
        // that call is still received.
        Belmera.Utils.Singleton.SceneSingleton<EventManager>.Instance.AddEventListener<Belmera.Common.Triggers.TriggerHandlerEvent>(OnTriggerHandlerEvent);
        showWindowTrigger.Start();
    }

    private void OnTriggerHandlerEvent(Belmera.Common.Triggers.TriggerHandlerEvent obj)
    {
        // Events with any subtype other than StartHandle are ignored.
        if(obj.EventSubtype != Belmera.Common.Triggers.TriggerHandlerEventType.StartHandle)
        {
            return;
        }
        // The check compares references, so only this window's own handler opens the window.
        if (obj.Target == showWindowTrigger)
        {
            Show();
        }
    }

    public void Click()
    {
            Belmera.Utils.Singleton.SceneSingleton<EventManager>.Instance.DispatchEvent(new StartGameButtonEvent(StartGameButtonEventType.ClickToStart));
        
        showWindowTrigger.Stop();
        IsShowed = true;
        Close();
    }

    private void OnDestroy()
    {
        // The ?. covers teardown when the event manager has already been destroyed.
        Belmera.Utils.Singleton.SceneSingleton<EventManager>.Instance?.RemoveEventListener<Belmera.Common.Triggers.TriggerHandlerEvent>(OnTriggerHandlerEvent);
    }
}
