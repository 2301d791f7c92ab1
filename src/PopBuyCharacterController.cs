/*
 * Shows a slide-in purchase popup for one character and, while it is open, turns raw touches into
 * OnTouchDown, OnTouchUp, OnTouchStay and OnTouchExit messages sent to whatever popup-layer
 * collider each finger hits. openPopup marks the popup open at once, then a coroutine waits 0.2 s,
 * fills the icon, cost and buy button from a CData, and tweens the panel in. buyCharacter marks
 * the character owned through CharacterListController, refreshes the mix view if it is visible,
 * shows the new-hero popup and closes this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class PopBuyCharacterController : MonoBehaviour {

	public LayerMask popupLayer;

	/// <summary>
	/// Objects hit in the previous frame, kept so that ones no longer touched can be sent
	/// OnTouchExit.
	/// </summary>
	private GameObject[] touchsOld;
	private List<GameObject> touchList = new List<GameObject>();
	public CharacterListController characterListController;
	public CMixController cMixController;

	private bool isPopupOpened;

	public void initialize() {
		Debug.Log ("----- PopBuyCharacterController Initialize Start-----");

		this.isPopupOpened = false;
		closePopup ();

		Debug.Log ("----- PopBuyCharacterController Initialize End-----");
	}
	/**
	 * Popup이 On된 상태이면  터치 이벤트를 받아 해당 객체에 전송한다.
	 */
	void Update()
	{
		// You can test mouse input in the Unity editor and use touch input 
		// when on iOS or Android hardware.
		if (this.isPopupOpened && Input.touchCount > 0)
		{
			// [수정] 2015.11.26 - Touch Out 처리를 위해 이전 객체와 현재 객체정보를 사용하도록 처리.
			this.touchsOld = new GameObject[touchList.Count];
			// The copy is taken before Clear so last frame's hits survive for the exit comparison
			// below.
			this.touchList.CopyTo(this.touchsOld);

			this.touchList.Clear();
			// foreach는 반드시 터치없이 초기화해야 정상작동됨.
			foreach (Touch finger in Input.touches)
			{
				Vector2 touchPos = UICamera.mainCamera.ScreenToWorldPoint(finger.position);
				// A ray with zero direction only hits colliders lying at the touch point, filtered
				// to popupLayer.
				RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, Mathf.Infinity, this.popupLayer);

				// Cast a ray to a collider
				if (hit)
				{
					GameObject recipient = hit.transform.gameObject;

					this.touchList.Add(recipient);

					if (finger.phase == TouchPhase.Began)
					{
						Debug.Log("recipient.name : " + recipient.name);
						// A touch that begins on any popup-layer object other than the popup
						// background closes the popup, and that object still gets OnTouchDown
						// afterwards.
						if (recipient.name != "Popup_Buy_Character")
						{
							this.closePopup();
						}

						recipient.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (finger.phase == TouchPhase.Ended)
					{
						recipient.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (finger.phase == TouchPhase.Moved || finger.phase == TouchPhase.Stationary)
					{
						recipient.SendMessage("OnTouchStay", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (finger.phase == TouchPhase.Canceled)
					{
						recipient.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}

				// This runs inside the finger loop, so each object from last frame is checked
				// against the list built so far.
				foreach (GameObject aTouchOld in this.touchsOld)
				{
					if (!this.touchList.Contains(aTouchOld))
					{
						aTouchOld.SendMessage("OnTouchExit", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	/**
	 * 팝업을 닫습니다.
	 */
	public void closePopup() {
		// Playing the position tween in reverse slides the panel out, and the object stays active.
		this.gameObject.GetComponent<TweenPosition>().PlayReverse();
		this.isPopupOpened = false;
		Debug.Log ("클로즈 팝업 호출됨");
	}

	public void openPopup(CData cData) {
		StartCoroutine (OpenPopup(cData));

		// The flag is set straight away, so touches are handled during the coroutine's 0.2 s wait
		// as well.
		this.isPopupOpened = true;
	}
	IEnumerator OpenPopup(CData cData) {
		this.gameObject.SetActive (true);
		this.gameObject.GetComponent<TweenPosition> ().PlayReverse();
		yield return new WaitForSeconds (0.2f);
		// Object 초기화
		this.gameObject.transform.Find ("CHARACTER_ICON").GetComponent<UISprite> ().spriteName = cData.cStatusPrefab;
		// 구매/미구매 여부 표시 
		if( int.Parse(characterListController.cLevels[cData.cId]) > 0 ) {
			this.gameObject.transform.Find ("CHARACTER_ICON").GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
		}
		else {
			this.gameObject.transform.Find ("CHARACTER_ICON").GetComponent<UISprite> ().color = new Color32 (0, 0, 0, 150);
		}
		// Clearing first leaves only this character's handler on the button, so repeated opens do
		// not stack purchases.
		this.gameObject.transform.Find ("BuyCharacterButton").GetComponent<UIButton> ().onClick.Clear ();
		InvocationUtils.AddOnClickEvent (this, this.gameObject.transform.Find ("BuyCharacterButton").GetComponent<UIButton> (), "buyCharacter", cData);
		this.gameObject.transform.Find ("COST").GetComponent<UILabel> ().text = cData.cRuby.ToString();
		this.gameObject.GetComponent<TweenPosition> ().PlayForward ();
	}

	public void buyCharacter(CData cData) {
		Debug.Log ("구매대상 : " + cData.toString ());
		// 객체 활성화
		this.characterListController.updateOneObject(cData, "1");
		if (this.cMixController.gameObject.activeSelf) {
			this.cMixController.refreshAll ();
		}
		// 신규 영웅 등장
		openPopupNewHero( cData );
		// 팝업 종료
		closePopup ();
	}

	/// <summary>
	/// Turns "key:value" pairs separated by commas into a dictionary, so "a:30,b:5" gives a=30 and
	/// b=5. A duplicate key, a pair without ':' or a value that is not a number throws.
	/// </summary>
	public Dictionary<string, int> parseCost(string cCost) {
		Dictionary<string, int> arrCost = new Dictionary<string, int>();
		string[] split = cCost.Split(',');
		foreach (string aData in split)
		{
			string[] eachSplit = aData.Split(':');
			arrCost.Add (eachSplit[0], int.Parse(eachSplit[1]));
		}
		return arrCost;
	}

	// 신규 영웅 팝업 표시
	public void openPopupNewHero(CData cData) {
		Singleton<PopNewCharacterController>.GetInstance.openPopup (cData);
	}
}
