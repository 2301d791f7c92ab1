using UnityEngine;

/// <summary>
/// Records the scrollbar value at start.
/// </summary>
public class ScrollbarController : MonoBehaviour {

	public CameraController cameraController;

	public float currentValue;
	public float toBeValue;

	private UIScrollBar scrollbar;

	// Use this for initialization
	void Start () {
		this.scrollbar = this.gameObject.GetComponent<UIScrollBar>();
		this.currentValue = this.scrollbar.value;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
