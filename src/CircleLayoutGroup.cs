/*
 * Places the active children of this transform on a circle of radius distanceFromCenter each time
 * a context menu is shown while this component is enabled. The child list is read again on every
 * show, so children added since the last show are included.
 */
using System.Collections.Generic;
using Level.ContextMenu;
using UnityEngine;

public class CircleLayoutGroup : MonoBehaviour
{
    private List<Transform> buttons;
    private int childrensCount;
    
    void Init()
    {
        buttons = new List<Transform>();
        childrensCount = transform.childCount;
        
        for(int i = 0; i < childrensCount; i++)
        {
            buttons.Add(transform.GetChild(i));
        }
    }

    private void OnEnable()
    {
        Level.ContextMenu.ContextMenu.OnMenuShow += ShowMenu;
    }

    private void OnDisable()
    {
        Level.ContextMenu.ContextMenu.OnMenuShow -= ShowMenu;
    }

    void ShowMenu(int buttonCount)
    {
        Init();
        int i = 0;
        foreach (var button in buttons)
        {
            if (!button.gameObject.activeSelf) continue;
            // An angle of 450 minus i steps of 360/buttonCount puts slot 0 at the top and moves
            // clockwise; with buttonCount 4, slot 1 lands at the right. Inactive children are
            // skipped and use no slot.
            Vector3 locationDirection = (Quaternion.AngleAxis(
                 (360 - i * (360f / buttonCount) + 90), Vector3.forward
                 ) * Vector3.right);
            locationDirection.z = 0;
            button.localPosition = locationDirection * distanceFromCenter;

            i++;
        }
    }
    
    [SerializeField] float distanceFromCenter = 120f;
}
