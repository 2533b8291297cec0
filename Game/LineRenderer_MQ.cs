/*
 * Each frame sets the two end points of obj1's LineRenderer to the world positions of obj1 and
 * obj2, and skips any frame where one of them is missing.
 */
using UnityEngine;

public class LineRenderer_MQ : MonoBehaviour
{
    public GameObject obj1;
    public GameObject obj2;
    private LineRenderer lineRenderer;

    void Start()
    {
        lineRenderer = (LineRenderer)obj1.GetComponent("LineRenderer");
    }

    void Update()
    {
        if (lineRenderer == null || obj1 == null || obj2 == null)
            return;
        lineRenderer.SetPosition(0, obj1.transform.position);
        lineRenderer.SetPosition(1, obj2.transform.position);
    }
}
