/*
 * Lifts HolableUnit sprites out of their units so they move with myTransform, and later gives them
 * back. Fall gathers the units, or only those whose ID is targetID, turns off their SimpleYSorter
 * and reparents each body and shadow sprite under myTransform on childrensLayerName. Release
 * filters the units the same way, returns every sprite saved in childrenTransforms to its owner
 * and turns the sorters back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belmera.Game.Sorting;
using Belmera.Utils.Singleton;
using UnityEngine;

public class Epic50 : MonoBehaviour
{
    [SerializeField] private Transform myTransform;
    [SerializeField] private bool useOnlyTargerID;
    [SerializeField] private int targetID;
    private List<Transform> childrenTransforms;
    [SerializeField] private string childrensLayerName;

    public void Fall()
    {
        var units = FindObjectsOfType<HolableUnit>().ToList();

        childrenTransforms = new List<Transform>();
        if(useOnlyTargerID)
        {
            // Filtering by targetID keeps only units whose ID equals it.
            units.RemoveAll(u => u.ID != targetID);
        }
        foreach (var u in units)
        {
            childrenTransforms.Add(u.BodySprite);
            childrenTransforms.Add(u.ShadowSprite);
            u.GetComponent<SimpleYSorter>().enabled = false;

            u.BodySprite.parent = myTransform;
            u.BodySprite.GetComponent<SpriteRenderer>().sortingLayerName = childrensLayerName;
            // Orders come from the unit's index in the list: unit 0 gets body 8 and shadow 9, and
            // unit 1 gets body 9 and shadow 10.
            u.BodySprite.GetComponent<SpriteRenderer>().sortingOrder = 8 + units.IndexOf(u);

            u.ShadowSprite.parent = myTransform;
            u.ShadowSprite.GetComponent<SpriteRenderer>().sortingLayerName = childrensLayerName;
            u.ShadowSprite.GetComponent<SpriteRenderer>().sortingOrder = 9 + units.IndexOf(u);
        }
        
    }

    public void Release()
    {
        var units = FindObjectsOfType<HolableUnit>().ToList();
        if(useOnlyTargerID)
        {
            units.RemoveAll(u => u.ID != targetID);
        }
        // Each collected sprite goes back to the unit it came from; Release assumes Fall ran and those
        // units still exist.
        foreach (var child in childrenTransforms)
        {
            child.parent = units.First(u => u.BodySprite == child || u.ShadowSprite == child).transform;
            // Only the sorting layer is set back to "LevelObjects"; the orders set in Fall stay
            // until the re-enabled SimpleYSorter changes them.
            child.GetComponent<SpriteRenderer>().sortingLayerName = "LevelObjects";
        }
        foreach (var u in units)
        {
            u.GetComponent<SimpleYSorter>().enabled = true;
        }
    }
}
