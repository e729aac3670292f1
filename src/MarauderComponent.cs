/*
 * While a collider tagged "BuildingProduction" is inside this trigger, sets that building's state
 * to "StopWorking" and restores its earlier state on exit. Only one building and one saved state
 * are held, and each entry overwrites both.
 */
using UnityEngine;
using Belmera.Game.LevelObject;

public class MarauderComponent : MonoBehaviour
{
    private string savedState;

    private string nameTag = "BuildingProduction";
    private string nameState = "StopWorking";
    private LevelObject building;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(nameTag))
        {
            building = other.GetComponent<LevelObject>();
            savedState = building.CurrentStateName;
            building.CurrentStateName = nameState;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(nameTag))
        {
            building.CurrentStateName = savedState;
        }
    }
}
