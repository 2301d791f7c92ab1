using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the post-battle reward window: the gold amount, the item icons and the hero's animated
/// experience bar.
/// </summary>
public class RewardsController : Singleton<RewardsController>
{
	// 아이템 목록
	public SortedDictionary<int, IData> tmpIList;
	private int rewardGold;
	private int rewardCrystal;

	// UI
	public GameObject gridItem;
	public UIScrollView rewards_scrollView;
	public UIGrid rewards_grid;

	public Dictionary<int, GameObject> rewards_objList;
	public GameObject rewardsUI;
	public GameObject userInfoUI;
	public UILabel label_coin;
	public UILabel label_crystal;

	public bool isRewardsWindowOpened;

	public void initialize() {
		Debug.Log ("----- CInventoryController Initialize Start -----");

		this.rewards_objList = new Dictionary<int, GameObject> ();
		this.tmpIList = new SortedDictionary<int, IData>();
		this.rewardGold = 0;
		this.rewardCrystal = 0;

		Debug.Log ("----- CInventoryController Initialize End -----");
	}

	private void setRewardsInfo () {
		this.label_coin.text = this.rewardGold.ToString ();
		this.label_crystal.text = this.rewardCrystal.ToString ();

		foreach( KeyValuePair<int, IData> item in tmpIList ) {
			// 개별 아이템 그리드
			GameObject oneSlot = NGUITools.AddChild(this.rewards_grid.gameObject, this.gridItem);
			oneSlot.SetActive (true);
			oneSlot.transform.Find("ICON_ITEM").GetComponent<UISprite>().spriteName = item.Value.iSpriteName;
		}
	}

	/// <summary>
	/// Shows the first team hero's current experience ratio. ExpBarAction then grants experience
	/// and animates from this value.
	/// </summary>
	private void setUserInfo () {
		// TEAM에 지정된 1st 영웅 정보 표시.
		CData heroDataOne = CDao.Instance.CList [CDao.Instance.currentTeam.heroSeq];
		// Exp Bar 표시
		UISlider uiSlider = this.userInfoUI.GetComponent<UISlider>();
		// Exp Bar 값 계산을 위해서 현 경험치 계산.
		uiSlider.value = (float)heroDataOne.getExpFromCurrentLevel() / heroDataOne.getRequiredExp();
		// Profile Icon 표시
		this.userInfoUI.transform.Find("ICON_CHARACTER").GetComponent<UISprite>().spriteName = heroDataOne.cStatusPrefab;
		// Level 표시
		this.userInfoUI.transform.Find("TXT_LEVEL").GetComponent<UILabel>().text = heroDataOne.cLevel.ToString();
		// 경험치 표시 액션.
		StartCoroutine ( this.ExpBarAction () );
	}
	
	IEnumerator ExpBarAction() {
		UISlider sliderExp = this.userInfoUI.GetComponent<UISlider>();
		CData heroData = CDao.Instance.CList [CDao.Instance.currentTeam.heroSeq];

		// 애니메이션에 사용될 초기 값 설정.
		int fromExp = heroData.getExpFromCurrentLevel();
		int fromLevel = heroData.cLevel;

		// Gives 100 experience to the hero on every call. From and to values are read before and
		// after the grant.
		heroData.gainExp (100);
		Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
		// 애니메이션에 사용될 목표 값 설정.
		int toExp = heroData.getExpFromCurrentLevel();
		int toLevel = heroData.cLevel;
		// DiffLevel은 화면에서 EXP BAR가 100%가 된 이후 다음 레벨 처리에 대한 대응
		int diffLevel = toLevel - fromLevel;

		float fromSliderValue = sliderExp.value;
		float toSliderValue = (float)heroData.getExpFromCurrentLevel() / heroData.getRequiredExp();
		Debug.LogError ("fromExp : " + fromExp + " fromLevel : " + fromLevel + " toExp : " + toExp + " toLevel : " + toLevel + " diffLevel : " + diffLevel + " toSliderValue : " + toSliderValue );

		bool isCompleted = false;
		while (!isCompleted) {
			// 레벨업 경험치 초과분 연출
			if (diffLevel > 0) {
				// 100% 이상 Bar 진행
				if (sliderExp.value + 0.02f >= 1) {
					sliderExp.value = 1;
					diffLevel--;
					yield return new WaitForSeconds (0.2f);
					// Bar 초기화 작업
					sliderExp.value = 0;
					// Level 출력 애니메이션 호출
					this.levelUpEffect();
				}
				// 100% 이하 Bar 진행
				else {
					sliderExp.value = sliderExp.value + 0.02f;
				}
				// 레벨업 경험치가 일치할 경우
			} else if (diffLevel == 0) {
				// 100% 이상 Bar 진행
				if (sliderExp.value + 0.02f >= toSliderValue) {
					// 100%까지 진행
					sliderExp.value = toSliderValue;
					// Bar 종료 Flag
					isCompleted = true;
				}
				// 100% 이하 Bar 진행
				else {
					sliderExp.value = sliderExp.value + 0.02f;
				}
			}

			Debug.LogError ("sliderExp.value : " + sliderExp.value);
			
			yield return new WaitForSeconds (0.01f);
		}
		yield return null;
	}

	// 우측 상단 User Info 초기화
	private void clearUserInfo () {
		// Exp Bar 표시
		UISlider uiSlider = this.userInfoUI.GetComponent<UISlider>();
		uiSlider.value = 0;
		// Profile Icon 표시
		this.userInfoUI.transform.Find("ICON_CHARACTER").GetComponent<UISprite>().spriteName = string.Empty;
		// Level 표시
		this.userInfoUI.transform.Find("TXT_LEVEL").GetComponent<UILabel>().text = string.Empty;
	}

	// Level UP 표시 eaffect. 해당 부분은 EXP가 Bar 기준량만큼 올랐을 경우 구현.
	public void levelUpEffect() {
		StartCoroutine (LevelUpEffect());
	}

	private IEnumerator LevelUpEffect() {
		Debug.LogError ("사이즈확대");
		// Shows the hero's current level, which is already the final level after gainExp.
		this.userInfoUI.transform.Find("TXT_LEVEL").GetComponent<UILabel> ().text = CDao.Instance.CList [CDao.Instance.currentTeam.heroSeq].cLevel.ToString ();
		TweenScale tweenScale = this.userInfoUI.transform.Find ("TXT_LEVEL").GetComponent<TweenScale> ();
		tweenScale.enabled = true;
		tweenScale.ResetToBeginning ();
		tweenScale.Play (true);
		yield return new WaitForSeconds (1f);
		tweenScale.enabled = false;
		// Scale is forced back to 1 in case the tween stopped mid-way.
		tweenScale.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f );
		yield return null;
	}

	public void initRewardsIListGrid () {
		this.cleanRewardsIListGrid ();
		// 사용자, 경험치 정보 셋팅.
		this.setUserInfo ();
		// reward list 초기화.
		this.setRewardsInfo ();
		this.rePositionRewardsIList ();
	}

	public void rePositionRewardsIList() {
		this.rewards_grid.Reposition ();
	}
	
	public void cleanRewardsIListGrid() 
	{
		for (int i = this.rewards_grid.transform.childCount - 1; i >= 0; i--) 
		{
			NGUITools.Destroy(this.rewards_grid.transform.GetChild(i).gameObject);
		} 
		
		this.rewards_grid.transform.DetachChildren (); 
	}

	public int setRewards() {

		this.setActiveRewardsWindow (true);

		// Resets gold and items so rewards from an earlier battle are not carried over.
		this.clearRewards ();

		// 보상 귀속자 체크
		int itemCnt = 0;
		// Every slot fighter is scanned. A hero sets the gold, and each other fighter adds one
		// item.
		foreach (KeyValuePair<int, CActionController> aCAC in Singleton<MatchSlotController>.GetInstance.ACList) {
			if( aCAC.Value.isHero ) {
				// 승리보상
				this.rewardGold = 400 + ( aCAC.Value.cData.cLevel * 30);
				this.rewardCrystal = 0;
			}
			else { // 몬스터만 보상 줌 
				// Keys count up from 1, keeping the SortedDictionary in drop order. The item
				// lookup uses the fighter's level + 1.
				tmpIList.Add(++itemCnt, IDao.Instance.getRewardItem(aCAC.Value.cData.cLevel+1));
			}
		}
		
		initRewardsIListGrid ();
		// Returns the number of item drops.
		return itemCnt;
	}

	public void clearRewards() {
		this.rewardGold = 0;
		this.rewardCrystal = 0;
		this.clearUserInfo ();
		this.tmpIList.Clear ();
	}

	// RewardsUI에서 OK버튼 눌렀을 경우 다음 스테이지로 갈지 결정하는 메소드
	public void goNext() {
		this.setActiveRewardsWindow (false);
		// Gold and items are granted only through goNext. closeMatching grants nothing.
		Singleton<EconomyController>.GetInstance.addProperty ("coin", this.rewardGold);
		// 재료 획득 처리
		foreach( KeyValuePair<int, IData> oneItem in this.tmpIList ) {
			Singleton<CInventoryController>.GetInstance.addItem( oneItem.Value );
		}

		Singleton<GameManager>.GetInstance.gStatus = GameManager.STATUS.BattleEnd;
	}

	// 계속하기를 눌렀을 경우, 그냥 창 닫고 Matching으로 넘어감.
	public void closeMatching() {
		this.setActiveRewardsWindow (false);
	}

	public void setActiveRewardsWindow (bool value) {
		// The flag makes repeated open or close calls do nothing.
		if (!this.isRewardsWindowOpened && value == true) {
			this.rewardsUI.SetActive (true);
			this.isRewardsWindowOpened = true;
		} else if ( this.isRewardsWindowOpened && value == false) {
			this.rewardsUI.SetActive (false);
			this.isRewardsWindowOpened = false;
		}
	}
}
