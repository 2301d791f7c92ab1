using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and freshly loaded DAO singletons; the game's log is kept.
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		Engine.Reset();
		Scene.FreshStatics();
	}
}
