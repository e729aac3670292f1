/*
 * Labels the child toggles with guide level names from the walkthrough and opens the chosen guide.
 * Toggle N is paired with guide N by position.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GuidesList : MonoBehaviour
{
    private List<Guide> guides;
    [SerializeField] Main.Walkthrough walkthrough;
    private List<Toggle> toggles;
    [SerializeField] private Window window;

    void Start()
    {
        toggles = transform.GetComponentsInChildren<Toggle>().ToList();
        guides = walkthrough.Guides;
        foreach (var toggle in toggles)
        {
            var text = toggle.GetComponentInChildren<TextMeshProUGUI>();
            var id = toggles.IndexOf(toggle);
            // If there are more toggles than guides, the first unmatched toggle is logged and
            // labeling stops, leaving later toggles with their old text.
            if (guides.Count > id)
            {
                text.SetText(guides[id].LevelName);
            }
            else
            {
                Debug.LogError($"Guide #{id} is null");
                return;
            }
        }
    }

    public void ShowSelectedGuide()
    {
        foreach (var toggle in toggles)
        {
            // The first toggle that is on wins; if none is on, or its index has no guide, nothing
            // is shown.
            if (toggle.isOn)
            {
                int id = toggles.IndexOf(toggle);
                if (guides.Count > id)
                {
                    walkthrough.ShowFromLevel(guides[id]);
                    return;
                }
            }
        }
    }
}
