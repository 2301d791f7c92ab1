/*
 * Serializable holder for a character's starting master stats; the empty constructor leaves every
 * field at its default for the caller to set, and toString prints only some of them.
 */
using UnityEngine;
using System;

[Serializable]
public class CharacterInitInfo
{
	// C는 Character의 의미이다.
	// Master
	public String c_id;
	public String name;
	public int job;
	public int grade;
	public int hp;
	public int mana;
	public int skill_id;
	public int attack;
	public int defence;
	public int avoidance;

	public CharacterInitInfo(){
	}

	public string toString(){
		return "c_id:" + c_id 
			+ " , name:" + name
			+ " , job:" + job
			+ " , grade:" + grade
			+ " , attack:" + attack
			+ " , defence:" + defence
			+ " , avoidance:" + avoidance;
	}
}
