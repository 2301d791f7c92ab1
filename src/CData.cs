/*
 * Holds one character's master data, growth stats, equipment slots and battle placement as a
 * single serializable record, built by constructor overloads for the different source rows or
 * copied from a template with a new seq or position. gainExp adds experience, gets the reached
 * level from Constants and passes it to levelUp, which grows HP, mana and attack. setItem puts an
 * item's seq into a three-slot array indexed by item type, frees or deletes whatever held that
 * slot through IDao, and marks the new item with this character's cSeq. getDroppedItems rolls the
 * comma-separated drop table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class CData
{
	// C는 Character의 의미이다.
	// Master
	public int cSeq;
	public string cId;
	public string cName;
	public string cActionPrefab;
	public string cStatusPrefab;
	public int cClass;
	public int cGrade;
	public int cType;

	// Property
	public int cLevel;
	public int cMaxLevel;
	public int cExp;
	public int cMaxHP;
	public int cNowHp;
	public int cMaxMana;
	public int cNowMana;
	public string cSkill;
	public string cPassiveSkill;
	/// <summary>
	/// Item seqs worn by this character, one slot per item type at index iType - 1; 0 means an
	/// empty slot, and the array stays null until setItem first creates three slots.
	/// </summary>
	public int[] cItems;

	// Parameter
	public int cAttack;
	public int cDefence;
	public int cAvoidance;
	// Passive skill bonus included in cMaxHP, cAttack and cDefence (PSkillFactory).
	public int[] passiveBonus = new int[3];

	// 전투 여부 및 위치조종
	public int cTeamSeq;
	public int cPosition;

	//드롭 확률
	public string cDropItems;
	//히어로 구분
	public int cIsHero;
	//보스 구분
	public int cIsBoss;
	//유닛 테이블의 obtained_cost
	public int cCost;
	//유닛 테이블의 obtained_ruby
	public int cRuby;
	//유닛 테이블의 obtained_diamond
	public int cDiamond;
	//게임 내에서 유저 소유의 유닛인지 구분하기 위한 flag
	public bool isUserCharacter;

	/// <summary>
	/// cCost, cRuby, cDiamond, cDropItems and cIsBoss stay at their defaults here, so getNextCost
	/// returns 0 for characters built this way.
	/// </summary>
	public CData(int cSeq, string cId, string cName, string cActionPrefab, string cStatusPrefab, int cClass, int cGrade, int cType, int cMaxLevel, int cLevel, int cExp, int cMaxHP, int cMaxMana, string cSkill, string cPassiveSkill, int cAttack, int cDefence, int cAvoidance, int cPosition, int cIsHero)
	{
		this.cSeq = cSeq;
		this.cId = cId;
		this.cName = cName;
		this.cActionPrefab = cActionPrefab;
		this.cStatusPrefab = cStatusPrefab;
		this.cClass = cClass;
		this.cGrade = cGrade;
		this.cType = cType;
		this.cLevel = cLevel;
		this.cMaxLevel = cMaxLevel;
		this.cExp = cExp;
		this.cMaxHP = cMaxHP;
		this.cMaxMana = cMaxMana;
		this.cSkill = cSkill;
		this.cPassiveSkill = cPassiveSkill;
		this.cAttack = cAttack;
		this.cDefence = cDefence;
		this.cAvoidance = cAvoidance;
		this.cPosition = cPosition;
		this.cIsHero = cIsHero;
	}

	public CData(int cSeq, string cId, string cName, string cActionPrefab, string cStatusPrefab, int cClass, int cGrade, int cType, int cMaxLevel, int cLevel, int cExp, int cMaxHP, int cMaxMana, string cSkill, string cPassiveSkill, int cAttack, int cDefence, int cAvoidance, int cPosition, int cCost, int cRuby, int cDiamond, int cIsHero)
	{
		this.cId = cId;
		this.cName = cName;
		this.cActionPrefab = cActionPrefab;
		this.cStatusPrefab = cStatusPrefab;
		this.cClass = cClass;
		this.cGrade = cGrade;
		this.cType = cType;
		this.cLevel = cLevel;
		this.cMaxLevel = cMaxLevel;
		this.cExp = cExp;
		this.cMaxHP = cMaxHP;
		this.cMaxMana = cMaxMana;
		this.cSkill = cSkill;
		this.cPassiveSkill = cPassiveSkill;
		this.cAttack = cAttack;
		this.cDefence = cDefence;
		this.cAvoidance = cAvoidance;
		this.cPosition = cPosition;
		this.cCost = cCost;
		this.cRuby = cRuby;
		this.cDiamond = cDiamond;
		this.cIsHero = cIsHero;
	}

	/// <summary>
	/// Takes the drop table string that getDroppedItems parses and the boss flag.
	/// </summary>
	public CData(int cSeq, string cId, string cName, string cActionPrefab, string cStatusPrefab, int cClass, int cGrade, int cType, int cMaxLevel, int cLevel, int cExp, int cMaxHP, int cMaxMana, string cSkill, string cPassiveSkill, int cAttack, int cDefence, int cAvoidance, int cPosition, string cDropItems, int cIsBoss, int cIsHero)
	{
		this.cSeq = cSeq;
		this.cId = cId;
		this.cName = cName;
		this.cActionPrefab = cActionPrefab;
		this.cStatusPrefab = cStatusPrefab;
		this.cClass = cClass;
		this.cGrade = cGrade;
		this.cType = cType;
		this.cLevel = cLevel;
		this.cMaxLevel = cMaxLevel;
		this.cExp = cExp;
		this.cMaxHP = cMaxHP;
		this.cMaxMana = cMaxMana;
		this.cSkill = cSkill;
		this.cPassiveSkill = cPassiveSkill;
		this.cAttack = cAttack;
		this.cDefence = cDefence;
		this.cAvoidance = cAvoidance;
		this.cPosition = cPosition;
		this.cIsBoss = cIsBoss;
		this.cDropItems = cDropItems;
		this.cIsHero = cIsHero;
	}

	/// <summary>
	/// CData의 복사생성자
	/// </summary>
	/// <param name="cData">복사할 CData</param>
	/// <param name="cSeq">신규 생성될 CData의 pk</param>
	/// <param name="cPosition">생성될 cData의 위치</param>
	public CData(CData cData, int cSeq, int cPosition){
		// passiveBonus is not copied, so the copy starts with zero bonuses, and cItems stays null.
		this.cSeq = cSeq;
		this.cId = cData.cId;
		this.cName = cData.cName;
		this.cActionPrefab = cData.cActionPrefab;
		this.cStatusPrefab = cData.cStatusPrefab;
		this.cClass = cData.cClass;
		this.cGrade = cData.cGrade;
		this.cType = cData.cType;
		this.cLevel = cData.cLevel;
		this.cMaxLevel = cData.cMaxLevel;
		// Experience restarts at 0 while the template's level is kept.
		this.cExp = 0;
		this.cMaxHP = cData.cMaxHP;
		this.cMaxMana = cData.cMaxMana;
		this.cSkill = cData.cSkill;
		this.cPassiveSkill = cData.cPassiveSkill;
		this.cAttack = cData.cAttack;
		this.cDefence = cData.cDefence;
		this.cAvoidance = cData.cAvoidance;
		this.cPosition = cPosition;
		this.cDropItems = cData.cDropItems;
		this.cIsBoss = cData.cIsBoss;
		this.cCost = cData.cCost;
		this.cRuby = cData.cRuby;
		this.cDiamond = cData.cDiamond;
		this.cIsHero = cData.cIsHero;
	}

	/// <summary>
	/// Resets the level to 1 but keeps the template's experience; this overload takes no seq.
	/// </summary>
	public CData (CData cData, int pos){
		this.cId = cData.cId;
		this.cName = cData.cName;
		this.cActionPrefab = cData.cActionPrefab;
		this.cStatusPrefab = cData.cStatusPrefab;
		this.cClass = cData.cClass;
		this.cGrade = cData.cGrade;
		this.cType = cData.cType;
		this.cLevel = 1;
		this.cExp = cData.cExp;
		this.cMaxHP = cData.cMaxHP;
		this.cMaxMana = cData.cMaxMana;
		this.cSkill = cData.cSkill;
		this.cPassiveSkill = cData.cPassiveSkill;
		this.cAttack = cData.cAttack;
		this.cDefence = cData.cDefence;
		this.cAvoidance = cData.cAvoidance;
		this.cDropItems = cData.cDropItems;
		this.cIsBoss = cData.cIsBoss;
		this.cPosition = pos;
		this.cIsHero = cData.cIsHero;
}

	public string toString(){
		return "cSeq : " + cSeq + " cId : " + cId + " cName : " + cName + " cActionPrefab : " + cActionPrefab + " cStatusPrefab : " + cStatusPrefab + " cGrade : " + cGrade + " cType : " + cType + " cPosition : " + cPosition + " cExp : " + cExp + " cSkill : " + cSkill + " cLevel : " + cLevel;
	}

	//캐릭터의 다음레벨을 위한 코스트를 리턴합니다.
	public int getNextCost()
	{
		// Example: level 3, grade 2, ruby 50 gives 3 * 2 * 50 * 0.3 = 90.
		return (int)Mathf.Round(this.cLevel * this.cGrade * this.cRuby * 0.3f);
	}

	/// <summary>
	/// Reads cDropItems as comma-separated "itemId:percent" entries and rolls each one separately,
	/// so one call can return several ids or none. The string must be non-null and every entry must
	/// hold ':' and an integer, or Split, the index or int.Parse throws; with "a:30", a is returned
	/// only when the roll is 30 or less.
	/// </summary>
	public List<string> getDroppedItems(){
		string[] dropItems = cDropItems.Split(',');
		List<string> returnList = new List<string> ();
		foreach (string dropItem in dropItems) {
			string[] splitItem = dropItem.Split(':');
			// getRandomInt(1, 100) returns 1 to 99, so a percent of 99 or more always drops and a
			// percent of 0 never drops.
			if (int.Parse (splitItem [1]) >= CalculateUtils.getRandomInt (1, 100)) {
				returnList.Add (splitItem [0]);
			}
		}
		return returnList;
	}

	/// <summary>
	/// Returns false without changes for an item whose isUsing is not 0, since that field holds the
	/// wearer's cSeq. The item's iType must be 1 to 3 to index the slot array.
	/// </summary>
	public bool setItem(IData targetIData){
		int targetIType = targetIData.iType;
		if (targetIData.isUsing != 0) {
			return false;
		}
		//this.cItems가 null이면 배열 초기화
		//같은 타입의 아이템이 이미 사용중일 경우 벗기고 장착
		IData existingIData = null;
		if (cItems == null) {
			cItems = new int[3];
		
		} else if(cItems[targetIType -1] != 0){
			// The slot stores a seq, so the worn item is fetched from IDao's list by that seq.
			existingIData = IDao.Instance.IList[cItems[targetIType -1]];
			Console.WriteLine("동일 타입 사용중 cItems[targetIType-1] : " + cItems[targetIType -1]);
			Console.WriteLine("동일 타입 사용중 existingIData.iSeq : " + existingIData.iSeq);
			Console.WriteLine("동일 타입 사용중 existingIData.isUsing : " + existingIData.isUsing);
		}
		if(existingIData != null){
			// The replaced item either goes back to unworn (0) or is deleted from IDao.
			if (Constants.IS_ABLE_TO_RETURN_ITEM) {
				existingIData.setIsUsing (0);
			} else {
				IDao.Instance.removeItem(existingIData.iSeq);
			}
		}
		//해당 아이템을 장착
		cItems [targetIType - 1] = targetIData.iSeq;
		// This cSeq is the non-zero value the isUsing check above refuses on the next call.
		targetIData.setIsUsing (cSeq);
		return true;
	}

	/// <summary>
	/// Difference between EXP_LEVEL_TABLE entries cLevel and cLevel - 1; with 100 at index 1 and
	/// 250 at index 2, level 2 needs 150. cLevel must be at least 1 and below the table length.
	/// </summary>
	public int getRequiredExp(){
		return Constants.EXP_LEVEL_TABLE[cLevel] - Constants.EXP_LEVEL_TABLE[cLevel - 1];
	}

	public int getExpFromCurrentLevel(){
		// Progress into the current level: with entry cLevel - 1 at 100 and cExp at 180, this
		// gives 80.
		return cExp - Constants.EXP_LEVEL_TABLE [cLevel - 1];
	}

	/// <summary>
	/// Constants.getLevelFromExpTable gets the new total and the old level; the returned level may
	/// equal the old one, in which case levelUp changes nothing.
	/// </summary>
	public int gainExp(int exp){
		cExp += exp;
		int updatedLevel = Constants.getLevelFromExpTable (cExp, cLevel);
		levelUp (updatedLevel);
		return updatedLevel;
	}

	/// <summary>
	/// Adds 10 percent of the base stat per gained level, worked out once for the whole jump rather
	/// than level by level: 2 levels from cMaxHP 120 with an HP bonus of 20 adds ceil(100 * 2 *
	/// 0.1) = 20, giving 140. cDefence and cAvoidance are not changed here.
	/// </summary>
	public void levelUp(int updatedLevel){
		int diffLevel = updatedLevel - cLevel;
		if (diffLevel > 0) {
			// Only the base grows, not the passive bonus in it.
			cMaxHP += Mathf.CeilToInt ((cMaxHP - passiveBonus [0]) * diffLevel * 0.1f);
			// Characters with no mana keep 0; mana has no passive bonus to take out.
			if (cMaxMana > 0) {
				cMaxMana += Mathf.CeilToInt (cMaxMana * diffLevel * 0.1f);
			}
			cAttack += Mathf.CeilToInt ((cAttack - passiveBonus [1]) * diffLevel * 0.1f);
			cLevel = updatedLevel;
		}
	}
}
