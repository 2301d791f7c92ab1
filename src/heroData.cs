/*
 * Plain class with an empty constructor and empty Start and Update methods.
 */
using UnityEngine;

public class heroData
{

	public heroData(){

	}
	void Start ()
	{

	}

	void Update ()
	{

	}
}
