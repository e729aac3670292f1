/*
 * On start, passes the serialized direction number to the Animator's Direction float, and logs an
 * error first if the number lies outside 1 to 8.
 */
using UnityEngine;

public class SequenceSelector : MonoBehaviour
{
    void Start()
    {
        if (direction < 1 || direction > 8)
        {
            Debug.LogError("Incorrect animation direction on "+gameObject.name);
        }
        // An out-of-range value is still sent, because the error above does not return.
        GetComponent<Animator>().SetFloat("Direction", direction);
    }

    [Header("Номер направления анимации")]
    [SerializeField] private int direction;
}
