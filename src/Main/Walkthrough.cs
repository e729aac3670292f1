using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Main
{
    /// <summary>
    /// The walkthrough window: a guide's level name and the hints of its pages.
    /// </summary>
    public class Walkthrough : Window
    {
        [SerializeField] private List<Guide> _guides = new List<Guide>();
        [SerializeField] private TextMeshProUGUI _title;
        [SerializeField] private TextMeshProUGUI _text;

        public List<Guide> Guides => _guides;

        public void ShowFromLevel(Guide guide)
        {
            var lines = new List<string>();
            foreach (var page in guide.Pages)
            {
                for (int i = 0; i < page.Strings.Count; i++)
                {
                    lines.Add(page.GetString(i));
                }
            }

            _title.SetText(guide.LevelName);
            _text.SetText(string.Join("\n", lines));
            Show();
        }
    }
}
