/*
 * Window that sets its title to a guide's level name and its text to every page's strings in
 * order, each passed through Guide.Page.GetString and put on its own line, then shows itself.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace Main
{
    public class Walkthrough : Window
    {
        [SerializeField] private List<Guide> _guides;
        [SerializeField] private TextMeshProUGUI _title;
        [SerializeField] private TextMeshProUGUI _text;

        public List<Guide> Guides => _guides;

        public void ShowFromLevel(Guide guide)
        {
            _title.SetText(guide.LevelName);
            _text.SetText(string.Join("\n", guide.Pages.SelectMany(page => page.Strings).Select(Guide.Page.GetString)));
            Show();
        }
    }
}
