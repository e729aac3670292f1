/*
 * Fall drops every HolableUnit in the scene into this hole: it turns off each unit's
 * SimpleYSorter, reparents its body and shadow sprites under myTransform, and gives both sprites
 * the hole's sorting layer, order 10 and outside-mask visibility.
 */
using Belmera.Game.Sorting;
using UnityEngine;

public class Hole : MonoBehaviour
{
    [SerializeField]
    private Transform myTransform;

    public void Fall()
    {
        // The sorting layer is read from myTransform's SpriteRenderer, so myTransform needs one.
        var sortingLayerName = myTransform.GetComponent<SpriteRenderer>().sortingLayerName;
        var holableUnits = FindObjectsOfType<HolableUnit>();
        foreach (var unit in holableUnits)
        {
            unit.GetComponent<SimpleYSorter>().enabled = false;
            unit.BodySprite.parent = myTransform;

            unit.BodySprite.GetComponent<SpriteRenderer>().sortingLayerName = sortingLayerName;
            unit.BodySprite.GetComponent<SpriteRenderer>().sortingOrder = 10;
            // VisibleOutsideMask hides the parts of the sprite covered by a SpriteMask.
            unit.BodySprite.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;

            unit.ShadowSprite.parent = myTransform;

            unit.ShadowSprite.GetComponent<SpriteRenderer>().sortingLayerName = sortingLayerName;
            unit.ShadowSprite.GetComponent<SpriteRenderer>().sortingOrder = 10;
            unit.ShadowSprite.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
        }
    }
}
