/*
 * Runs the hero detail window. setCData fills the stats, grade, remaining skill points and
 * equipment slot buttons from the current team's hero, and initPSGrid lists the passive skills
 * held by PSkillFactory. Clicking a skill icon swaps the list tab for a detail tab and remembers
 * the skill in currentClickedPS. passiveSkillLevelUp levels that skill if points remain, then
 * redraws the grid, detail and stats and refreshes every slotted character's stats. Opening goes
 * through showHeroDetail, which refuses while other popups or a game mode are active, and then
 * through setActiveWindow, which also requires pre-match status with no menu open.
 * isHeroDetailOpened and isTabPsDetailOpened make repeated opens and closes do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroStatusDetailController : Singleton<HeroStatusDetailController> {
    public enum STATUS {
        SKILL
    }

    public GameObject      hero_Status_Detail_Info_UI;
    public GameObject      hero_Menu_UI;
    public GameObject gridItem;
    public UIScrollView ps_scrollView;
    public UIGrid ps_grid;
    public UISprite sprite_character_icon;
    public UISprite sprite_bg_ground;
    public UILabel label_hp;
    public UILabel label_attack;
    public UILabel label_deffence;
    public UILabel label_name;
    public UILabel label_level;
    public UILabel label_grade;
    public UILabel label_exp;
    public UISlider slider_exp;
    public UISprite sprite_reinforce_icon;
    public UILabel label_cost;
    public UILabel label_skill_point;
    /// <summary>
    /// Indexed by CInventoryController.MENU value, matching the positions in a character's cItems
    /// array.
    /// </summary>
    public UIButton[] equipmentButtonGroup;
    public bool isHeroDetailOpened;

    public bool isTabPsDetailOpened;
    public GameObject Tab_Ps_List;
    public GameObject Tab_Ps_Detail;
    /// <summary>
    /// Id of the skill last shown in the detail tab. passiveSkillLevelUp levels this one, and
    /// closePSDetail clears it.
    /// </summary>
    string currentClickedPS = null;

    private int selectedHeroSeq;
    private int selectedTPos;

    public UIToggle[] tabToggleList;




    public void refresh() {
        setCData();
    }

    /// <summary>
    /// Remaining points are the hero's level minus the points already spent on passive skills, e.g.
    /// level 12 with 9 spent leaves 3. The hero used is the one PSkillFactory currently points to,
    /// which setCData does not itself set.
    /// </summary>
    public int setAndGetRemainSkillPoint() {
        CData targetCData = CDao.Instance.CList[Singleton<PSkillFactory>.GetInstance.heroSeq];
        int remainPoint = targetCData.cLevel - Singleton<PSkillFactory>.GetInstance.getTotalPoint();
        label_skill_point.text = "point : " + remainPoint;
        return remainPoint;
    }

    private void setCData() {
        Debug.LogError("CDao.Instance.currentTeam.heroSeq : " + CDao.Instance.currentTeam.heroSeq);
        // Reads the current team's hero and records its sequence, so the slot buttons open the
        // equipment popup for that hero.
        CData targetCData = CDao.Instance.CList[CDao.Instance.currentTeam.heroSeq];
        selectedHeroSeq = targetCData.cSeq;
        sprite_character_icon.spriteName = targetCData.cStatusPrefab;
        label_hp.text = targetCData.cMaxHP.ToString();
        label_attack.text = targetCData.cAttack.ToString();
        label_deffence.text = targetCData.cDefence.ToString();
        label_name.text = targetCData.cName;
        label_level.text = "Lv "+targetCData.cLevel;
        label_grade.text = Constants.parseGrade(targetCData.cGrade);
        
        setAndGetRemainSkillPoint();

        // A slot with a nonzero item id shows that item's icon and hides the plus sign. An empty
        // slot, or a hero with no cItems array, shows the plus sign instead. Either way the button
        // is rebound to onEquipmentClick for this hero and slot index.
        if (targetCData.cItems != null) {
            // The loop runs over cItems, so equipmentButtonGroup needs at least as many buttons as
            // cItems has entries.
            for (int i = 0; i < targetCData.cItems.Length; i++) {
                if (targetCData.cItems[i] != 0) {
                    equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.SetActive(true);
                    equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.GetComponent<UISprite>().spriteName = IDao.Instance.IList[targetCData.cItems[i]].iSpriteName;
                    equipmentButtonGroup[i].transform.Find("PLUS_ICON").gameObject.SetActive(false);
                    InvocationUtils.AddOnClickEvent(this, equipmentButtonGroup[i], "onEquipmentClick", selectedHeroSeq, (CInventoryController.MENU)i);
                } else {
                    equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.SetActive(false);
                    equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
                    equipmentButtonGroup[i].transform.Find("PLUS_ICON").gameObject.SetActive(true);
                    InvocationUtils.AddOnClickEvent(this, equipmentButtonGroup[i], "onEquipmentClick", selectedHeroSeq, (CInventoryController.MENU)i);
                }
            }
        } else {
            for (int i = 0; i < equipmentButtonGroup.Length; i++) {
                equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.SetActive(false);
                equipmentButtonGroup[i].transform.Find("ITEM_ICON").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
                equipmentButtonGroup[i].transform.Find("PLUS_ICON").gameObject.SetActive(true);
                InvocationUtils.AddOnClickEvent(this, equipmentButtonGroup[i], "onEquipmentClick", selectedHeroSeq, (CInventoryController.MENU)i);
            }
        }
    }

    public void showHeroDetail() {
        if (Singleton<EquipmentController>.GetInstance.isEquipmentOpened || Singleton<RewardsController>.GetInstance.rewardsUI.activeSelf
            || Singleton<MatchController>.GetInstance.isLoadingWindowOpened || Singleton<GameManager>.GetInstance.gGameMode != GameManager.GAMEMODE.None
            || Singleton<ChallengeController>.GetInstance.challengeListUI.activeSelf) return;
        setActiveWindow(true);
        setCData();
    }

    public void closeHeroDetail() {
        setActiveWindow(false);
        closePSDetail();
        cleanHeroStatusDetailUI();
    }


    //전투 캐릭터 상태창 노출 설정
    public void setActiveWindow(bool value) {
        // Closing passes this check unconditionally. Opening requires GameManager status BEFORE
        // and no other menu, and it rebuilds the skill grid and resets the tabs before switching
        // the menu to HERO_STATUS_DETAIL.
        if ((Singleton<GameManager>.GetInstance.gStatus == GameManager.STATUS.BEFORE && Singleton<MenuController>.GetInstance.mStatus == MenuController.Status.NONE) || value == false) {
            if (isHeroDetailOpened == false && value == true) {
                initPSGrid();
                initToggleStatus();
                Singleton<MenuController>.GetInstance.setMenu(MenuController.Status.HERO_STATUS_DETAIL);
                isHeroDetailOpened = true;
            } else if (isHeroDetailOpened == true && value == false) {
                hero_Status_Detail_Info_UI.SetActive(false);
                Singleton<MenuController>.GetInstance.setMenu(MenuController.Status.NONE);
                isHeroDetailOpened = false;
            }
        }
    }

    /// <summary>
    /// Blanks the text and icon fields that setCData fills. The skill-point label and equipment
    /// buttons keep their content until the next setCData.
    /// </summary>
    private void cleanHeroStatusDetailUI() {
        sprite_character_icon.spriteName = string.Empty;
        label_hp.text = string.Empty;
        label_attack.text = string.Empty;
        label_deffence.text = string.Empty;
        label_name.text = string.Empty;
        label_level.text = string.Empty;
        label_grade.text = string.Empty;
    }

    public void onEquipmentClick(int cSeq, CInventoryController.MENU menu) {
        Singleton<EquipmentController>.GetInstance.initEquipmentGrid(cSeq, menu);
    }

    /// <summary>
    /// applyPassiveSkills runs before the loop so that psList holds current levels. Each skill id
    /// needs an entry in PSInitInfoList for its icon. Skills at level 0 show no level number.
    /// </summary>
    public void initPSGrid() {
        cleanGrid();
        //군주 스킬목록 가져오기
        Dictionary<string, PSData> psInitInfoList = PSDao.Instance.PSInitInfoList;
        //군주 스킬 적용
        Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
        //그리드에 추가하기
        foreach (KeyValuePair<string, int> data in Singleton<PSkillFactory>.GetInstance.psList) {
            GameObject item = NGUITools.AddChild(ps_grid.gameObject, gridItem);
            item.SetActive(true);
            item.transform.Find("ICON_PS").GetComponent<UISprite>().spriteName = psInitInfoList[data.Key].psSpriteName;
            if (data.Value > 0) {
                item.transform.Find("TXT_LEVEL").GetComponent<UILabel>().text = data.Value.ToString();
                item.transform.Find("TXT_LEVEL").gameObject.SetActive(true);
            } else {
                item.transform.Find("TXT_LEVEL").gameObject.SetActive(false);
            }
            InvocationUtils.AddOnClickEvent(this, item.GetComponent<UIButton>(), "onPsIconClick", Singleton<PSkillFactory>.GetInstance.heroSeq, data.Key);
        }
        rePosition();
    }

    public void rePosition() {
        ps_grid.Reposition();
        ps_scrollView.ResetPosition();
    }

    public void cleanGrid() {
        for (int i = ps_grid.transform.childCount - 1; i >= 0; i--) {
            NGUITools.Destroy(ps_grid.transform.GetChild(i).gameObject);
        }
        ps_grid.transform.DetachChildren();
    }

    public void onPsIconClick(int heroSeq, string psId) {
        Debug.LogError("clicked heroSeq : " + heroSeq + " psId : " + psId);
        setActivePsDetail(true, heroSeq, psId);
    }

    public void setActivePsDetail(bool value, int heroSeq, string psId) {
        // As in setActiveWindow, closing passes the check unconditionally. Opening needs pre-match
        // status with the hero detail menu open.
        if ((Singleton<GameManager>.GetInstance.gStatus == GameManager.STATUS.BEFORE && Singleton<MenuController>.GetInstance.mStatus == MenuController.Status.HERO_STATUS_DETAIL) || value == false) {
            Debug.LogError("isTabPsDetailOpened : " + isTabPsDetailOpened + " value : " + value);
            if (isTabPsDetailOpened == false && value == true) {
                //상세 보기 on
                Tab_Ps_List.SetActive(false);
                setPSDetail(heroSeq, psId);
                Tab_Ps_Detail.SetActive(true);
                isTabPsDetailOpened = true;
            } else if (isTabPsDetailOpened == true && value == false) {
                //Ps 스킬 리스트 on
                Tab_Ps_List.SetActive(true);
                Tab_Ps_Detail.SetActive(false);
                isTabPsDetailOpened = false;
            }
        }
    }

    /// <summary>
    /// When the clicked hero is already PSkillFactory's hero, the cached level is shown. Otherwise
    /// the factory is switched to that hero and its skills are reapplied, and the level label shows
    /// 0.
    /// </summary>
    public void setPSDetail(int heroSeq, string psId) {
        int level = 0;
        currentClickedPS = psId;
        PSData psInitInfo = PSDao.Instance.PSInitInfoList[psId];
        if (Singleton<PSkillFactory>.GetInstance.heroSeq == heroSeq) {
            //기존 정보 그대로 사용
            level = Singleton<PSkillFactory>.GetInstance.psList[psId];
        } else {
            Singleton<PSkillFactory>.GetInstance.heroSeq = heroSeq;
            Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
        }
        
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("ICON_PS").GetComponent<UISprite>().spriteName = psInitInfo.psSpriteName;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_PSLEVEL").GetComponent<UILabel>().text = "LV. " + level;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_NAME").GetComponent<UILabel>().text = psInitInfo.psName;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_CONTENT").GetComponent<UILabel>().text = Singleton<PSkillFactory>.GetInstance.passiveSkillStr(psId);
    }

    public void closePSDetail() {
        // Switches back to the list tab, then blanks the detail fields and forgets the selected
        // skill.
        setActivePsDetail(false, 0, null);
        currentClickedPS = null;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("ICON_PS").GetComponent<UISprite>().spriteName = string.Empty;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_PSLEVEL").GetComponent<UILabel>().text = string.Empty;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_NAME").GetComponent<UILabel>().text = string.Empty;
        Tab_Ps_Detail.transform.Find("SpriteGroup").Find("TXT_CONTENT").GetComponent<UILabel>().text = string.Empty;
    }

    public void checkToggleStatus() {
        for (int i=0; i < tabToggleList.Length; i++) {
            if (tabToggleList[i].value) {
                Debug.LogError(tabToggleList[i].gameObject.name);
            }
        }
    }

    /// <summary>
    /// Selects the first tab and turns the others off, but only when the first tab is not already
    /// selected.
    /// </summary>
    public void initToggleStatus() {
        if (!tabToggleList[0].value) {
            tabToggleList[0].value = true;
            for (int i = 1; i < tabToggleList.Length; i++) {
                tabToggleList[i].Set(false, true);
            }
        }
    }

    /// <summary>
    /// Spends a point only when at least one remains, e.g. level 5 with 5 points spent returns at
    /// once. After levelling the selected skill, it redraws the grid and detail with the new level,
    /// recomputes the points and refreshes the hero's stats. It then has every slotted character
    /// recompute its stats.
    /// </summary>
    public void passiveSkillLevelUp() {
        int remainSkillPoint = setAndGetRemainSkillPoint();
        if (remainSkillPoint < 1) {
            return;
        } else {
            Singleton<PSkillFactory>.GetInstance.levelUpHeroPSDataFromPSList(currentClickedPS);
            initPSGrid();
            //detail
            setPSDetail(Singleton<PSkillFactory>.GetInstance.heroSeq, currentClickedPS);
            setAndGetRemainSkillPoint();

            //스탯 정보
            setCData();

            //전체 스탯 업데이트
            foreach (KeyValuePair<int, CActionController> data in Singleton<CSlotController>.GetInstance.ACList) {
                data.Value.refreshStat();
            }
        }
    }
}
