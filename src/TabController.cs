/*
 * Holds a tab group's toggles. closeAll turns off every toggle that is on and logs each toggle's
 * name and state. The toCloseObj pass only logs a line for each entry that is not null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabController : MonoBehaviour {
	
	public List<UIToggle> toggle_list;

	// 상단 토글 닫기시 닫을 객체 목록
	public List<GameObject> toCloseObj;

	// Tab Group 눌렀을 경우 탭을 닫기 위한 객체
	public void closeAll () {
		if (this.toCloseObj.Count > 0) {
			foreach (GameObject gameObj in this.toCloseObj) {
				if (gameObj != null) {
					Debug.Log("종료작업을 수행합니다.");
				}
			}
		}
		if (this.toggle_list.Count > 0) {
			foreach( UIToggle t in toggle_list ) {
				Debug.Log("t.gameObject.name : " + t.gameObject.name);
				Debug.Log("t.startsActive : " + t.startsActive);
				Debug.Log("t.value : " + t.value);
				// Only toggles that are currently on are switched off.
				if( t.value == true ) {
					t.value = false;
				}
			}
		} else {
			Debug.Log (this.gameObject.name + " : 추가 탭이 없습니다.");
		}
	}
}
