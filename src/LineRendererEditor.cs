/*
 * Keeps a LineRenderer's first two positions on two assigned transforms, every frame in play mode
 * and on each gizmo pass in the editor, so the line follows them in the scene view too. The
 * renderer is looked up lazily because Awake has not run when gizmos are drawn in edit mode.
 */
using UnityEngine;

public class LineRendererEditor : MonoBehaviour
{
    private LineRenderer lineRenderer;

    [SerializeField]
    private Transform point0, point1;

    public LineRenderer LineRenderer
    {
        get
        {
            if (lineRenderer == null)
                lineRenderer = GetComponent<LineRenderer>();
            return lineRenderer;
        }

        set => lineRenderer = value;
    }
    void Awake()
    {
        LineRenderer = GetComponent<LineRenderer>();
    }
    private void OnDrawGizmos()
    {
        Update();
    }
    private void Update()
    {
        if (LineRenderer == null)
        {
            enabled = false;
            return;
        }
        LineRenderer.SetPosition(0, point0.position);
        LineRenderer.SetPosition(1, point1.position);
    }
}
