/*
 * Names the body and shadow sprite transforms that Hole moves when the unit falls.
 */
using UnityEngine;

public class HolableUnit : MonoBehaviour
{
    public int ID;
    public Transform BodySprite;
    public Transform ShadowSprite;
}
