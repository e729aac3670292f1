/*
 * Slides a RectTransform's anchored position between startPos and endPos with coroutines. The
 * instances work as a group, so that at most one stays open. An element that starts opening
 * invokes the shared static HidingHandler with itself, which makes every other subscribed element
 * reverse. HideAll invokes it with null, so every element reverses. Forward toggles between
 * opening and closing, and the dir field tracks whether a slide is running or at rest.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIMove : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all instances. Passing an element makes every other subscriber reverse,
    /// and passing null makes all of them reverse.
    /// </summary>
    public static Action<UIMove> HidingHandler;

    enum Direction
    {
        Forward,
        Revers,
        Open,
        Close
    }

    [SerializeField]
    private Vector2 startPos;

    [SerializeField]
    private Vector2 endPos;

    [SerializeField]
    private float speed;

    private RectTransform rect;
    private float time;
    private float normalizedTime;
    private float distance;
    private Coroutine coroutine;
    /// <summary>
    /// Starts as Close. Forward and Revers mean a slide is in progress; Open and Close mean it is
    /// at rest.
    /// </summary>
    private Direction dir;

    void Start()
    {
        dir = Direction.Close;
        rect = GetComponent<RectTransform>();
        HidingHandler += OnElementHiding;
    }

    private void OnElementHiding(UIMove obj)
    {
        if (obj == this)
            return;

        Revers();
    }

    public void Forward()
    {
        // Works as a toggle: an open element slides back and a closed one slides out. Calls made
        // during a slide in either direction do nothing.
        if (dir == Direction.Open)
        {        
            Revers();
        }
        else if(dir == Direction.Close)
        {
            StopAllCoroutines();
            StartCoroutine(Moving());
        }
    }

    public void Revers()
    {
        // Stopping any running slide first keeps two coroutines from driving the position at once.
        StopAllCoroutines();
        StartCoroutine(Reversing());
    }

    public void HideAll()
    {
        HidingHandler?.Invoke(null);
    }

    private IEnumerator Moving()
    {
		// The element announces itself before moving, so all others start closing as this one
		// opens.
		HidingHandler?.Invoke(this);
		this.dir = Direction.Forward;
        time = 0f;
        distance = Vector2.Distance(rect.anchoredPosition, endPos);
        
        Vector2 fromPos = rect.anchoredPosition;
        normalizedTime = 0f;
        // The loop runs only while x is short of endPos.x, so endPos is expected to lie to the
        // right. Starting at or past it ends at once and marks the element Open.
        while (rect.anchoredPosition.x < this.endPos.x && normalizedTime < 1f)
        {
            time += Time.deltaTime * speed;

            // time grows by deltaTime*speed and is divided by distance/speed, so a slide takes
            // distance/speed² seconds. For example, distance 200 at speed 10 takes 2 s.
            normalizedTime = time / (distance / speed);
            yield return null;

            // The position is set after the frame wait, and Vector2.Lerp clamps t to 1, so the
            // last pass lands exactly on endPos.
            rect.anchoredPosition = Vector2.Lerp(fromPos, this.endPos, normalizedTime);
        }

        dir = Direction.Open;
    }

    private IEnumerator Reversing()
    {
        dir = Direction.Revers;
        time = 0f;
        distance = Vector2.Distance(rect.anchoredPosition, this.startPos);

        // The lerp starts from the current position, not the serialized start.
        Vector2 fromPos = rect.anchoredPosition;
        normalizedTime = 0f;
        // Mirrors Moving, so startPos is expected to lie left of the current x.
        while (rect.anchoredPosition.x > this.startPos.x && normalizedTime < 1f)
        {
            time += Time.deltaTime * speed;

            normalizedTime = time / (distance / speed);
            yield return null;

            rect.anchoredPosition = Vector2.Lerp(fromPos, this.startPos, normalizedTime);
        }

        dir = Direction.Close;
    }

    private void OnDestroy()
    {
        // The static delegate outlives this object, so without removal it would keep calling into
        // destroyed instances.
        HidingHandler -= OnElementHiding;
    }
}
