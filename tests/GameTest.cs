using System;
using System.IO;
using System.Reflection;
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
		foreach (var t in new[] { typeof(CDao), typeof(MDao), typeof(IDao), typeof(SDao), typeof(PSDao), typeof(StageDao) })
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
