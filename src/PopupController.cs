using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic popup that plays an Animator trigger when initialized.
/// </summary>
public class PopupController : MonoBehaviour {

	public enum StartAnimation
	{
		/// <summary>
		/// Values 0–4. Only FadeIn and FromLeft are mapped to Animator triggers below.
		/// </summary>
		FadeIn = 0,		//FadeIn
		FromRight = 1,	//오른쪽에서 슬라이드
		FromLeft = 2,	//왼쪽에서 슬라이드
		FromTop = 3,	//위에서 슬라이드
		FromBottom = 4,	//아래에서 슬라이드
	};
	public enum EndAnimation
	{
		FadeOut = 0,	//FadeOut
		ToRight = 1,	//오른쪽으로 슬라이드
		ToLeft = 2,		//왼쪽으로 슬라이드
		ToTop = 3,		//위로 슬라이드
		ToBottom = 4,	//아래로 슬라이드
	};

	private UISprite spriteBackground;

	private bool isOpened;

	public List<UIButton> list_button;
	private UIWidget[] array_widget;

	public float duration;
	public float animationSpeed;

	public Animator animator;

	public void initialize(StartAnimation startAnimation) {
		this.array_widget = this.gameObject.GetComponentsInChildren<UIWidget>();
		this.animator = this.gameObject.GetComponent<Animator> ();

		// 팝업 애니메이션 실행
		StartCoroutine (this.RunAnimation(startAnimation));
	}

	/// <summary>
	/// 팝업 애니메이션 제어
	/// </summary>
	IEnumerator RunAnimation(StartAnimation startAnimation) {
		// Any other value sets no trigger, and the popup keeps the Animator's current state.
		switch(startAnimation) {
		case StartAnimation.FadeIn:
			this.animator.SetTrigger ("FadeIn");
			break;
		case StartAnimation.FromLeft:
			this.animator.SetTrigger ("FromLeft");
			break;
		}
		// The coroutine ends after one frame. The trigger itself is set synchronously when the
		// coroutine starts.
		yield return null;
	}

	/// <summary>
	/// 팝업을 엽니다.
	/// </summary>
	private void popupLoad() {
		this.gameObject.SetActive (true);
		this.isOpened = true;
	}

	/// <summary>
	/// 팝업을 닫습니다.
	/// </summary>
	private void popupClose() {
		this.gameObject.SetActive (false);
	}



	void Start () {
	
	}
	

	void Update () {
	
	}

}
