/*
 * Fills the TextMeshProUGUI on this object with the text for _localizationKey when the component
 * is enabled or UpdateTextInEditor is called. In play mode it uses the scene's
 * LocalizationManager, and otherwise the static editor lookup.
 */
using Belmera.Common.Localization;
using Belmera.Utils.Singleton;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class LocalizedTextMesh : MonoBehaviour
{
    [SerializeField] [LocalizationKey] private string _localizationKey;

    private void UpdateText()
    {
        var textMesh = gameObject.GetComponent<TextMeshProUGUI>();
        if (string.IsNullOrEmpty(_localizationKey))
        {
            textMesh.text = "";
            return;
        }
        
        var localizedString = Application.isPlaying ? 
            SceneSingleton<LocalizationManager>.Instance.GetString(_localizationKey) :
            LocalizationManager.GetStringInEditor(_localizationKey);

        // An empty key or an empty result clears the text; otherwise literal backslash-n pairs
        // become line breaks.
        if (localizedString != "")
        {
            textMesh.text = localizedString;
            if(textMesh.text != null)
                textMesh.text = textMesh.text.Replace("\\n", "\n");
        }
        else
        {
            textMesh.text = "";
        }
    }

    private void OnEnable()
    {
        UpdateText();
    }

    public void UpdateTextInEditor()
    {
        UpdateText();
    }
}
