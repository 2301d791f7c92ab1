/*
 * Checks the master tables and the state the DAO singletons build on them. It covers the loaded
 * character, monster, item, skill, passive and stage rows, how the team fills and frees its ten
 * slots, level-ups and their costs, rolled drops and item stats, reward and box draws, and
 * stepping between rounds. GameTest's constructor gives each test fresh singletons, so the tests
 * expect counters such as seq and item keys to start over, which is why values like 1, 2, 11 and
 * 12 hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Master data, the team, experience, items, rounds and the capture hire, through the DAOs reading the shipped data files.
public class DataTests : GameTest
{
	[Fact]
	public void MasterDataIsReadFromTheShippedFiles()
	{
		CData warrior = CDao.Instance.CInitInfoList["C001"];
		Assert.Equal(("Warrior", 1, 1, 300, 30, "S001|S014", "PS001"), (warrior.cName, warrior.cGrade, warrior.cLevel, warrior.cMaxHP, warrior.cAttack, warrior.cSkill, warrior.cPassiveSkill));
		Assert.Equal(6, CDao.Instance.CInitInfoList.Count);
		Assert.Equal(30, CDao.Instance.CInitInfoList["C004"].cRuby);
		Assert.Equal("M013", CDao.Instance.CMixInfoList["M001"].toCId);
		CData chief = MDao.Instance.MInitInfoList["M019"];
		Assert.Equal(("I001:50,I013:50", 1, 600, (string)null), (chief.cDropItems, chief.cIsBoss, chief.cMaxHP, chief.cPassiveSkill));
		ItemBaseInfoData sword = IDao.Instance.IInitInfoList["I101"];
		Assert.Equal(("5~10", 0, 1, 1, 0), (sword.iDamage, sword.iTC, sword.iType, sword.isWearable, sword.isStackable));
		SData blessing = SDao.Instance.sList["S010"];
		Assert.Equal(("Blessing", 1, 10f, 20f), (blessing.sName, blessing.sKind, blessing.sCooltime, blessing.sDamageChange));
		Assert.Equal(13, SDao.Instance.sList.Count);
		Assert.Equal(("Strength", 5), (PSDao.Instance.PSInitInfoList["PS002"].psName, PSDao.Instance.PSInitInfoList["PS002"].psMaxLv));
		StageData round3 = StageDao.Instance.stageMList["grass-3"];
		Assert.Equal((3, "grass", "M003,,M001"), (round3.round, round3.field, round3.posInfo));
	}

	[Fact]
	public void WithoutAFileOnDiskTheResourceIsReadAndWithoutEitherTheTableIsEmpty()
	{
		// Resources.Load looks at registered assets before Application.dataPath/Resources, so
		// pointing dataPath at a new empty directory hides every file on disk. The shipped path is
		// kept to read the skill file from and to put back in finally, since later tests read the
		// shipped files.
		string shipped = Application.dataPath;
		Application.dataPath = Directory.CreateTempSubdirectory().FullName;
		try
		{
			Resources.Register("SkillInitInfo", new TextAsset(File.ReadAllText(shipped + "/Resources/SkillInitInfo.xml")));
			Assert.Equal(13, SDao.Instance.sList.Count);
			// With no passive file and no registration, Load returns null, and the test expects an
			// empty table rather than an exception.
			Assert.Empty(PSDao.Instance.PSInitInfoList);
		}
		finally
		{
			Application.dataPath = shipped;
		}
	}

	[Fact]
	public void TeamFillsFreeSlotsRefusesWhenFullAndFreesOnRemoval()
	{
		CDao c = CDao.Instance;
		int hero = c.addNewBaseHeroCharacter();
		Assert.Contains(c.CList[hero].cId, new[] { "C001", "C002", "C003" });
		Assert.True(c.CList[hero].isUserCharacter);
		TData team = c.currentTeam;
		Assert.Equal((hero, 10), (team.heroSeq, team.maxCnt));
		for (int i = 0; i < 10; i++)
			Assert.Equal(i, c.CList[c.addNewCharacter("M001")].cPosition);
		// An eleventh member is refused with -1 and nothing is added: seq stays 11 (hero 1,
		// members 2 to 11), and nowCnt and the monster count stay at 10.
		Assert.Equal(-1, c.addNewCharacter("M003"));
		Assert.Equal((11, 10, 10), (c.seq, team.nowCnt, c.getMonsterCnt()));

		// Seq 4 was the third member added, in slot 2, so removing it zeroes posList[2] and drops
		// it from CList. A second removal of the same seq returns false.
		Assert.True(c.removeCharacter(team, 4));
		Assert.Equal((0, 9, false), (team.posList[2], team.nowCnt, c.CList.ContainsKey(4)));
		Assert.False(c.removeCharacter(team, 4));
		int random = c.addNewCharacter();
		Assert.Equal((12, 2, false), (random, c.CList[random].cPosition, c.CList[random].isUserCharacter));
	}

	[Fact]
	public void SetPositionMovesIntoAnEmptySlotAndSwapsWithAnOccupant()
	{
		CDao c = CDao.Instance;
		c.addNewHeroCharacter("C001");
		int a = c.addNewCharacter("M001"), b = c.addNewCharacter("M003");
		TData team = c.currentTeam;
		// a starts in slot 0 and b in slot 1. Moving a into empty slot 5 leaves slot 0 at 0;
		// moving it onto occupied slot 1 swaps, sending b to 5 while nowCnt stays 2.
		c.setPosition(team, a, 5);
		Assert.Equal(new[] { 0, b, 0, 0, 0, a, 0, 0, 0, 0 }, team.posList);
		Assert.Equal(5, c.CList[a].cPosition);
		c.setPosition(team, a, 1);
		Assert.Equal(new[] { 0, a, 0, 0, 0, b, 0, 0, 0, 0 }, team.posList);
		Assert.Equal((1, 5, 2), (c.CList[a].cPosition, c.CList[b].cPosition, team.nowCnt));
		Assert.Equal(5, c.getPosFromTeam(b));
		c.addNewCharacter(5, 0);
		Assert.Equal(-1, c.CList[b].cPosition);
		Assert.True(c.setAutoPosCharacter(team, b));
		Assert.Equal(0, c.CList[b].cPosition);
	}

	[Fact]
	public void ExperienceCrossingSeveralLevelsGrowsStatsByTenPercentPerLevel()
	{
		CData wizard = new CData(CDao.Instance.CInitInfoList["C003"], 1, 0);
		// From level 1, 460 experience returns the new level 4 and leaves 10 of the 250 needed for
		// level 5. The next 10 points fall short of level 5, so the stats stay.
		Assert.Equal(4, wizard.gainExp(460));
		Assert.Equal((4, 260, 130, 52), (wizard.cLevel, wizard.cMaxHP, wizard.cMaxMana, wizard.cAttack));
		Assert.Equal((250, 10), (wizard.getRequiredExp(), wizard.getExpFromCurrentLevel()));
		Assert.Equal(4, wizard.gainExp(10));
		Assert.Equal((260, 52), (wizard.cMaxHP, wizard.cAttack));

		// The warrior's base is 300 HP and 30 attack (first test), so reaching level 2 adds ten
		// percent of each, giving 330 and 33. A mana of 0 stays 0.
		CData warrior = new CData(CDao.Instance.CInitInfoList["C001"], 2, 0);
		Assert.Equal(2, warrior.gainExp(100));
		Assert.Equal((330, 0, 33), (warrior.cMaxHP, warrior.cMaxMana, warrior.cAttack));
	}

	[Fact]
	public void NextLevelCostFollowsLevelGradeAndRuby()
	{
		// C004 costs 18 at its base level, both on the init row and on a hero made from it. After
		// updateInitCInfo sets level 3, it costs 54, three times as much.
		Assert.Equal(18, CDao.Instance.CInitInfoList["C004"].getNextCost());
		Assert.Equal(18, CDao.Instance.CList[CDao.Instance.addNewHeroCharacter("C004")].getNextCost());
		CDao.Instance.updateInitCInfo("C004", 3);
		Assert.Equal(54, CDao.Instance.CInitInfoList["C004"].getNextCost());
	}

	[Fact]
	public void DropsAreRolledPerItem()
	{
		CData orc = new CData(MDao.Instance.MInitInfoList["M013"], 1);
		Assert.Equal("I014:40,I013:10", orc.cDropItems);
		// Each entry is rolled on its own against its percent: 0 never drops, 100 always does, and
		// the result keeps the string's order.
		orc.cDropItems = "I014:99,I013:0,I001:100";
		Assert.Equal(new[] { "I014", "I001" }, orc.getDroppedItems());
		CDao.Instance.addNewHeroCharacter("C001");
		CData chief = CDao.Instance.CList[CDao.Instance.addNewCharacter("M019")];
		Assert.Equal(1, chief.cIsBoss);
		Assert.Subset(new HashSet<string> { "I001", "I013" }, chief.getDroppedItems().ToHashSet());
	}

	[Fact]
	public void StackableItemsShareOneEntryUntilTheLastIsRemoved()
	{
		IDao d = IDao.Instance;
		d.addItem("I014", 2);
		d.addItem("I014", 3);
		int seq = d.IList_Stackable["I014"];
		Assert.Equal(5, Assert.Single(d.IList).Value.iCount);
		for (int i = 0; i < 4; i++)
			d.removeItem(seq);
		Assert.Equal(1, d.IList[seq].iCount);
		// Removing the last unit deletes the entry and its IList_Stackable index, so a later add
		// starts a new entry with a new seq.
		d.removeItem(seq);
		Assert.Empty(d.IList);
		Assert.Empty(d.IList_Stackable);
		d.addItem("I014", 1);
		Assert.NotEqual(seq, d.IList_Stackable["I014"]);
	}

	[Fact]
	public void SingleItemsGetAnEntryEachWithRolledStats()
	{
		IDao d = IDao.Instance;
		d.addItem("I102", 1);
		d.addItem("I102", 1);
		Assert.Equal(new[] { 1, 2 }, d.IList.Keys);
		foreach (IData item in d.IList.Values)
		{
			Assert.InRange(item.iDamage, 10, 20);
			Assert.InRange(item.iCriticalDamagePercent, 5, 10);
		}
		d.removeItem(1);
		Assert.Equal(new[] { 2 }, d.IList.Keys);
		Assert.Empty(d.IList_Stackable);
		Assert.Contains(d.getRandomIId(), d.IInitInfoList.Keys);
	}

	[Fact]
	public void RewardItemIsEquipmentBelowTheGradeAndThrowsWhenNoneQualifies()
	{
		IDao d = IDao.Instance;
		var ids = new HashSet<string>();
		// Sixty grade-1 draws are expected to cover all three qualifying pieces. Each one added
		// keeps the stats it was rolled with, checked under key n because keys count from 1.
		for (int n = 1; n <= 60; n++)
		{
			IData reward = d.getRewardItem(1);
			ids.Add(reward.iId);
			d.addItem(reward);
			Assert.Equal((reward.iId, reward.iHp, reward.iDamage, reward.iDefence), (d.IList[n].iId, d.IList[n].iHp, d.IList[n].iDamage, d.IList[n].iDefence));
		}
		Assert.Equal(new[] { "I101", "I201", "I301" }, ids.OrderBy(i => i));
		Assert.Throws<KeyNotFoundException>(() => d.getRewardItem(0));
	}

	[Fact]
	public void SupplyBoxOpensIntoAnEssenceAndOtherBoxesIntoNothing()
	{
		var got = Enumerable.Range(0, 60).Select(i => IDao.Instance.getRandomFromBox("I001")).Distinct().OrderBy(i => i);
		Assert.Equal(new[] { "I013", "I014" }, got);
		Assert.Equal("", IDao.Instance.getRandomFromBox("I002"));
	}

	[Fact]
	public void RoundsPlaceTheirMonstersAndEveryThirdNewRoundGivesACharacter()
	{
		StageDao s = StageDao.Instance;
		// Where calls makeNextStage once per round 1 to 7, in order, and keeps the rounds where it
		// returned true: 4 and 7.
		var characterRounds = Enumerable.Range(1, 7).Where(r => s.makeNextStage()).ToArray();
		Assert.Equal(new[] { 4, 7 }, characterRounds);
		for (int i = 0; i < 4; i++)
			s.makeBeforeStage();
		Assert.Equal((3, 7, "grass"), (s.nowRound, s.maxRound, s.getNowField()));
		Assert.Equal(new[] { 1, 3 }, MDao.Instance.MList.Keys.OrderBy(k => k));
		Assert.Equal(("M003", "M001", 3), (MDao.Instance.MList[1].cId, MDao.Instance.MList[3].cId, MDao.Instance.MList[3].cPosition));
		Assert.Equal(new Dictionary<string, int> { { "M003", 1 }, { "M001", 1 } }, MDao.Instance.getCountOfMonsters());
		Assert.False(s.makeNextStage());

		s.startNew();
		Assert.Equal((0, 0), (s.nowRound, s.maxRound));
		Assert.False(s.makeNextStage());
		Assert.Equal("M001", Assert.Single(MDao.Instance.MList).Value.cId);
	}

	[Fact]
	public void PreviousRoundAtRoundOneHasNoStage()
	{
		StageDao.Instance.makeNextStage();
		Assert.Throws<KeyNotFoundException>(() => StageDao.Instance.makeBeforeStage());
	}
}
