/*
 * Item instance with read-only public properties, made either from template fields or by copying
 * another IData. Equipment stats are filled only through setEquipment or by a copy of a wearable
 * source (isWearable == 1). Only the (int, IData) copy assigns a seq; it also carries the source's
 * count and, for wearables, its stats. The (IData, int) copy sets a new count but no stats, and
 * the single-argument copy keeps stats but leaves seq and count at 0. isUsing records which
 * character wears the item, and toStringForEquipment lists only the stats above zero.
 */
using UnityEngine;

public class IData
{
	/// <summary>
	/// Stays 0 unless the (int, IData) copy constructor assigns it; CData.setItem stores this value
	/// in its slots.
	/// </summary>
	public int iSeq{ private set; get; }

	public string iId{ private set; get; }

	public string iName{ private set; get; }

	public int iGrade{ private set; get; }

	public string iDesc{ private set; get; }
	//장비구분
	public int iType{ private set; get; }

	public string iFunc{ private set; get; }

	public int iHp{ private set; get; }

	public int iDamage{ private set; get; }

	public int iAttackSpeed{ private set; get; }

	public int iDefence{ private set; get; }

	public int iMoveSpeed{ private set; get; }

	public int iCriticalPercent{ private set; get; }

	public int iCriticalDamagePercent{ private set; get; }
	//특이 포션효과
	public int iGameSpeed{ private set; get; }

	public int iAttackRange{ private set; get; }

	public string iSpriteName{ private set; get; }

	public int iCount{ private set; get; }

	public int isUsable{ private set; get; }

	public int isWearable{ private set; get; }

	public int isStackable{ private set; get; }

	/// <summary>
	/// 0 while unworn, otherwise the cSeq of the wearing character, set through setIsUsing.
	/// </summary>
	public int isUsing{ private set; get; }

	/// <summary>
	/// 아이템 생성자 장비 아이템의 경우 Equipment 항목은 0으로 초기화 됩니다.
	/// </summary>
	/// <param name="iId">i identifier.</param>
	/// <param name="iName">i name.</param>
	/// <param name="iGrade">i grade.</param>
	/// <param name="iDesc">i desc.</param>
	/// <param name="iType">i type.</param>
	/// <param name="iFunc">i func.</param>
	/// <param name="iSpriteName">Sprite name.</param>
	/// <param name="isUsable">Is usable.</param>
	/// <param name="isWearable">Is wearable.</param>
	/// <param name="isStackable">Is stackable.</param>
	public IData (string iId, string iName, int iGrade, string iDesc, int iType, string iFunc, string iSpriteName, int isUsable, int isWearable, int isStackable)
	{
		this.iId = iId;
		this.iName = iName;
		this.iDesc = iDesc;
		this.iGrade = iGrade;
		this.iType = iType;
		this.iFunc = iFunc;
		this.iSpriteName = iSpriteName;
		this.isUsable = isUsable;
		this.isWearable = isWearable;
		this.isStackable = isStackable;
	}

	/// <summary>
	/// Gives a seq to an item, for example one built by ItemBaseInfoData.getIData; for wearable
	/// items the stats come along too.
	/// </summary>
	public IData(int iSeq, IData iData){
		this.iSeq = iSeq;
		this.iId = iData.iId;
		this.iName = iData.iName;
		this.iDesc = iData.iDesc;
		this.iGrade = iData.iGrade;
		this.iType = iData.iType;
		this.iFunc = iData.iFunc;
		this.iSpriteName = iData.iSpriteName;
		this.isUsable = iData.isUsable;
		this.isWearable = iData.isWearable;
		this.isStackable = iData.isStackable;
		this.iCount = iData.iCount;
		if (iData.isWearable == 1) {
			this.iHp = iData.iHp;
			this.iDamage = iData.iDamage;
			this.iAttackSpeed = iData.iAttackSpeed;
			this.iDefence = iData.iDefence;
			this.iMoveSpeed = iData.iMoveSpeed;
			this.iCriticalPercent = iData.iCriticalPercent;
			this.iCriticalDamagePercent = iData.iCriticalDamagePercent;
		} 
	}

	/// <summary>
	/// Equipment stats and seq stay 0 here even for wearable sources; only the count is set.
	/// </summary>
	public IData(IData iData, int count){		
		this.iId = iData.iId;
		this.iName = iData.iName;
		this.iDesc = iData.iDesc;
		this.iGrade = iData.iGrade;
		this.iType = iData.iType;
		this.iFunc = iData.iFunc;
		this.iSpriteName = iData.iSpriteName;
		this.isUsable = iData.isUsable;
		this.isWearable = iData.isWearable;
		this.isStackable = iData.isStackable;
		this.iCount = count;

	}

	/// <summary>
	/// Stats are copied only for wearable sources; seq and count stay 0.
	/// </summary>
	public IData(IData iData){
		this.iId = iData.iId;
		this.iName = iData.iName;
		this.iDesc = iData.iDesc;
		this.iGrade = iData.iGrade;
		this.iType = iData.iType;
		this.iFunc = iData.iFunc;
		this.iSpriteName = iData.iSpriteName;
		this.isUsable = iData.isUsable;
		this.isStackable = iData.isStackable;
		this.isWearable = iData.isWearable;
		if(iData.isWearable == 1){
			this.iHp = iData.iHp;
			this.iDamage = iData.iDamage;
			this.iAttackSpeed = iData.iAttackSpeed;
			this.iDefence = iData.iDefence;
			this.iMoveSpeed = iData.iMoveSpeed;
			this.iCriticalPercent = iData.iCriticalPercent;
			this.iCriticalDamagePercent = iData.iCriticalDamagePercent;
		}
	}

	/// <summary>
	/// Overwrites all seven stats at once; ItemBaseInfoData.getIData calls it with rolled values.
	/// </summary>
	public void setEquipment(
		int iHp, int iDamage, int iAttackSpeed, 
		int iDefence, int iMoveSpeed, int iCriticalPercent, int iCriticalDamagePercent
	) {
		this.iHp = iHp;
		this.iDamage = iDamage;
		this.iAttackSpeed = iAttackSpeed;
		this.iDefence = iDefence;
		this.iMoveSpeed = iMoveSpeed;
		this.iCriticalPercent = iCriticalPercent;
		this.iCriticalDamagePercent = iCriticalDamagePercent;

	}

	public int setICount(int count){
		this.iCount = count;
		return this.iCount;
	}

	public string toString(){
		return "iSeq : " + this.iSeq + "iId : " + this.iId + " iName : " + this.iName + " iGrade : " + this.iGrade + " iDesc : " + this.iDesc + " iType : " + this.iType + " iSpriteName : " + this.iSpriteName + " isUsable : " + this.isUsable + " isWearable : " + this.isWearable;
	}

	/// <summary>
	/// Each positive stat becomes its own line ending in "\n"; an item with no positive stats gives
	/// an empty string.
	/// </summary>
	public string toStringForEquipment(){
		string returnStr = string.Empty;
		if (iHp > 0 ) {returnStr = returnStr + " Hp : + " + iHp.ToString() + "\n";}
		if (iDamage > 0) {returnStr = returnStr + " Damage : + " + iDamage.ToString() + "\n";}
		if (iAttackSpeed > 0) {returnStr = returnStr + " AttackSpeed : + " + iAttackSpeed.ToString() + "\n";}
		if (iDefence > 0) {returnStr = returnStr + " Defence : + " + iDefence.ToString() + "\n";}
		if (iMoveSpeed > 0) {returnStr = returnStr + " MoveSpeed : + " + iMoveSpeed.ToString() + "\n";}
		if (iCriticalPercent > 0) {returnStr = returnStr + " CriticalPercent : + " + iCriticalPercent.ToString() + "\n";}
		if (iCriticalDamagePercent > 0) {returnStr = returnStr + " CriticalDamage : + " + iCriticalDamagePercent.ToString() + "\n";}
		return returnStr;
	}

	public void setIsUsing (int seq)
	{
		isUsing = seq;
	}
}
