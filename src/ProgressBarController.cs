/*
 * Sets a UISlider's fill to current points divided by total.
 */
using UnityEngine;

public class ProgressBarController : MonoBehaviour {

	public UISlider progressBar;

	public void setPoint(float nowPoint, float totalPoint) {
		this.progressBar.value = nowPoint / totalPoint;
	}
}
