/*
 * Scrolls a horizontal ScrollRect so that a map element's x position sets the scroll point: the
 * selector one frame after startup, and later any element passed to FocusOn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapFocus : MonoBehaviour
{
    [SerializeField] RectTransform selector;
    [SerializeField] RectTransform mapImage;
    ScrollRect scrollRect;
    float x;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return null;
        scrollRect = GetComponent<ScrollRect>();
        float scrollMax = mapImage.rect.width - Screen.width;
        // With a 3000-wide map on a 1000-wide screen, scrollMax is 2000. An anchoredPosition x of
        // 0 gives 1000/2000 = 0.5, the middle, and an x of 500 gives 0.75.
        x = scrollMax / 2 + selector.anchoredPosition.x;
        x /= scrollMax;
        scrollRect.normalizedPosition = new Vector2(x, 0);
       
    }

    public void FocusOn(RectTransform rectTransform)
    {
        scrollRect = GetComponent<ScrollRect>();
        float scrollMax = mapImage.rect.width - Screen.width;
        x = scrollMax / 2 + rectTransform.anchoredPosition.x;
        x /= scrollMax;
        scrollRect.normalizedPosition = new Vector2(x, 0);

    }
}
