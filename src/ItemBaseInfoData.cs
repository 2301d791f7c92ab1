/*
 * Item template whose equipment stats are kept as strings and turned into numbers only when an
 * item is made. getIData builds a fresh IData from the template fields and, for wearable
 * templates, rolls each of the seven stats on its own through
 * CalculateUtils.getRandomIntFromString. Each call rolls again, so two items from one template can
 * have different stats. iTC is kept here but is not passed to the IData.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemBaseInfoData
{
	public string iId{ private set; get; }
	public string iName{ private set; get; }
	public int iGrade{ private set; get; }
	public int iTC{ private set; get; }
	public string iDesc{ private set; get; }
	public int iType{ private set; get; }
	public string iFunc{ private set; get; }
	public string iSpriteName{ private set; get; }
	public int isUsable{ private set; get; }
	public int isWearable{ private set; get; }
	public int isStackable{ private set; get; }
	/// <summary>
	/// Stat sources as strings; getIData hands each one to CalculateUtils.getRandomIntFromString to
	/// get a value.
	/// </summary>
	public string iHp{ private set; get; }
	public string iDamage{ private set; get; }
	public string iAttackSpeed{ private set; get; }
	public string iDefence{ private set; get; }
	public string iMoveSpeed{ private set; get; }
	public string iCriticalPercent{ private set; get; }
	public string iCriticalDamagePercent{ private set; get; }

	public ItemBaseInfoData(	string iId, string iName, int iGrade, int iTC, string iDesc, int iType, 
		string iFunc, string iSpriteName, int isUsable, int isWearable, int isStackable,
		string iHp, string iDamage, string iAttackSpeed, string iDefence, string iMoveSpeed, string iCriticalPercent, string iCriticalDamagePercent){
		this.iId = iId;
		this.iName = iName;
		this.iGrade = iGrade;
		this.iTC = iTC;
		this.iDesc = iDesc;
		this.iType = iType;
		this.iFunc = iFunc;
		this.iSpriteName = iSpriteName;
		this.isUsable = isUsable;
		this.isWearable = isWearable;
		this.isStackable = isStackable;
		this.iHp = iHp;
		this.iDamage = iDamage;
		this.iAttackSpeed = iAttackSpeed;
		this.iDefence = iDefence;
		this.iMoveSpeed = iMoveSpeed;
		this.iCriticalPercent = iCriticalPercent;
		this.iCriticalDamagePercent = iCriticalDamagePercent;

	}

	public string toString(){
		return "iId : " + this.iId + " iName : " + this.iName + " iGrade : " + this.iGrade + " iTC : " + this.iTC + " iDesc : " + this.iDesc + " iType : " + this.iType + " iSpriteName : " + this.iSpriteName + " isUsable : " + this.isUsable + " isWearable : " + this.isWearable;
	}

	public IData getIData(){
		IData returnItem = new IData (iId, iName, iGrade, iDesc, iType, iFunc, iSpriteName, isUsable, isWearable, isStackable);
		if (isWearable == 1) {
			returnItem.setEquipment(
				CalculateUtils.getRandomIntFromString(iHp), 
				CalculateUtils.getRandomIntFromString(iDamage), 
				CalculateUtils.getRandomIntFromString(iAttackSpeed), 
				CalculateUtils.getRandomIntFromString(iDefence), 
				CalculateUtils.getRandomIntFromString(iMoveSpeed), 
				CalculateUtils.getRandomIntFromString(iCriticalPercent), 
				CalculateUtils.getRandomIntFromString(iCriticalDamagePercent)
			);
		}
		// The returned item has iSeq 0 and iCount 0; the IData(int, IData) constructor is the
		// shown way to give it a seq.
		return returnItem;
	}

	public IData getIData(Constants.Grade grade){
		IData returnItem = new IData (iId, iName, iGrade, iDesc, iType, iFunc, iSpriteName, isUsable, isWearable, isStackable);
		if (isWearable == 1) {
			returnItem.setEquipment(
				CalculateUtils.getRandomIntFromString(iHp), 
				CalculateUtils.getRandomIntFromString(iDamage), 
				CalculateUtils.getRandomIntFromString(iAttackSpeed), 
				CalculateUtils.getRandomIntFromString(iDefence), 
				CalculateUtils.getRandomIntFromString(iMoveSpeed), 
				CalculateUtils.getRandomIntFromString(iCriticalPercent), 
				CalculateUtils.getRandomIntFromString(iCriticalDamagePercent)
			);
		}
		return returnItem;
	}
}
