/*
 * Builds the game scene for each test, drives it with text input lines through Commands.Execute,
 * then reads back object state by scene path. ScreenTest holds the shared steps: Run sends lines
 * and fails on errors, the small readers return a label, sprite, alpha or child list, and Match,
 * AddTeam, Cast and HireTimeComes set up what no screen reaches. The game's singletons
 * (LoginManager, CDao, IDao, StageDao, GameManager) are the state both the game and the tests read
 * and write. Any setup meant for the first frame must come before the first "wait" line, since
 * only waits let the scene run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene the example builds, driven by input lines as the player gives them (Commands.Execute);
// plain public calls only where no screen reaches. Nothing runs before the first "wait".
public abstract class ScreenTest : GameTest
{
	/// <summary>
	/// Grid entries are reached as "#n" because their clone names repeat, as Children shows; ROW is
	/// the capture grid's first entry.
	/// </summary>
	protected const string W = "UI/HeroStatus/Window/", ROW = "UI/Capture/Menu/ScrollView/Grid/#0/";

	// The user has seen the intro, which else pauses the game 5 s after the start.
	protected ScreenTest()
	{
		// xUnit makes a new instance for each Fact, so every test starts from a freshly built
		// scene.
		Scene.Build();
		LoginManager.GetInstance.nowUser.uTutorial = (int)TutorialController.Status.HOW_TO_MIX;
	}

	// A line naming no object, or not understood, fails the test; one on an inactive object does nothing.
	protected static void Run(params string[] lines)
	{
		// Each line's response goes to one writer, so errors from all lines are checked together
		// after the last line has run.
		var output = new StringWriter();
		foreach (string line in lines) Commands.Execute(line, output);
		// A line that errors does not stop the later lines; the test only fails here, after all of
		// them.
		Assert.DoesNotContain(output.ToString().Split('\n'), r => r.StartsWith("> error") && !r.TrimEnd().EndsWith("is inactive"));
	}

	/// <summary>
	/// Returns null for a path with no object, which the tests use to check that something is gone;
	/// the readers below then throw instead.
	/// </summary>
	protected static GameObject Find(string path) => Commands.Find(path);
	protected static bool Active(string path) => Find(path).activeSelf;
	protected static string Text(string path) => Find(path).GetComponent<UILabel>().text;
	protected static string Sprite(string path) => Find(path).GetComponent<UISprite>().spriteName;
	/// <summary>
	/// Direct children only, in transform order, so the counts of filled and empty grid entries can
	/// be compared as sequences.
	/// </summary>
	protected static string[] Children(string path) => Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();
	/// <summary>
	/// Every entry of the grid must have the named child, or this throws.
	/// </summary>
	protected static string[] Sprites(string grid, string child) => Find(grid).transform.Cast<Transform>().Select(t => t.Find(child).GetComponent<UISprite>().spriteName).ToArray();
	protected static CActionController Fighter(string path) => Find(path).GetComponent<CActionController>();
	// The HP bar's fill: HP left over maximum HP.
	protected static float Hp(string path) => Find(path + "/HPBar/bg_inner").transform.localScale.x;
	protected static float Alpha(string path) => Find(path).GetComponent<SpriteRenderer>().color.a;
	protected static bool Enabled(string path) => Find(path).GetComponent<UIButton>().isEnabled;
	/// <summary>
	/// Looked up on each use, so it follows the team's hero after levels or equipment change.
	/// </summary>
	protected static CData Hero => CDao.Instance.CList[CDao.Instance.currentTeam.heroSeq];
	protected static string Now => TimerUtils.Instance.getCurrentDateTimeString();

	// Characters joining the team (no screen adds them), then spawned.
	protected static void AddTeam(params string[] ids)
	{
		// Each id is added first and the team is spawned once afterwards, so every new member
		// appears in one respawn.
		foreach (string id in ids) CDao.Instance.addNewCharacter(id);
		CSlotController.GetInstance.respawnCharacter(0);
	}

	// A match against the monsters of that round, the hero on the joystick (the match flow is not in the code).
	protected static void Match(int round)
	{
		while (StageDao.Instance.nowRound < round) StageDao.Instance.makeNextStage();
		Singleton<MatchSlotController>.GetInstance.initialize();
		GameManager.GetInstance.gGameMode = GameManager.GAMEMODE.Match;
		UserCharacterController.GetInstance.activateJoystick(true);
		// Lets the match set itself up for a moment before the test acts.
		Run("wait 0.1");
	}

	// Only the other side's slots are a SlotController: the hero's enemies, a monster's allies.
	protected static void Cast(string sId, ActionController from, GameObject to)
	{
		SlotController others = Singleton<MatchSlotController>.GetInstance;
		// Both keys get the same controller, so the skill finds the other side whichever one it
		// asks for.
		SkillFactory.GetInstance.play(sId, new Dictionary<string, UnityEngine.Object> { { "fromAc", from }, { "toObj", to }, { "enemySlotController", others }, { "allySlotController", others } });
	}

	// The captured monsters may be hired now (instead of waiting 10 s); the menu is reopened to show it.
	protected static void HireTimeComes()
	{
		// Setting every try time to now makes each captured monster due at once.
		foreach (CapturedMData captured in CaptureController.GetInstance.capturedMList.Values) captured.nextTryDateTime = Now;
		// The rows are only rebuilt when the menu opens, so it is closed and opened again.
		Run("click UI/Capture/Menu/btn_close", "click UI/Menu/btn_capture");
	}
}

// One test per screen or play, each as its user runs it.
public class ScreenTests : ScreenTest
{
	[Fact]
	public void StartMakesTheBaseHeroShowsTheUsersCoinsAndCrystalsAndFadesIn()
	{
		// Set before the first wait, so the first frame already shows them; "12,345" below shows
		// the thousands separator.
		LoginManager.GetInstance.nowUser.uCoin = 12345;
		LoginManager.GetInstance.nowUser.uRuby = 7;
		Run("wait 1.5");
		Assert.True(Active("UI/FadeInOut"));
		// At 1.5 s the fade is partway, so only a range is checked.
		Assert.InRange(Find("UI/FadeInOut").GetComponent<UIWidget>().color.a, 0.2f, 0.8f);
		Run("wait 1.5");
		// By 3 s the fade is over: the overlay is switched off with alpha 0.
		Assert.Equal((false, 0f), (Active("UI/FadeInOut"), Find("UI/FadeInOut").GetComponent<UIWidget>().color.a));
		CActionController hero = Fighter("Slots2D/pos_hero/C_Pos_hero");
		Assert.Contains(Hero.cId, new[] { "C001", "C002", "C003" });
		// The base hero stands at x = -2 with scale 1.5.
		Assert.Equal((Hero, true, new Vector3(-2f, 0f, 0f), new Vector3(1.5f, 1.5f, 1.5f)), (hero.cData, hero.isHero, hero.transform.position, hero.transform.localScale));
		Assert.Same(Find("Slots3D/pos_hero/C3D_Pos_hero"), hero.agentObj);
		Assert.Equal(("12,345", "7"), (Text("UI/Economy/label_nowCoin"), Text("UI/Economy/label_nowCristal")));
	}

	[Fact]
	public void WeaponButtonListsTheWeaponsAndEquipShowsTheWornItem()
	{
		Run("wait 2.5");
		// Added after the first waits, so the weapon list is built from them when the window
		// opens.
		foreach (string id in new[] { "I101", "I102", "I201" }) IDao.Instance.addItem(id, 1);
		Run("click UI/Menu/btn_hero", "click " + W + "btn_weapon");
		string grid = "UI/Equipment/Popup/List/ScrollView/Grid";
		// Eight entries: two weapons, then empty ones; the third item is not listed.
		Assert.Equal(new[] { "equipment_item(Clone)", "equipment_item(Clone)" }.Concat(Enumerable.Repeat("equipment_item_none(Clone)", 6)), Children(grid));
		Assert.Equal(new[] { "item_short_sword", "item_long_sword" }, new[] { Sprite(grid + "/#0"), Sprite(grid + "/#1") });
		Run("click " + grid + "/#1");
		// Key 2 is the item the clicked entry "#1" shows, as the detail icon then confirms.
		IData sword = IDao.Instance.IList[2];
		Assert.Equal("item_long_sword", Sprite("UI/Equipment/Popup/Detail/icon_item"));
		Assert.Contains("Damage : + " + sword.iDamage, Text("UI/Equipment/Popup/Detail/label_item_info"));
		Run("click UI/Equipment/Popup/Detail/btn_equip");
		Assert.False(Active("UI/Equipment/Popup"));
		Assert.Equal(("item_long_sword", true, false), (Sprite(W + "btn_weapon/ITEM_ICON"), Active(W + "btn_weapon/ITEM_ICON"), Active(W + "btn_weapon/PLUS_ICON")));
		// Equipping records the item key in the hero's first item slot and the hero's seq on the
		// item.
		Assert.Equal((2, Hero.cSeq), (Hero.cItems[0], sword.isUsing));
	}

	[Fact]
	public void CaptureTakesTheSelectedMonsterAndItIsHiredWhenItsTimeComes()
	{
		Run("wait 2.5");
		Match(2);
		// Pushing the stick for 0.3 s selects the nearest monster, whose popup offers the capture.
		Run("joystick 0.5 0.5", "wait 0.3", "joystick off", "click UI/PopInfo_Selected/btn_capture");
		Assert.Equal(("capture success!", "Slime", false), (Text("UI/PopInfo_Capture/label_message"), Text("UI/PopInfo_Capture/label_name"), Active("UI/PopInfo_Selected")));
		// The captured monster is taken off the field as dead.
		Assert.Equal((false, ActionController.Status.Dead), (Active("MSlots2D/pos_0/M_Pos_0"), Fighter("MSlots2D/pos_0/M_Pos_0").cStatus));
		Run("click UI/Menu/btn_capture");
		Assert.Equal(new[] { "capture_item(Clone)" }.Concat(Enumerable.Repeat("capture_item_none(Clone)", 3)), Children("UI/Capture/Menu/ScrollView/Grid"));
		Assert.Equal("icon_slime", Sprite(ROW + "ICON_CHARACTER"));
		// The 10 s wait may already have ticked once, so 00:10 or 00:09 are both accepted.
		Assert.Matches("^00:(10|09)$", Text(ROW + "TXT_TIME"));
		Assert.False(Enabled(ROW + "btn_capture"));
		// A grade 1 monster is hired 9 times in 10; a failed try waits again.
		for (int i = 0; i < 20 && CDao.Instance.CList.Count == 1; i++)
		{
			HireTimeComes();
			// Once due, the time label is blank and the hire button can be pressed.
			Assert.Equal(("", true), (Text(ROW + "TXT_TIME"), Enabled(ROW + "btn_capture")));
			Run("click " + ROW + "btn_capture");
		}
		// The hire is added under key 2, after the hero.
		CData hired = CDao.Instance.CList[2];
		Assert.Equal(("M001", 0), (hired.cId, hired.cPosition));
		Assert.Same(hired, Fighter("Slots2D/pos_0/C_Pos_0").cData);
		Assert.NotNull(Find("Slots2D/pos_0/C_Pos_0/new_character(Clone)"));
		Assert.Empty(CaptureController.GetInstance.capturedMList);
		Assert.Equal(Enumerable.Repeat("capture_item_none(Clone)", 4), Children("UI/Capture/Menu/ScrollView/Grid"));
		// The new-character marker is removed again after about 2 s.
		Run("wait 2.1");
		Assert.Null(Find("Slots2D/pos_0/C_Pos_0/new_character(Clone)"));
	}

	[Fact]
	public void EarnedCoinsCountUpOnTheLabel()
	{
		Run("wait 2.5");
		// Until now the label shows the user's coins; 0.2 s later it is partway through counting.
		Assert.True(EconomyController.GetInstance.addProperty("coin", 1000));
		Run("wait 0.2");
		Assert.InRange(int.Parse(Text("UI/Economy/label_nowCoin")), 1, 999);
		Run("wait 2");
		// After about 2 s more the count has reached the new total, which is also stored on the
		// user.
		Assert.Equal(("1,000", 1000), (Text("UI/Economy/label_nowCoin"), LoginManager.GetInstance.nowUser.uCoin));
	}

	[Fact]
	public void RewardWindowShowsAnItemPerMonsterLevelsTheHeroUpAndOkGrantsTheItems()
	{
		Run("wait 2.5");
		Match(2);
		// Round 2 yields two reward items, one for each monster.
		Assert.Equal(2, RewardsController.GetInstance.setRewards());
		IData[] items = RewardsController.GetInstance.tmpIList.Values.ToArray();
		// The window lists the rewards in the same order as tmpIList.
		Assert.Equal(items.Select(i => i.iSpriteName), Sprites("UI/Rewards/Window/ScrollView/Grid", "ICON_ITEM"));
		Assert.Equal((Hero.cStatusPrefab, "1"), (Sprite("UI/Rewards/Window/UserInfo/ICON_CHARACTER"), Text("UI/Rewards/Window/UserInfo/TXT_LEVEL")));
		// The level bar fills over these 3 s.
		Run("wait 3");
		// 100 experience: level 2, none of its 150 yet.
		Assert.Equal(("2", 0f, 2), (Text("UI/Rewards/Window/UserInfo/TXT_LEVEL"), Find("UI/Rewards/Window/UserInfo").GetComponent<UISlider>().value, Hero.cLevel));
		Run("click UI/Rewards/Window/btn_ok");
		Assert.False(Active("UI/Rewards/Window"));
		// OK moves the rewards into the empty inventory, keeping their order.
		Assert.Equal(items.Select(i => i.iId), IDao.Instance.IList.Values.Select(i => i.iId));
		Assert.Equal(items.Select(i => i.iSpriteName), Find("UI/Inventory/ScrollView/Grid").transform.Cast<Transform>().Select(t => t.GetComponent<UISprite>().spriteName));
		// Closing the rewards ends the battle.
		Assert.Equal(GameManager.STATUS.BattleEnd, GameManager.GetInstance.gStatus);
	}

	[Fact]
	public void HeroStatusShowsTheHeroAndASkillLevelUpSpendsAPointAndRaisesEveryFighter()
	{
		Run("wait 2.5", "click UI/Menu/btn_hero");
		// Integer division rounds the 5% down: a max HP of 150 is raised to 150 + 750 / 100 = 157.
		int hp = Hero.cMaxHP, raised = hp + hp * 5 / 100;
		Assert.Equal(("Lv 1", "point : 1", Hero.cName, hp.ToString(), "NORMAL"), (Text(W + "label_level"), Text(W + "label_skill_point"), Text(W + "label_name"), Text(W + "label_hp"), Text(W + "label_grade")));
		Assert.Equal(new[] { "ps_vitality", "ps_strength", "ps_guard" }, Sprites(W + "Tab_Ps_List/ScrollView/Grid", "ICON_PS"));
		Run("click " + W + "Tab_Ps_List/ScrollView/Grid/#0");
		// Choosing a skill swaps the list for its detail view.
		Assert.Equal(("Vitality", "LV. 0", false), (Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_NAME"), Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_PSLEVEL"), Active(W + "Tab_Ps_List")));
		Run("click " + W + "Tab_Ps_Detail/btn_levelUp");
		// The single point is spent on one level.
		Assert.Equal(("LV. 1", "point : 0", raised.ToString()), (Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_PSLEVEL"), Text(W + "label_skill_point"), Text(W + "label_hp")));
		Assert.Equal("HP +5% (+5% per level, max Lv 5)", Text(W + "Tab_Ps_Detail/SpriteGroup/TXT_CONTENT"));
		// Current HP stays while max HP rises, so the bar is no longer full: 150 / 157 is about
		// 0.9554.
		Assert.Equal((float)hp / raised, Hp("Slots2D/pos_hero/C_Pos_hero"), 4);
		Run("click " + W + "Tab_Ps_Detail/btn_back");
		// Back returns to the list, and the entry now shows the new level.
		Assert.Equal((true, false, "1"), (Active(W + "Tab_Ps_List"), Active(W + "Tab_Ps_Detail"), Text(W + "Tab_Ps_List/ScrollView/Grid/#0/TXT_LEVEL")));
		Run("click " + W + "btn_close");
		Assert.False(Active("UI/HeroStatus/Window"));
	}

	[Fact]
	public void ReincarnationListsOneSupplyBoxPerTenRoundsAndRebirthGrantsItAndRestarts()
	{
		Run("wait 2.5");
		// Twelve rounds make one supply box at ten rounds; a second would need twenty.
		Match(12);
		Run("click UI/Reincarnation/btn_open");
		Assert.Equal(("item_box", "1"), (Sprite("UI/Reincarnation/Popup/ScrollView/Grid/#0"), Text("UI/Reincarnation/Popup/ScrollView/Grid/#0/CNT")));
		Run("click UI/Reincarnation/Popup/btn_ok");
		Assert.False(Active("UI/Reincarnation/Popup"));
		IData box = Assert.Single(IDao.Instance.IList).Value;
		Assert.Equal(("I001", 1), (box.iId, box.iCount));
		Assert.Equal(("item_box", "1"), (Sprite("UI/Inventory/ScrollView/Grid/#0"), Text("UI/Inventory/ScrollView/Grid/#0/CNT")));
		// Rebirth resets the rounds and leaves match mode.
		Assert.Equal((0, 0, GameManager.GAMEMODE.None), (StageDao.Instance.nowRound, StageDao.Instance.maxRound, GameManager.GetInstance.gGameMode));
	}

	[Fact]
	public void TappingTheEmptyAreaOpensStatusModeAndACharacterShowsItsDetail()
	{
		Run("wait 2.5");
		AddTeam("M001", "M003");
		// A tap is a press and a release on the same object.
		Run("press Slots2D/empty", "release Slots2D/empty");
		for (int i = 0; i < 10; i++)
			Assert.Equal((true, i >= 2), (Active($"Slots2D/pos_{i}/background_{i}"), Active($"Slots2D/pos_{i}/btn_add")));
		Assert.Equal("1", Find("Slots2D/pos_1/C_Pos_1/LevelRenderer(Clone)/#0").GetComponent<SpriteRenderer>().sprite.name);
		// In status mode the HP bars and the tap area are hidden.
		Assert.Equal((false, true, false), (Active("Slots2D/pos_1/C_Pos_1/HPBar"), Active("UI/StatusDetail/Panel"), Active("Slots2D/empty")));
		Run("press Slots2D/pos_1/C_Pos_1", "release Slots2D/pos_1/C_Pos_1");
		Assert.Equal(("Goblin", "Lv 1", "150", "12", "icon_goblin"), (Text("UI/StatusDetail/Panel/label_name"), Text("UI/StatusDetail/Panel/label_level"), Text("UI/StatusDetail/Panel/label_hp"), Text("UI/StatusDetail/Panel/label_attack"), Sprite("UI/StatusDetail/Panel/icon_character")));
		// The chosen character's slot is brighter (0.7) than the others (0.427).
		Assert.Equal((0.7f, 0.427f), (Alpha("Slots2D/pos_1/background_1"), Alpha("Slots2D/pos_0/background_0")));
	}

	[Fact]
	public void DraggingACharacterOntoAnEmptySlotMovesIt()
	{
		Run("wait 2.5");
		AddTeam("M001", "M003");
		// While dragged, the character fades to 0.3 and the slot under it brightens to 0.7.
		Run("press Slots2D/empty", "release Slots2D/empty", "press Slots2D/pos_0/C_Pos_0", "drag Slots2D/pos_0/C_Pos_0 0.3 0.25", "drag Slots2D/pos_0/C_Pos_0 0.6 0.25");
		Assert.Equal((0.3f, 0.7f), (Alpha("Slots2D/pos_0/C_Pos_0/Character"), Alpha("Slots2D/pos_3/background_3")));
		Run("release Slots2D/pos_0/C_Pos_0");
		// posList maps a slot to the seq standing on it, 0 if empty: seq 2 left slot 0 for slot 3,
		// and seq 3 stays on slot 1.
		Assert.Equal(new[] { 0, 3, 0, 2, 0, 0, 0, 0, 0, 0 }, CDao.Instance.currentTeam.posList);
		Assert.Equal((3, "Slime", 1f), (CDao.Instance.CList[2].cPosition, Fighter("Slots2D/pos_3/C_Pos_3").cData.cName, Alpha("Slots2D/pos_3/C_Pos_3/Character")));
		// The old slot's object is removed, not moved, and the slot offers an add button again.
		Assert.Null(Find("Slots2D/pos_0/C_Pos_0"));
		Assert.Equal((true, false), (Active("Slots2D/pos_0/btn_add"), Active("Slots2D/pos_3/btn_add")));
	}

	[Fact]
	public void SkillWorldCrushTakesTheCastersAttackOffTheTarget()
	{
		Run("wait 2.5");
		Match(2);
		Cast("S001", Fighter("Slots2D/pos_hero/C_Pos_hero"), Find("MSlots2D/pos_0/M_Pos_0"));
		Run("wait 0.1");
		// The skill's damage is taken as the caster's attack, so with attack 12 the fill is 1 - 12
		// / 120 = 0.9.
		Assert.Equal(1f - Hero.cAttack / 120f, Hp("MSlots2D/pos_0/M_Pos_0"), 4);
	}

	[Fact]
	public void NewUserIntroPausesTheGameUntilSkipped()
	{
		LoginManager.GetInstance.nowUser.uTutorial = (int)TutorialController.Status.NEW_USER;
		// At 4.8 s the intro has not yet opened.
		Run("wait 4.8");
		Assert.False(Active("UI/Tutorial/Tutorial_0"));
		Run("wait 0.4");
		// At 5.2 s it is open and has stopped game time.
		Assert.Equal((true, 0f), (Active("UI/Tutorial/Tutorial_0"), Time.timeScale));
		Run("click UI/Tutorial/Tutorial_0/btn_skip");
		// Skipping restores normal time and moves the user on to the next tutorial step.
		Assert.Equal((false, 1f), (Active("UI/Tutorial/Tutorial_0"), Time.timeScale));
		Assert.Equal((int)TutorialController.Status.HOW_TO_MIX, LoginManager.GetInstance.nowUser.uTutorial);
	}

	[Fact]
	public void TwoSlimesMixIntoAnOrc()
	{
		Run("wait 2.5");
		AddTeam("M001", "M001");
		// Entry "#0" is the hero, so the two slimes are entries "#1" and "#2".
		Run("click UI/Menu/Tabs/tab_mix", "click UI/Mix/Status/Grid/#1/Mix_Add_Button", "click UI/Mix/Status/Grid/#2/Mix_Add_Button");
		Assert.Equal(("icon_slime", "icon_slime"), (Sprite("UI/Mix/slot_0"), Sprite("UI/Mix/slot_1")));
		Run("click UI/Mix/MixButton");
		CData orc = Assert.Single(CDao.Instance.CList.Values, c => !c.isUserCharacter);
		// The orc takes the first slot and is then the team's only member besides the hero.
		Assert.Equal(("M013", 0, 1), (orc.cId, orc.cPosition, CDao.Instance.currentTeam.nowCnt));
		Assert.Same(orc, Fighter("Slots2D/pos_0/C_Pos_0").cData);
		Assert.Null(Find("Slots2D/pos_1/C_Pos_1"));
		// The mix slots are cleared, and the grid keeps the hero and the orc.
		Assert.Equal(("", "", 2), (Sprite("UI/Mix/slot_0"), Sprite("UI/Mix/slot_1"), Children("UI/Mix/Status/Grid").Length));
	}

	[Fact]
	public void JoystickMovesTheHeroAndSelectsTheNearestMonster()
	{
		Run("wait 2.5");
		Match(2);
		Transform hero = Find("Slots2D/pos_hero/C_Pos_hero").transform;
		// The stick held up and right for 0.5 s moves the hero along x and z by the same amount,
		// with y unchanged.
		Run("joystick 0.5 0.5", "wait 0.5");
		Vector3 moved = hero.position - new Vector3(-2f, 0f, 0f);
		Assert.InRange(moved.x, 0.1f, 0.3f);
		Assert.Equal(moved.x, moved.z, 4);
		Assert.Equal(0f, moved.y);
		Assert.NotNull(Find("MSlots2D/pos_0/M_Pos_0/selected(Clone)"));
		// Only the nearest monster gets the selection marker.
		Assert.Null(Find("MSlots2D/pos_1/M_Pos_1/selected(Clone)"));
		Assert.Equal((true, "Slime", "Lv 1", "icon_slime"), (Active("UI/PopInfo_Selected"), Text("UI/PopInfo_Selected/label_name"), Text("UI/PopInfo_Selected/label_message"), Sprite("UI/PopInfo_Selected/icon")));
		Run("joystick off", "wait 0.2");
		// After 0.2 s the hero has stopped, so the next 0.5 s must not move him.
		Vector3 stopped = hero.position;
		Run("wait 0.5");
		Assert.Equal(stopped, hero.position);
	}

	[Fact]
	public void BuyingAHeroMarksItOwnedAndShowsIt()
	{
		Run("wait 2.5");
		// The grid follows the hero ids: "C002" gives 2 - 1 = 1, entry "#1"; "#3" below is C004.
		int baseHero = int.Parse(Hero.cId.Substring(1)) - 1;
		Assert.Equal(("1", Color.white), (Find("UI/CharacterList").GetComponent<CharacterListController>().cLevels[Hero.cId], Find("UI/CharacterList/Grid/#" + baseHero).GetComponent<UISprite>().color));
		Run("click UI/CharacterList/Grid/#3", "wait 0.6");
		// After 0.6 s the buy popup has slid into place.
		Assert.Equal(new Vector3(480f, 320f, 0f), Find("UI/Popup_Buy_Character").transform.position);
		Assert.Equal(("30", "icon_thief"), (Text("UI/Popup_Buy_Character/COST"), Sprite("UI/Popup_Buy_Character/CHARACTER_ICON")));
		// An unowned hero's icon is shown dark and half clear.
		Assert.Equal((Color)new Color32(0, 0, 0, 150), Find("UI/Popup_Buy_Character/CHARACTER_ICON").GetComponent<UISprite>().color);
		Run("click UI/Popup_Buy_Character/BuyCharacterButton");
		// Once bought, the hero gets level 1 and its list icon is no longer dark.
		Assert.Equal(("1", Color.white), (Find("UI/CharacterList").GetComponent<CharacterListController>().cLevels["C004"], Find("UI/CharacterList/Grid/#3").GetComponent<UISprite>().color));
		// The new-hero window hides the mix characters while it is open.
		Assert.Equal((true, false), (Active("UI/PopNewCharacter/Window"), Active("UI/Mix/FrontCharacters")));
		Assert.Equal(new[] { "thief(Clone)" }, Children("UI/PopNewCharacter/Window/Character"));
		Run("wait 0.5");
		// By 0.5 s after the purchase the buy popup has moved off screen.
		Assert.Equal(1000f, Find("UI/Popup_Buy_Character").transform.position.y);
		Run("click UI/PopNewCharacter/Window/btn_close");
		Assert.Equal((false, true), (Active("UI/PopNewCharacter/Window"), Active("UI/Mix/FrontCharacters")));
		// Closing the window removes the shown model.
		Assert.Empty(Children("UI/PopNewCharacter/Window/Character"));
	}

	[Fact]
	public void ASavedCharacterListLoadedJoinsTheTeamAndTheMixList()
	{
		Run("wait 2.5");
		// The saved list holds character ids only; they are added after the hero.
		JsonHelper.GetInstance.load("{\"array\":[\"M001\",\"M013\",\"M017\"]}");
		Run("wait 0.1");
		// Skip(1) leaves out the hero, who stays first.
		Assert.Equal(new[] { "M001", "M013", "M017" }, CDao.Instance.CList.Values.Skip(1).Select(c => c.cId));
		Assert.Equal(new[] { "icon_slime", "icon_orc", "icon_orc_archer" }, Sprites("UI/Mix/Status/Grid", "ICON_CHARACTER").Skip(1));
	}

	[Fact]
	public void ALevelBadgeHasOneDigitSpritePerDigit()
	{
		Run("wait 2.5");
		AddTeam("M001");
		// 6200 experience takes the character to level 13, so the badge has two digits.
		CDao.Instance.CList[2].gainExp(6200);
		Run("press Slots2D/empty", "release Slots2D/empty");
		Transform badge = Find("Slots2D/pos_0/C_Pos_0/LevelRenderer(Clone)").transform;
		Assert.Equal(new[] { "1", "3" }, badge.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
		// The second digit sits 0.1 to the right of the first, with the same turn.
		Assert.Equal(0.1f, badge.GetChild(1).position.x - badge.GetChild(0).position.x, 4);
		Assert.Equal(badge.GetChild(0).eulerAngles, badge.GetChild(1).eulerAngles);
	}

	[Fact]
	public void TheTabGroupSwitchesItsTabsOffAndTheSmallPartsDoTheirCalls()
	{
		// Set before the scene first runs, so the controller reads 0.4.
		Find("UI/Scrollbar").GetComponent<UIScrollBar>().value = 0.4f;
		Run("wait 2.5", "click UI/Menu/Tabs/tab_mix");
		Assert.True(Find("UI/Menu/Tabs/tab_mix").GetComponent<UIToggle>().value && Active("UI/Mix"));
		// Clicking the group itself switches its active tab off.
		Run("click UI/Menu/Tabs");
		Assert.False(Find("UI/Menu/Tabs/tab_mix").GetComponent<UIToggle>().value || Active("UI/Mix"));
		Assert.Equal(0.4f, Find("UI/Scrollbar").GetComponent<ScrollbarController>().currentValue);
		PopupController popup = Find("UI/Popup").GetComponent<PopupController>();
		// The popup plays the animation named for the start it is given.
		popup.initialize(PopupController.StartAnimation.FromLeft);
		Assert.True(popup.animator.GetCurrentAnimatorStateInfo(0).IsName("FromLeft"));
		ProgressBarController bar = Find("UI/ProgressBar").GetComponent<ProgressBarController>();
		bar.setPoint(30f, 120f);
		// 30 of 120 points fill a quarter of the bar.
		Assert.Equal(0.25f, bar.progressBar.value);
		Find("UI/Inventory/ScrollBar").GetComponent<InventoryScrollBarController>().setStep(5);
		// The step count is passed straight on to the scroll bar.
		Assert.Equal(5, Find("UI/Inventory/ScrollBar").GetComponent<UIScrollBar>().numberOfSteps);
	}
}
