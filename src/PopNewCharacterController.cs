/*
 * Shows a window presenting a newly gained character. It spawns that character's action prefab
 * under an anchor at half scale and hides the mix view's front characters while the window is
 * open. Closing the window destroys the spawned copy and shows the front characters again;
 * toBeObjForDel carries that copy from showToBeCharacter to closePopup.
 */
using UnityEngine;

public class PopNewCharacterController : Singleton<PopNewCharacterController> {

	public GameObject window;
	public GameObject toBeParentObj;
	private GameObject toBeObjForDel;
	public CMixController cMixController;

	public void openPopup(CData cData) {
		this.showToBeCharacter (cData);
		this.cMixController.showFrontCharacters (false);
		this.window.SetActive (true);
	}

	public void closePopup() {
		this.window.SetActive (false);
		this.cMixController.showFrontCharacters (true);
		GameObject.Destroy (this.toBeObjForDel);
	}

	private void showToBeCharacter(CData cData) {
		if( cData.cId != null ) {
			// The prefab name comes from the initial info looked up by cId, not from the CData
			// that was passed in.
			CData toBeCInfo = CDao.Instance.CInitInfoList [cData.cId];

			UnityEngine.Object obj2D = Resources.Load( Constants.FILE_PATH_2D_C_PREFAB + toBeCInfo.cActionPrefab );
			GameObject toBeObj = ( GameObject.Instantiate( obj2D, this.toBeParentObj.transform.position, Quaternion.identity ) as GameObject );
			toBeObj.transform.Find ("HPBar").gameObject.SetActive (false);
			toBeObj.transform.parent = this.toBeParentObj.transform;
			// Each axis is halved, so a scale of (2,2,2) becomes (1,1,1).
			toBeObj.transform.localScale = new Vector3 ( toBeObj.transform.localScale.x / 2, toBeObj.transform.localScale.y / 2, toBeObj.transform.localScale.z / 2 );
			this.toBeObjForDel = toBeObj;
		}
	}
}
