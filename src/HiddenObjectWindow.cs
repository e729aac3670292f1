/*
 * Slides this panel in and back out each time MetaObject reports a found hidden object; the
 * handler is added in Start and removed in OnDestroy.
 */
using System.Collections;
using Level;
using UnityEngine;

public class HiddenObjectWindow : MonoBehaviour
{
    private RectTransform rectTransform;
    [SerializeField, Range(2, 10)] private float speed;
    [SerializeField, Range(.1f, 3)] private float delay;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        MetaObject.HiddenObjectFoundHandler += OnObjectFound;
    }

    void Update()
    {
        
    }

    void OnObjectFound(int count)
    {
        // A new find takes over from a slide still running, so only one loop moves the panel.
        StopAllCoroutines();
        StartCoroutine(Show());
    }

    private void OnDestroy()
    {
        MetaObject.HiddenObjectFoundHandler -= OnObjectFound;
    }

    IEnumerator Show()
    {
        // Each physics step adds speed to x until it reaches -5 or more; with speed 5, starting
        // from -260 takes 51 steps. The pause uses real time, so it ignores Time.timeScale. Hide
        // is started from here, so the StopAllCoroutines in OnObjectFound stops it too.
        while (rectTransform.anchoredPosition.x < -5)
        {
            rectTransform.anchoredPosition += Vector2.right * speed;
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSecondsRealtime(delay);
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        while (rectTransform.anchoredPosition.x > -260)
        {
            rectTransform.anchoredPosition -= Vector2.right * speed;
            yield return new WaitForFixedUpdate();
        }
    }
}
