/*
 * Runs scripted input against the game scene and checks the rules each screen rests on. These are
 * passive points and caps, equipment swaps, capture and hire refusals, the coin and ruby counters,
 * rewards and rebirth, slot touches and drags, mixing, tutorials, help pages, the buy popup,
 * number badges and skill effects. Most tests run a 2.5 second wait before any input, and several
 * start a match with Match before selecting or casting. Damage is asserted as the remaining
 * fraction of full HP, to four decimals.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and refusals the jobs rest on, through the same scene.
public class ScreenRuleTests : ScreenTest
{
	/// <summary>
	/// In a match, slot 0 holds the slime (M001) and slot 1 the goblin (M003), as the assertions
	/// below read them.
	/// </summary>
	const string HERO = "Slots2D/pos_hero/C_Pos_hero", SLIME = "MSlots2D/pos_0/M_Pos_0", GOBLIN = "MSlots2D/pos_1/M_Pos_1";

	/// <summary>
	/// Holding the joystick at 0.5, 0.5 for 0.3 seconds and then releasing it is the input these
	/// tests use to select the nearest monster.
	/// </summary>
	static void SelectNearestMonster() => Run("joystick 0.5 0.5", "wait 0.3", "joystick off");

	[Fact]
	public void SkillLevelUpIsRefusedAtTheMaximumLevelAndWithoutPointsAndKeepsThePoints()
	{
		Run("wait 2.5");
		Hero.gainExp(1400);
		int hp = Hero.cMaxHP, attack = Hero.cAttack;
		Run("click UI/Menu/btn_hero", "click " + W + "Tab_Ps_List/ScrollView/Grid/#0");
		Assert.Equal("point : 7", Text(W + "label_skill_point"));
		// Of the six clicks, five raise the first passive from level 0 to its cap of 5 for five
		// points. The sixth is refused and the remaining 2 points are kept. HP is then up 25
		// percent (5 per level), using integer division.
		for (int i = 0; i < 6; i++) Run("click " + W + "Tab_Ps_Detail/btn_levelUp");
		Assert.Equal(("LV. 5", "point : 2", (hp + hp * 25 / 100).ToString()), (Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_PSLEVEL"), Text(W + "label_skill_point"), Text(W + "label_hp")));
		Run("click " + W + "Tab_Ps_Detail/btn_back", "click " + W + "Tab_Ps_List/ScrollView/Grid/#1");
		// The second passive spends the last 2 points to reach level 2; the third click fails for
		// lack of points. Attack rises 10 percent.
		for (int i = 0; i < 3; i++) Run("click " + W + "Tab_Ps_Detail/btn_levelUp");
		Assert.Equal(("LV. 2", "point : 0", (attack + attack * 10 / 100).ToString()), (Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_PSLEVEL"), Text(W + "label_skill_point"), Text(W + "label_attack")));
	}

	[Fact]
	public void PassiveBonusesStayAPercentageOfTheLevelRulesStatsThroughLevelUps()
	{
		Run("wait 2.5");
		// rule copies the hero and is levelled to 7 with no passives, giving the plain level stats
		// to compare against.
		CData rule = new CData(Hero, 0, -1);
		rule.levelUp(4);
		rule.levelUp(7);
		string vitalityUp = "click " + W + "Tab_Ps_List/ScrollView/Grid/#0";
		Run("click UI/Menu/btn_hero", vitalityUp, "click " + W + "Tab_Ps_Detail/btn_levelUp", "click " + W + "btn_close");
		CSlotController.GetInstance.getExp(450);
		Run("click UI/Menu/btn_hero", vitalityUp, "click " + W + "Tab_Ps_Detail/btn_levelUp", "click " + W + "btn_close");
		CSlotController.GetInstance.getExp(950);
		// Two vitality levels, bought at different hero levels, still add exactly 10 percent to
		// the level-7 HP. The bonus is therefore expected to be recomputed from the level stats,
		// not stacked into each level-up. Attack gets no bonus.
		Assert.Equal((7, rule.cMaxHP + rule.cMaxHP * 10 / 100, rule.cAttack), (Hero.cLevel, Hero.cMaxHP, Hero.cAttack));
		Run("click UI/Menu/btn_hero");
		Assert.Equal((rule.cMaxHP + rule.cMaxHP * 10 / 100).ToString(), Text(W + "label_hp"));
	}

	[Fact]
	public void EquippingAnotherWeaponPutsTheWornOneBackInTheListAndArmorListsArmorOnly()
	{
		Run("wait 2.5");
		foreach (string id in new[] { "I101", "I102", "I201" }) IDao.Instance.addItem(id, 1);
		string grid = "UI/Equipment/Popup/List/ScrollView/Grid";
		Run("click UI/Menu/btn_hero", "click " + W + "btn_weapon", "click " + grid + "/#0", "click UI/Equipment/Popup/Detail/btn_equip", "click " + W + "btn_weapon");
		// Once the short sword from #0 is equipped, it shows as the worn item and the long sword
		// moves up to #0; seven placeholder cells fill the rest of the grid.
		Assert.Equal(("item_short_sword", "item_long_sword", 7), (Sprite("UI/Equipment/Popup/DetailUsing/icon_item_using"), Sprite(grid + "/#0"), Children(grid).Count(n => n.EndsWith("none(Clone)"))));
		Run("click " + grid + "/#0", "click UI/Equipment/Popup/Detail/btn_equip");
		// Equipping the long sword sets the hero's first item slot to key 2 and clears isUsing on
		// key 1. Reopening the list shows the short sword back in it.
		Assert.Equal((2, 0, "item_long_sword"), (Hero.cItems[0], IDao.Instance.IList[1].isUsing, Sprite(W + "btn_weapon/ITEM_ICON")));
		Run("click " + W + "btn_weapon");
		Assert.Equal(("item_long_sword", "item_short_sword"), (Sprite("UI/Equipment/Popup/DetailUsing/icon_item_using"), Sprite(grid + "/#0")));
		Run("click UI/Equipment/Popup/btn_close", "click " + W + "btn_armor");
		// The armor list holds only the armor, and with no armor worn the worn-item panel stays
		// hidden.
		Assert.Equal(("item_leather_armor", false), (Sprite(grid + "/#0"), Active("UI/Equipment/Popup/DetailUsing")));
		Assert.Equal(7, Children(grid).Count(n => n.EndsWith("none(Clone)")));
	}

	[Fact]
	public void AFullTeamRefusesBothCaptureAndHire()
	{
		Run("wait 2.5");
		Match(2);
		SelectNearestMonster();
		Run("click UI/PopInfo_Selected/btn_capture");
		// Ten more members fill the team after the slime's capture, so the goblin's capture below
		// is refused.
		for (int i = 0; i < 10; i++) CDao.Instance.addNewCharacter("M015");
		SelectNearestMonster();
		Assert.Equal("Goblin", Text("UI/PopInfo_Selected/label_name"));
		Run("click UI/PopInfo_Selected/btn_capture");
		// A refused capture leaves the info popup open and the goblin in the scene and idle, while
		// the captured list keeps its one entry.
		Assert.Equal((true, true, ActionController.Status.Idle), (Active("UI/PopInfo_Selected"), Active(GOBLIN), Fighter(GOBLIN).cStatus));
		Assert.Single(CaptureController.GetInstance.capturedMList);
		Run("click UI/Menu/btn_capture");
		HireTimeComes();
		Run("click " + ROW + "btn_capture");
		// Hiring is refused as well: CList keeps its 11 characters (the hero and ten members), and
		// the row stays first in the grid.
		Assert.Equal((11, 1, "capture_item(Clone)"), (CDao.Instance.CList.Count, CaptureController.GetInstance.capturedMList.Count, Children("UI/Capture/Menu/ScrollView/Grid")[0]));
	}

	[Fact]
	public void WithEveryCaptureSlotTakenCaptureIsRefusedAndAReleasedSlotIsFilledFirst()
	{
		Run("wait 2.5");
		Match(2);
		// Four captured M015 take keys 0 to 3, every slot, so the slime's capture fails and it
		// stays in the scene.
		for (int i = 0; i < 4; i++) CaptureController.GetInstance.addCaptureMonster(MDao.Instance.MInitInfoList["M015"]);
		SelectNearestMonster();
		Run("click UI/PopInfo_Selected/btn_capture");
		Assert.Equal((true, true), (Active(SLIME), Active("UI/PopInfo_Selected")));
		Run("click UI/Menu/btn_capture", "click UI/Capture/Menu/ScrollView/Grid/#1/btn_release");
		// Releasing row #1 frees key 1 and leaves one placeholder. The next capture, with the
		// popup still open, is expected to fill that key.
		Assert.Equal(new[] { 0, 2, 3 }, CaptureController.GetInstance.capturedMList.Keys.OrderBy(k => k));
		Assert.Equal(1, Children("UI/Capture/Menu/ScrollView/Grid").Count(n => n.EndsWith("none(Clone)")));
		Run("click UI/PopInfo_Selected/btn_capture");
		Assert.Equal(("M001", false), (CaptureController.GetInstance.capturedMList[1].capturedCData.cId, Active(SLIME)));
	}

	[Fact]
	public void AClickCapturesOnlyAMonsterInCaptureStatus()
	{
		Run("wait 2.5");
		Match(2);
		CaptureController capture = CaptureController.GetInstance;
		// The slime is in normal status, so the click captures nothing. The goblin, once set to
		// Capture status, goes to key 0, leaves the scene and shows the success message.
		capture.captureMonsterClick(Fighter(SLIME));
		Assert.Empty(capture.capturedMList);
		Fighter(GOBLIN).cStatus = ActionController.Status.Capture;
		capture.captureMonsterClick(Fighter(GOBLIN));
		Assert.Equal(("M003", false, "capture success!"), (capture.capturedMList[0].capturedCData.cId, Active(GOBLIN), Text("UI/PopInfo_Capture/label_message")));
	}

	[Fact]
	public void AFailedHireKeepsTheRowAndPushesTheNextTry()
	{
		Run("wait 2.5");
		Match(2);
		SelectNearestMonster();
		Run("click UI/PopInfo_Selected/btn_capture", "click UI/Menu/btn_capture");
		CapturedMData slime = CaptureController.GetInstance.capturedMList[0];
		slime.capturedCData.cGrade = 10; // 100 - 10 per grade: no chance
		HireTimeComes();
		Run("click " + ROW + "btn_capture");
		// The failed try is counted once, adds no character and keeps the row; the next try is set
		// 10 seconds after updatedDateTime.
		Assert.Equal((1, 1, "capture_item(Clone)"), (slime.tryCnt, CDao.Instance.CList.Count, Children("UI/Capture/Menu/ScrollView/Grid")[0]));
		Assert.Equal(DateUtils.addDateTime(slime.updatedDateTime, 10, DateUtils.Time.SEC), slime.nextTryDateTime);
		// The timer reads 00:10 or 00:09, depending on whether a second has already ticked since
		// the try.
		Assert.Matches("^00:(10|09)$", Text(ROW + "TXT_TIME"));
		Assert.False(Enabled(ROW + "btn_capture"));
	}

	[Fact]
	public void SpendingPastTheBalanceIsRefusedASpendCountsDownAndCountingWaitsOutAMatchStart()
	{
		Run("wait 2.5");
		EconomyController economy = EconomyController.GetInstance;
		economy.addProperty("coin", 500);
		Run("wait 2");
		// Spending 501 of 500 is refused, as is an unknown property name, and neither changes the
		// balance. The label has counted up to 500 by then.
		Assert.False(economy.addProperty("coin", -501));
		Assert.False(economy.addProperty("gold", 10));
		Run("wait 0.5");
		Assert.Equal(("500", 500, 500), (Text("UI/Economy/label_nowCoin"), economy.nowCoin, LoginManager.GetInstance.nowUser.uCoin));
		Assert.True(economy.addProperty("coin", -200));
		Run("wait 2");
		Assert.Equal("300", Text("UI/Economy/label_nowCoin"));
		// While MatchStart is set, the ruby label stays at 0 although nowCristal is 50. After Idle
		// it counts up to 50, and a spend of 25 then counts down within a second.
		MenuController.GetInstance.animator.SetTrigger("MatchStart");
		economy.addProperty("ruby", 50);
		Run("wait 1");
		Assert.Equal(("0", 50), (Text("UI/Economy/label_nowCristal"), economy.nowCristal));
		MenuController.GetInstance.animator.SetTrigger("Idle");
		Run("wait 2");
		Assert.Equal("50", Text("UI/Economy/label_nowCristal"));
		economy.addProperty("ruby", -25);
		Run("wait 1");
		Assert.Equal("25", Text("UI/Economy/label_nowCristal"));
	}

	[Fact]
	public void ContinueClosesTheRewardsWithoutGrantingAndTheNextRewardsStartAfresh()
	{
		Run("wait 2.5");
		Match(2);
		RewardsController.GetInstance.setRewards();
		Run("click UI/Rewards/Window/btn_continue");
		// Continue closes the window and puts the game back in BEFORE without adding any reward
		// item.
		Assert.Equal((false, GameManager.STATUS.BEFORE), (Active("UI/Rewards/Window"), GameManager.GetInstance.gStatus));
		Assert.Empty(IDao.Instance.IList);
		RewardsController.GetInstance.setRewards();
		Run("wait 0.1");
		// The second setRewards shows two entries; the test expects a fresh set, not entries added
		// to the first.
		Assert.Equal(2, Children("UI/Rewards/Window/ScrollView/Grid").Length);
	}

	[Fact]
	public void BelowRoundTenRebirthGrantsNothingButStillRestarts()
	{
		Run("wait 2.5");
		Match(9);
		Run("click UI/Reincarnation/btn_open");
		// At round 9 the rebirth list is empty, yet OK still closes the popup and resets maxRound
		// to 0.
		Assert.Empty(Children("UI/Reincarnation/Popup/ScrollView/Grid"));
		Run("click UI/Reincarnation/Popup/btn_ok");
		Assert.Equal((false, 0, 0), (Active("UI/Reincarnation/Popup"), IDao.Instance.IList.Count, StageDao.Instance.maxRound));
	}

	[Fact]
	public void LeavingStatusModeHidesTheSlotsAndLevelsAndTheEmptyAreaShowsOnlyForAnEmptyTeam()
	{
		Run("wait 2.5");
		Assert.True(Active("Slots2D/empty/background"));
		AddTeam("M001");
		Run("press Slots2D/empty", "release Slots2D/empty", "click UI/StatusDetail/Panel/btn_close");
		for (int i = 0; i < 10; i++)
			Assert.Equal((false, false), (Active($"Slots2D/pos_{i}/background_{i}"), Active($"Slots2D/pos_{i}/btn_add")));
		// After leaving status mode, the HP bar stays and the detail panel is shut. The empty area
		// stays active, but without its background because the team is no longer empty, and no
		// level badge is left.
		Assert.Equal((true, false, true, false), (Active("Slots2D/pos_0/C_Pos_0/HPBar"), Active("UI/StatusDetail/Panel"), Active("Slots2D/empty"), Active("Slots2D/empty/background")));
		Assert.Null(Find("Slots2D/pos_0/C_Pos_0/LevelRenderer(Clone)"));
	}

	[Fact]
	public void ExperienceGoesToEveryFighterAndALevelUpRefillsHp()
	{
		Run("wait 2.5");
		AddTeam("M001");
		Run("wait 0.1");
		CActionController slime = Fighter("Slots2D/pos_0/C_Pos_0");
		slime.Hit(Find(HERO), 100);
		Assert.True(Hp("Slots2D/pos_0/C_Pos_0") < 1f);
		CSlotController.GetInstance.getExp(100);
		// One call gives experience to both the slime and the hero, and each reaches level 2. The
		// slime's HP, lowered by the hit, is full again.
		Assert.Equal((2, 2, 132, 1f), (slime.cData.cLevel, Hero.cLevel, slime.cData.cMaxHP, Hp("Slots2D/pos_0/C_Pos_0")));
	}

	[Fact]
	public void DroppingOnACharacterSwapsOffTheSlotsNothingMovesAndOutsideStatusModeAPressOnlySelects()
	{
		Run("wait 2.5");
		AddTeam("M001", "M003");
		// Outside status mode the drag only selects, so the order stays [2, 3, 0]. After status
		// mode is toggled on through the empty area, dropping onto the other character swaps the
		// two.
		Run("press Slots2D/pos_0/C_Pos_0", "drag Slots2D/pos_0/C_Pos_0 0.6 0.25", "release Slots2D/pos_0/C_Pos_0");
		Assert.Equal(new[] { 2, 3, 0 }, CDao.Instance.currentTeam.posList.Take(3));
		Run("press Slots2D/empty", "release Slots2D/empty", "press Slots2D/pos_0/C_Pos_0", "drag Slots2D/pos_0/C_Pos_0 -0.6 0.25", "release Slots2D/pos_0/C_Pos_0");
		Assert.Equal(new[] { 3, 2, 0 }, CDao.Instance.currentTeam.posList.Take(3));
		Assert.Equal(("Goblin", "Slime"), (Fighter("Slots2D/pos_0/C_Pos_0").cData.cName, Fighter("Slots2D/pos_1/C_Pos_1").cData.cName));
		Run("press Slots2D/pos_0/C_Pos_0", "drag Slots2D/pos_0/C_Pos_0 3 3", "release Slots2D/pos_0/C_Pos_0");
		Assert.Equal(new[] { 3, 2, 0 }, CDao.Instance.currentTeam.posList.Take(3));
		// respawnCharacter puts the slot-0 character back at its slot position and sets that
		// slot's background alpha to 0.7.
		CSlotController.GetInstance.respawnCharacter(1);
		Assert.Equal((new Vector3(-1.2f, 0f, 0.25f), 0.7f), (Find("Slots2D/pos_0/C_Pos_0").transform.position, Alpha("Slots2D/pos_0/background_0")));
	}

	[Fact]
	public void PressingTheHeroInStatusModeIsNotHandedToTheSlotTouches()
	{
		Run("wait 2.5");
		StageDao.Instance.makeNextStage();
		Singleton<MatchSlotController>.GetInstance.initialize();
		Run("press Slots2D/empty", "release Slots2D/empty", "press " + HERO, "release " + HERO, "press " + SLIME, "drag " + SLIME + " 1 1", "release " + SLIME);
		// Anything written through Debug ends up in the captured log, so this checks that the hero
		// press and the monster drag logged no exception.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void TheSameCharacterTwiceOrTwoKindsDoNotMix()
	{
		Run("wait 2.5");
		AddTeam("M001", "M003");
		Run("click UI/Menu/Tabs/tab_mix", "click UI/Mix/Status/Grid/#1/Mix_Add_Button", "click UI/Mix/Status/Grid/#1/Mix_Add_Button");
		// Adding the same slime twice fills only slot 0. Adding the goblin and mixing two kinds is
		// then refused: all three characters are kept and both mix slots are cleared.
		Assert.Equal(("icon_slime", ""), (Sprite("UI/Mix/slot_0"), Sprite("UI/Mix/slot_1")));
		Run("click UI/Mix/Status/Grid/#2/Mix_Add_Button", "click UI/Mix/MixButton");
		Assert.Equal(new[] { 2, 3, 0 }, CDao.Instance.currentTeam.posList.Take(3));
		Assert.Equal((3, "", ""), (CDao.Instance.CList.Count, Sprite("UI/Mix/slot_0"), Sprite("UI/Mix/slot_1")));
	}

	[Fact]
	public void AClosedTargetInfoComesBackWhenTheSameMonsterIsSelectedAgain()
	{
		Run("wait 2.5");
		Match(2);
		SelectNearestMonster();
		Run("click UI/PopInfo_Selected/btn_close");
		Assert.False(Active("UI/PopInfo_Selected"));
		SelectNearestMonster();
		Assert.Equal((true, "Slime"), (Active("UI/PopInfo_Selected"), Text("UI/PopInfo_Selected/label_name")));
	}

	[Fact]
	public void AnOpenEquipmentListOrAMatchKeepsStatusModeAndTheHeroWindowShut()
	{
		Run("wait 2.5", "click UI/Menu/btn_hero", "click " + W + "btn_weapon", "press Slots2D/empty", "release Slots2D/empty");
		Assert.False(Active("UI/StatusDetail/Panel"));
		Run("click UI/Equipment/Popup/btn_close", "click " + W + "btn_close");
		Match(1);
		Run("click UI/Menu/btn_hero", "press Slots2D/empty", "release Slots2D/empty");
		Assert.Equal((false, false), (Active("UI/HeroStatus/Window"), Active("UI/StatusDetail/Panel")));
	}

	[Fact]
	public void TheIntroStartsNeitherForAUserPastItNorOnceTheUserHasACharacter()
	{
		Run("wait 1.1");
		LoginManager.GetInstance.nowUser.uTutorial = (int)TutorialController.Status.NEW_USER;
		TutorialController.GetInstance.runTutorial();
		Run("wait 5.5");
		// Even with uTutorial set back to NEW_USER, the intro stays hidden and timeScale stays 1,
		// since the user already has a character.
		Assert.Equal((false, 1f), (Active("UI/Tutorial/Tutorial_0"), Time.timeScale));
	}

	[Fact]
	public void MixWalkthroughPointsAtEachStepInTurnAndMixes()
	{
		Run("wait 2.5");
		AddTeam("M001", "M001");
		TutorialController.GetInstance.runTutorial_1();
		Run("wait 0.6");
		string pointer = "UI/Tutorial/Tutorial_1/Pointer";
		Run("click " + pointer + "/clickTrigger");
		Assert.True(Active("UI/Mix"));
		// Each click on the pointer's trigger performs the step it points at and moves the pointer
		// to the next button.
		Assert.Equal(Find("UI/Mix/Status/Grid/#1/Mix_Add_Button").transform.position, Find(pointer).transform.position);
		Run("click " + pointer + "/clickTrigger");
		Assert.Equal(("icon_slime", Find("UI/Mix/Status/Grid/#2/Mix_Add_Button").transform.position), (Sprite("UI/Mix/slot_0"), Find(pointer).transform.position));
		Run("click " + pointer + "/clickTrigger", "click " + pointer + "/clickTrigger");
		Assert.False(Active("UI/Tutorial/Tutorial_1"));
		// Two slimes mix into an orc, matching the M001-to-M013 row of the mix table checked in
		// DataTests.
		Assert.Equal("Orc", Fighter("Slots2D/pos_0/C_Pos_0").cData.cName);
	}

	[Fact]
	public void HelpShowsOnePageAtATimeAndItsButtonsStopAtTheEnds()
	{
		Run("wait 2.5");
		Func<(bool, bool, bool, bool, bool)> state = () => (Active("UI/Help/page_0"), Active("UI/Help/page_1"), Active("UI/Help/page_2"), Enabled("UI/Help/btn_back"), Enabled("UI/Help/btn_next"));
		Assert.Equal((true, false, false, false, true), state());
		Run("click UI/Help/btn_next");
		Assert.Equal((false, true, false, true, true), state());
		Run("click UI/Help/btn_next", "click UI/Help/btn_next");
		Assert.Equal((false, false, true, true, false), state());
		Run("click UI/Help/btn_back", "click UI/Help/btn_back", "click UI/Help/btn_back");
		Assert.Equal((true, false, false, false, true), state());
		// Removing the third page makes the second page the last one, so next is disabled there.
		Find("UI/Help").GetComponent<TutorialPageController>().pageList.RemoveAt(2);
		Run("click UI/Help/btn_next");
		Assert.Equal((false, true, false, true, false), state());
		Run("click UI/Help/btn_back");
		Assert.Equal((true, false, false, false, true), state());
	}

	[Fact]
	public void OnlyATouchOutsideClosesTheBuyPopupAndBuyingTakesOnlyTheHeroLastOpened()
	{
		Run("wait 2.5", "click UI/CharacterList/Grid/#3", "wait 0.6", "touch 480 320 Began", "wait 0.5");
		// A touch inside the popup leaves it at y 320; a touch outside moves it to y 1000.
		Assert.Equal(320f, Find("UI/Popup_Buy_Character").transform.position.y);
		Run("touch 50 50 Began", "wait 0.5");
		Assert.Equal(1000f, Find("UI/Popup_Buy_Character").transform.position.y);
		Run("click UI/CharacterList/Grid/#4", "wait 0.6", "click UI/Popup_Buy_Character/BuyCharacterButton", "click UI/PopNewCharacter/Window/btn_close", "click UI/CharacterList/Grid/#4", "wait 0.6");
		CharacterListController list = Find("UI/CharacterList").GetComponent<CharacterListController>();
		// Only the hero whose popup was opened last, C005 at row #4, is bought; C004, opened
		// earlier at row #3, stays at level 0.
		Assert.Equal(("0", "1", "50"), (list.cLevels["C004"], list.cLevels["C005"], Text("UI/Popup_Buy_Character/COST")));
		Assert.Equal(("icon_priest", Color.white), (Sprite("UI/Popup_Buy_Character/CHARACTER_ICON"), Find("UI/Popup_Buy_Character/CHARACTER_ICON").GetComponent<UISprite>().color));
	}

	[Fact]
	public void ABadgeRenumberedShorterDropsItsSpareDigitsAndANegativeNumberIsRefused()
	{
		Run("wait 2.5");
		AddTeam("M001");
		Run("press Slots2D/empty", "release Slots2D/empty");
		GameObject badge = Find("Slots2D/pos_0/C_Pos_0/LevelRenderer(Clone)");
		Func<string[]> digits = () => badge.transform.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name).ToArray();
		badge.GetComponent<NumberRenderer>().RenderNumber(507);
		Assert.Equal(new[] { "5", "0", "7" }, digits());
		badge.GetComponent<NumberRenderer>().RenderNumber(8);
		// Going from three digits to one removes the two spare digit children; a negative number
		// leaves the badge unchanged.
		Assert.Equal(new[] { "8" }, digits());
		badge.GetComponent<NumberRenderer>().RenderNumber(-1);
		Assert.Equal(new[] { "8" }, digits());
	}

	[Fact]
	public void ArrowsHitTheirTargetAndFarShotTheFarthestEnemy()
	{
		Run("wait 2.5");
		Match(2);
		int attack = Hero.cAttack;
		Cast("S002", Fighter(HERO), Find(SLIME));
		Run("wait 0.6");
		Assert.Equal(1f - attack / 120f, Hp(SLIME), 4);
		Cast("S004", Fighter(HERO), Find(SLIME));
		Run("wait 1.5");
		Assert.Equal(1f - 2 * attack / 120f, Hp(SLIME), 4);
		Cast("S009", Fighter(HERO), Find(SLIME));
		Run("wait 0.5");
		// Far shot hits the goblin, the farther enemy, even though the slime was targeted. Damage
		// is (attack * 5 + 1) / 2 in integers, so attack 30 gives 75. No arrow object is left
		// afterwards.
		Assert.Equal(1f - (attack * 5 + 1) / 2 / 150f, Hp(GOBLIN), 4);
		Assert.Null(GameObject.Find("arrow(Clone)"));
	}

	[Fact]
	public void SparkBoltMeteorAndCharge()
	{
		Run("wait 2.5");
		Match(2);
		int attack = Hero.cAttack;
		Cast("S006", Fighter(HERO), Find(SLIME));
		Lightning bolt = GameObject.Find("lightning(Clone)").GetComponent<Lightning>();
		// The bolt runs from the hero's AttackSpot to the slime, and its damage applies at once.
		Assert.Equal((Find(HERO + "/AttackSpot").transform.position, Find(SLIME).transform.position), (bolt.StartPos, bolt.EndPos));
		Assert.Equal(1f - attack / 120f, Hp(SLIME), 4);
		Cast("S013", Fighter(HERO), Find(GOBLIN));
		Run("wait 0.3");
		// At 0.3 s the meteor effect sits on the goblin but has not hit yet; 0.2 s later it deals
		// twice the attack.
		Assert.Equal((1f, true), (Hp(GOBLIN), Find(GOBLIN + "/meteo(Clone)") != null));
		Run("wait 0.2");
		Assert.Equal(1f - 2 * attack / 150f, Hp(GOBLIN), 4);
		Cast("S011", Fighter(HERO), null);
		Run("wait 0.1");
		// Charge moves the hero to x 1.9 or 2.5 (both accepted) and attaches a teleport effect.
		Assert.Contains(Math.Round(Find(HERO).transform.position.x, 2), new[] { 1.9, 2.5 });
		Assert.NotNull(Find(HERO + "/theif_teleport(Clone)"));
	}

	[Fact]
	public void ChainLightningStrikesTheCastersOtherSide()
	{
		Run("wait 2.5");
		Match(2);
		Cast("S005", Fighter(HERO), Find(SLIME));
		Cast("S005", Fighter(SLIME), Find(HERO));
		Run("wait 0.1");
		Assert.Equal(1f - Hero.cAttack / 120f, Hp(SLIME), 4);
		// The slime's cast back at the hero costs 10 HP, asserted as a fraction of the hero's max
		// HP.
		Assert.Equal(1f - 10f / Hero.cMaxHP, Hp(HERO), 4);
	}

	[Fact]
	public void BlessingMakesItsAllyHitHarder()
	{
		Run("wait 2.5");
		Match(1);
		Cast("S010", Fighter(SLIME), null);
		Cast("S001", Fighter(SLIME), Find(HERO));
		// Blessing's damage change is 20 (see DataTests), so the expected 12 is 20 percent over a
		// hit of 10.
		Assert.Equal(1f - 12f / Hero.cMaxHP, Hp(HERO), 4);
	}
}
