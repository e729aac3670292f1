/*
 * A column that flips between two level-object states when it is given its own ID, and reports
 * whether it is on. It starts off, with state1 meaning off and state2 meaning on.
 */
using Belmera.Game.LevelObject;
using UnityEngine;

public class EpicColumn : MonoBehaviour
{
    /// <summary>
    /// This starts false whatever state the LevelObject is in at load, and only ChangeState changes
    /// it.
    /// </summary>
    private bool isOn;
    [SerializeField] private int _id;
    [SerializeField] private string state1;
    [SerializeField] private string state2;

    private LevelObject levelObject;

    public bool IsOn 
    {
        get => isOn;
        private set 
        {
            isOn = value;
        }
    }

    void Start()
    {
        levelObject = GetComponent<LevelObject>();
    }

    public void ChangeState(int id)
    {
        // IDs that do not match are ignored, so a caller can send one ID to every column.
        if (_id == id)
        {
            IsOn = !IsOn;
            if (IsOn)
            {
                levelObject.CurrentStateName = state2;
            }
            else
            {
                levelObject.CurrentStateName = state1;
            }
        }
    }
}
