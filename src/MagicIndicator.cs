/*
 * Raises Show when the level's count of one resource becomes positive and Hide when it falls to
 * zero or below. It rechecks on every resource value event, whatever resource that event concerns.
 * _isShowed makes each UnityEvent fire only on a change, and since it starts false, a first check
 * at zero raises nothing.
 */
using Belmera.Common.Audio;
using Belmera.Common.Events;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MagicIndicator : MonoBehaviour
{
    [SerializeField] public UnityEvent Show, Hide;

    [SerializeField]
    private Resource _resource;

    private bool _isShowed;

    private void OnEnable()
    {
        SceneSingleton<EventManager>.Instance.AddEventListener<ResourceValueEvent>(OnResources);
    }

    private void OnResources(ResourceValueEvent obj)
    {
        var count = (int)SceneSingleton<Belmera.Game.Level.Level>.Instance.GetResourceCount(_resource);

        if (count > 0)
        {
            if (!_isShowed)
            {
                _isShowed = true;
                Show?.Invoke();
            }
        }
        else
        {
            if (_isShowed)
            {
                _isShowed = false;
                Hide?.Invoke();
            }

        }
    }

    private void OnDisable()
    {
        SceneSingleton<EventManager>.Instance?.RemoveEventListener<ResourceValueEvent>(OnResources);
    }
}
