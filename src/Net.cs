/*
 * Handles objects tagged Smth that pass through a trigger area. When this object's state is On, an
 * entering object is destroyed and the state switches to Final; otherwise the entering object's
 * navigation speed is set. Any tagged object that leaves is destroyed and, if a Spawner exists in
 * the scene, replaced by a new spawn.
 */
using UnityEngine;

public class Net : MonoBehaviour
{
    [SerializeField] private float speed;

    private Belmera.Game.LevelObject.LevelObject levelObject;
    private Spawner spawner;
    void Start()
    {
        levelObject = GetComponent<Belmera.Game.LevelObject.LevelObject>();
        spawner = FindObjectOfType<Spawner>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Smth"))
        {
            if (levelObject.CurrentStateName == "On")
            {
                Destroy(collision.gameObject);
                levelObject.CurrentStateName = "Final";
            }
            else
            {
                collision.gameObject.GetComponent<Belmera.Game.NavGraph.NavGraphAgent>().Speed = speed;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Smth"))
        {
            Destroy(collision.gameObject);
            spawner?.Spawn();
        }
    }
}
