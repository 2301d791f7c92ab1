/*
 * Runs the reincarnation popup. It lists the items earned from the current round, and on confirm
 * it adds them to the inventory, restarts the game and closes. The reward list is recomputed from
 * StageDao both for the grid and for the grant. Each grid slot is cloned from a sample item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReincarnationController : MonoBehaviour {

	private Dictionary<string, int> getItemList;
	public CInventoryController cInventoryController;
	public GameObject popupObj;
	public GameManager gameManager;

	public GameObject m_gObjSampleItem;
	// UI
	public UIScrollView m_scrollView;
	public UIGrid m_grid;

	private void start() {
		this.getItemList = new Dictionary<string, int> ();
	}

	public void closePopup() {
		popupObj.SetActive (false);
		if (this.getItemList != null) {
			this.getItemList.Clear ();
		}
		// 팝업 그리드 제거.
		this.cleanGrid();
	}

	public void openPopup() {
		// 팝업 그리드 초기화
		this.initCompensationGrid();
		popupObj.SetActive (true);
	}

	// 보상 아이템 목록 획득
	public Dictionary<string, int> getCompensationItemList() {
		Dictionary<string, int> tmpCompensationItem = new Dictionary<string, int>();
		// 레벨 10 단위로 돌파석 1개
		int steps = StageDao.Instance.nowRound / 10;
		if (steps > 0) {
			tmpCompensationItem.Add ("I001", steps);
		}
		return tmpCompensationItem;
	}

	// 보상 아이템 그리드 UI 초기화.
	public void initCompensationGrid () {
		this.cleanGrid ();

		this.getItemList = getCompensationItemList();

		foreach (KeyValuePair<string, int> item in getItemList) {
			// 개별 아이템 그리드
			GameObject oneSlot = NGUITools.AddChild(this.m_grid.gameObject, m_gObjSampleItem);
			oneSlot.SetActive (true);
			oneSlot.GetComponent<UISprite>().spriteName = IDao.Instance.IInitInfoList[item.Key].iSpriteName;
			oneSlot.transform.Find("CNT").GetComponent<UILabel>().text = item.Value.ToString();
		}
		this.rePosition ();
	}

	// 보상 아이템 획득
	public void reincarnation() {
		// The inventory grid is rebuilt last, after the game restarts and the popup closes, so it
		// shows the granted items.
		if (getCompensationItems()) {
			this.gameManager.restartGame();
			closePopup ();
			this.cInventoryController.initInventoryGrid ();
		}
	}

	private bool getCompensationItems() {
		foreach (KeyValuePair<string, int> item in getCompensationItemList()) {
			// Each grant wraps the template IData from IInitInfoList together with the count.
			this.cInventoryController.addItem(new IData(IDao.Instance.IInitInfoList[item.Key].getIData(), item.Value));
		}
		return true;
	}

	public void rePosition() {
		this.m_grid.Reposition ();
	}

	public void cleanGrid() 
	{	

		// Looping backwards means destroying a child does not shift the index of any child still
		// to be visited.
		for (int i = this.m_grid.transform.childCount - 1; i >= 0; i--) 
		{
			NGUITools.Destroy(this.m_grid.transform.GetChild(i).gameObject);
		} 
		
		// Unparenting the remaining children sets the grid's child count to zero within the same
		// frame.
		this.m_grid.transform.DetachChildren (); 
		
	}

}
