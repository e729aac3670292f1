/*
 * A clickable hidden object in a level. Start picks the meta resource whose name ends in the
 * current level number and destroys the object if the level already holds that resource. A click
 * while the level is started and not complete adds one of that resource to the level and spawns
 * particles. It then reports the profile's count to the static HiddenObjectFoundHandler, adds 10
 * Money to the profile and destroys the object.
 */
using Level;
using System;
using System.Collections.Generic;
using Profile;
using Belmera.Common.Profiles;
using Belmera.Game.Level;
using Belmera.Game.LevelObject;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;

public class MetaObject : MonoBehaviour
{
    [SerializeField] private string resourceName;

    private Resource objectResource;

    [SerializeField] private List<Resource> metaResources;

    private LevelObject levelObject;


    private int levelNum;

    public static Action<int> HiddenObjectFoundHandler;

    [SerializeField] private GameObject particles;

    private void OnMouseDown()
    {
        if (!Belmera.Game.Level.Level.Instance.Started)
        {
            return;
        }

        if (Belmera.Game.Level.Level.Instance.Complete)
        {
            return;
        }

        ResourceValue value = new ResourceValue();
        value.Resource = objectResource;
        value.Count = 1.0f;
        Belmera.Game.Level.Level.Instance.ModifyResourceCount(value);

        if (particles)
        {
            Instantiate(particles, transform.position, Quaternion.identity);
        }

        var profile = ProfileManager.Instance.GetActiveProfile<MegaraPlayerProfile>();

        var count = profile.GetPersistentResourcesCount(resourceName);
        // The count is looked up by the base resourceName, not by the level-specific resource
        // picked in Start.
        HiddenObjectFoundHandler.Invoke(count);
        
        // Money is truncated to int before 10 is added, so 25.7 becomes 35.
        var money = (int)profile.GetPersistentResourceCount("Money");
        
        money += 10;
        profile.SavePersistentResourceCount("Money", money);
        
        Destroy(gameObject);
    }

    private void Start()
    {
        levelNum = int.Parse((Belmera.Game.Level.Level.Instance.LevelConfig as MegaraLevelConfig).LevelNum);

        int levelRead = 0;
        foreach (var item in metaResources)
        {
            // Strips resourceName from each name and parses the rest: "HiddenObject4" with base
            // "HiddenObject" gives 4. A non-numeric remainder makes int.Parse throw.
            levelRead = int.Parse(item.name.Replace(resourceName, string.Empty));
            if (levelNum == levelRead)
            {
                objectResource = item;
                break;
            }
        }


        // If no name matches the level, objectResource stays null and the object is kept.
        if (objectResource != null && Belmera.Game.Level.Level.Instance.GetResourceCount(objectResource) > 0.0f)
        {
            Destroy(gameObject);
        }
    }
}
