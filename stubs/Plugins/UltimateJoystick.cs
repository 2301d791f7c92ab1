// Stand-in for the Ultimate Joystick asset (named on-screen joysticks read through static calls), written for this project's scripts.
using System.Collections.Generic;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour {
	static readonly Dictionary<string, UltimateJoystick> joysticks = new Dictionary<string, UltimateJoystick>();

	public string joystickName;
	bool mEnabled = true;
	bool mTouched;
	float mHorizontal;
	float mVertical;

	void Awake() {
		Register();
	}

	// A name given after Awake is registered at Start.
	void Start() {
		Register();
	}

	void Register() {
		if (!string.IsNullOrEmpty(joystickName)) joysticks[joystickName] = this;
	}

	// The joystick of that name; one is made if the scene holds none.
	static UltimateJoystick Get(string joystickName) {
		UltimateJoystick joystick;
		if (!joysticks.TryGetValue(joystickName, out joystick) || joystick == null) {
			joystick = new GameObject(joystickName).AddComponent<UltimateJoystick>();
			joystick.joystickName = joystickName;
			joystick.Register();
		}
		return joystick;
	}

	public static void EnableJoystick(string joystickName) {
		Get(joystickName).mEnabled = true;
	}

	// A disabled joystick lets go of its touch.
	public static void DisableJoystick(string joystickName) {
		UltimateJoystick joystick = Get(joystickName);
		joystick.mEnabled = false;
		joystick.Release();
	}

	public static bool GetJoystickState(string joystickName) {
		UltimateJoystick joystick = Get(joystickName);
		return joystick.mEnabled && joystick.mTouched;
	}

	public static float GetHorizontalAxis(string joystickName) {
		UltimateJoystick joystick = Get(joystickName);
		return joystick.mEnabled ? joystick.mHorizontal : 0f;
	}

	public static float GetVerticalAxis(string joystickName) {
		UltimateJoystick joystick = Get(joystickName);
		return joystick.mEnabled ? joystick.mVertical : 0f;
	}

	// stand-in only: the stick is touched and pushed to (h, v), each in -1..1.
	public static void SetInput(string joystickName, float h, float v) {
		UltimateJoystick joystick = Get(joystickName);
		joystick.mTouched = true;
		joystick.mHorizontal = h;
		joystick.mVertical = v;
	}

	// stand-in only: the touch is lifted and the stick springs back.
	public static void Release(string joystickName) {
		Get(joystickName).Release();
	}

	void Release() {
		mTouched = false;
		mHorizontal = 0f;
		mVertical = 0f;
	}
}
