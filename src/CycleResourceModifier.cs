/*
 * Toggles groups of EpicColumn objects each time this object completes its lever task, and adds
 * one unit of winResource when all columns are on. Start caches this object's LevelObject and
 * every EpicColumn in the scene, so columns created later are not toggled. The task-completed
 * event is filtered by initiator, event kind and task before any column is touched.
 */
using System.Collections.Generic;
using UnityEngine;
using Belmera.Game.LevelObject;
using Belmera.Game.TaskManagement;
using Belmera.Game.Resources;
using Belmera.Utils.Singleton;

public class CycleResourceModifier : MonoBehaviour
{
    [SerializeField] private List<int> columnsIDList;
    [SerializeField] private Task cycleLeverTask;
    [SerializeField] private Resource winResource;

    private LevelObject levelObject;
    private EpicColumn[] columns;

    void Start()
    {
        levelObject = GetComponent<LevelObject>();
        Belmera.Utils.Singleton.SceneSingleton<Belmera.Common.Events.EventManager>.Instance.AddEventListener<TaskInQueueEvent>(OnTaskEvent);

        columns = FindObjectsOfType<EpicColumn>();
    }

    private void OnTaskEvent(TaskInQueueEvent taskEvent)
    {
        // Task events come from every initiator in the scene; only tasks started by this object
        // count.
        if (taskEvent.Target.Initiator != levelObject)
        {
            return;
        }
        if (taskEvent.EventSubtype != TaskManagerEventType.TaskCompleted)
        {
            return;
        }
        if (cycleLeverTask != taskEvent.Target.Task)
        {
            return;
        }

        int onColumnsCount = 0;
        // For each column, every ID in the list is passed to ChangeState, and only columns with a
        // matching ID toggle; an ID listed twice toggles the same column twice and leaves it as it
        // was.
        foreach (var column in columns)
        {
            foreach(var id in columnsIDList)
            {
                column.ChangeState(id);
            }
            if (column.IsOn)
            {
                onColumnsCount++;
            }
        }

        // With columns A and B, if after toggling A is on and B off, the count is 1 of 2 and
        // nothing is granted. With no columns found, both values are zero and the resource is
        // still granted.
        if (onColumnsCount == columns.Length)
        {
            var res = new ResourceValue();
            res.Resource = winResource;
            res.Count = 1;
            SceneSingleton<Belmera.Game.Level.Level>.Instance.ModifyResourceCount(res);
            Debug.Log("U build bridge");
        }
    }

    private void OnDestroy()
    {
        SceneSingleton<Belmera.Common.Events.EventManager>.Instance?.RemoveEventListener<TaskInQueueEvent>(OnTaskEvent);
    }
}
