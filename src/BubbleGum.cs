/*
 * Forwards 2D trigger enter and exit of any object carrying SlowableUnit to that unit's Enter and
 * Exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleGum : MonoBehaviour
{
	private static List<SlowableUnit> workers = new List<SlowableUnit>();

    private void OnTriggerEnter2D(Collider2D collision)
    {
		var unit = collision.gameObject.GetComponent<SlowableUnit>();
		if (unit)
		{
			unit.Enter();
		}
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        var unit = collision.gameObject.GetComponent<SlowableUnit>();
        if (unit)
        {
            unit.Exit();
        }
    }
}
