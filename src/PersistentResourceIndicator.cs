/*
 * Shows a persistent profile resource count as text. The count is read once in Awake and again on
 * every resource value event, whatever that event concerns. It comes from the assigned Resource
 * asset's name when one is set, and otherwise from _resourceName through
 * GetPersistentResourcesCount.
 */
using Profile;
using Belmera.Common.Events;
using Belmera.Game.Level;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

public class PersistentResourceIndicator : MonoBehaviour
{
    [SerializeField] private Resource _resource;

    [Header("OR")]
    [SerializeField] private string _resourceName;

    private TextMeshProUGUI _text;
    MegaraPlayerProfile profile;

    void Awake()
    {
        profile = SceneSingleton<Belmera.Common.Profiles.ProfileManager>.Instance.GetActiveProfile<MegaraPlayerProfile>();
        _text = GetComponent<TextMeshProUGUI>();
        UpdateResources();
        SceneSingleton<EventManager>.Instance.AddEventListener<ResourceValueEvent>(OnResources);
    }

    private void OnResources(ResourceValueEvent resourceEvent)
    {
        UpdateResources();
    }

    void UpdateResources()
    {
        if(_resource != null)
            _text.text = ((int)profile.GetPersistentResourceCount(_resource.name)).ToString();
        else
            _text.text = profile.GetPersistentResourcesCount(_resourceName).ToString();

    }

    void OnDestroy()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<ResourceValueEvent>(OnResources);
    }
}
