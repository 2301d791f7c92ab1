/*
 * Empty class with only a parameterless constructor.
 */
using UnityEngine;

public class ReincarnationDao
{
	public ReincarnationDao ()
	{

	}

}
