using UnityEngine;
using Belmera.Game.LevelObject;

/// <summary>
/// Stops a production building while this object overlaps it and restores the prior state on exit.
/// </summary>
public class MarauderComponent : MonoBehaviour
{
    private string currState;

    private string nameTag = "BuildingProduction";
    private string nameState = "StopWorking";
    private LevelObject tempLevelObject;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(nameTag))
        {
            // Only one building is remembered; entering a second before leaving the first
            // overwrites the saved state.
            tempLevelObject = other.GetComponent<LevelObject>();
            currState = tempLevelObject.CurrentStateName;
            tempLevelObject.CurrentStateName = nameState;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(nameTag))
        {
            tempLevelObject.CurrentStateName = currState;
        }
    }
}
