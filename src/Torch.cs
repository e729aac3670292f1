/*
 * Raises a static event with this torch's ID whenever its LevelObject changes into one of the
 * listed states. Start caches the LevelObject and subscribes to level object events. Each event is
 * checked for subtype and target before the state name is looked up, and OnDestroy unsubscribes.
 */
using System;
using System.Collections.Generic;
using Belmera.Common.Events;
using Belmera.Game.LevelObject;
using Belmera.Utils.Singleton;
using UnityEngine;

public class Torch : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private List<string> enabledStates;

	[SerializeField]
	private int ID;

	private LevelObject levelObject;

	#endregion

	#region Events

	/// <summary>
	/// Static, so one subscriber hears every torch; the int carries the serialized ID.
	/// </summary>
	public static event Action<int> EnabledHandler;

	#endregion

	#region Unity methods

	private void Start()
	{
		this.levelObject = GetComponent<LevelObject>();
		SceneSingleton<EventManager>.Instance.AddEventListener<LevelObjectEvent>(this.OnLevelObjectEvent);
	}

	private void OnLevelObjectEvent(LevelObjectEvent obj)
	{
		if (obj.EventSubtype != LevelObjectEventType.StateChanged)
			return;

		if (obj.Target != this.levelObject)
			return;

		// This is an exact name match against enabledStates, so a change to any state not in the
		// list raises nothing.
		if (this.enabledStates.Contains(this.levelObject.CurrentStateName))
		{
			EnabledHandler?.Invoke(this.ID);
		}
	}

	private void OnDestroy()
	{
		SceneSingleton<EventManager>.Instance?.RemoveEventListener<LevelObjectEvent>(OnLevelObjectEvent);
	}

	#endregion
}
