using System.Collections.Generic;
using UnityEngine;

// STAT
// ㄴ 객체종류(몬스터 속성 관념)에 따른 능력치 보정 by STAT_TYPE
// ㄴ 객체종류(Melee/Magician/Archer 관념)에 따른 능력치 보정 by STAT_CLASS

public class StatController : Singleton<StatController> {

	public Dictionary<MonsterType, StatData> typeBuff;
	public Dictionary<ClassType, StatData> classBuff;

	/// <summary>
	/// Values 0–4. initialize adds a StatData for each value, All included.
	/// </summary>
	public enum MonsterType {
		Human = 0,
		Orc = 1,
		Normal = 2,
		Undead = 3,
		All = 4
	}

	public enum ClassType {
		Melee = 0,
		Archer = 1,
		Magician = 2
	}

	public void initialize() {
		this.typeBuff = new Dictionary<MonsterType, StatData>();
		this.classBuff = new Dictionary<ClassType, StatData>();

		// Every enum value gets a new StatData, so lookups by any defined value never miss after
		// initialize.
		foreach( int enumInt in System.Enum.GetValues(typeof(MonsterType)) ) {
			typeBuff.Add( (MonsterType)enumInt, new StatData() );
		}
		foreach( int enumInt in System.Enum.GetValues(typeof(ClassType)) ) {
			classBuff.Add( (ClassType)enumInt, new StatData() );
		}
	}

	public StatData getStatDataFromCac( CActionController cac ) {
		return null;
	}

}
