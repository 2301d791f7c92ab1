using UnityEngine;

public class LineRenderTest : MonoBehaviour {

    LineRenderer lineRenderer;

    // Use this for initialization
    void Start() {
        // Needs a LineRenderer on the same object; draws a red-to-yellow line 10 units straight up
        // from this object.
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetColors(Color.red, Color.yellow);
        lineRenderer.SetWidth(0.1f, 0.1f);
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position + new Vector3(0, 10, 0));
    }

    // Update is called once per frame
    void Update() {
    }
}
