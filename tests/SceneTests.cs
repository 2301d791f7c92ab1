/*
 * Drives scene components through Engine.Step frames and reads results from their fields and from
 * the console log that GameTest captures. It covers a hero list fetched over HTTP from a
 * HeroServer process on port 8181, the same fetch once the server is stopped, the line
 * LineRenderTest draws and the StatController buff tables.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The hero server, the line test and the stat tables, through scene objects and the frame loop.
public class SceneTests : GameTest
{
	/// <summary>
	/// Steps a frame and sleeps 10 ms, up to 1000 times, until the text is logged. This gives the
	/// background request in WWW time to finish between frames; the assertion fails if the text
	/// never appears.
	/// </summary>
	void StepUntilLogged(string text)
	{
		for (int i = 0; i < 1000 && !log.ToString().Contains(text); i++)
		{
			Engine.Step();
			Thread.Sleep(10);
		}
		Assert.Contains(text, log.ToString());
	}

	[Fact]
	public void HeroBaseListComesFromTheServerAndIsNullWhenItIsDown()
	{
		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "HeroServer.dll"));
		start.ArgumentList.Add("8181");
		Process server = Process.Start(start);
		try
		{
			Assert.StartsWith("HeroServer listening on", server.StandardOutput.ReadLine());
			var www = new GameObject("WWWTest").AddComponent<WWWTest>();
			// No frame has run and the request has not finished yet, so no list is returned.
			Assert.Null(www.responseByBean<CharacterInitInfo>());
			StepUntilLogged("[Debug] ret: {");
			CharacterInitInfo[] heroes = www.responseByBean<CharacterInitInfo>();
			Assert.Equal(new[] { "Knight", "Archer", "Wizard", "Priest" }, heroes.Select(h => h.name));
			CharacterInitInfo w = heroes[2];
			Assert.Equal(("3", 3, 2, 80, 100, 301, 22, 5, 8), (w.c_id, w.job, w.grade, w.hp, w.mana, w.skill_id, w.attack, w.defence, w.avoidance));
		}
		finally
		{
			server.Kill();
			server.WaitForExit();
		}

		// Engine.Reset and a cleared log start the second half from an empty scene, with none of
		// the first half's lines left in the log.
		Engine.Reset();
		log.GetStringBuilder().Clear();
		var down = new GameObject("WWWTest").AddComponent<WWWTest>();
		Assert.Null(down.responseByBean<CharacterInitInfo>());
		Assert.Contains("[Error]받은데이터가 없습니다.", log.ToString());
		StepUntilLogged("[Error] ");
		Assert.Null(down.responseByBean<CharacterInitInfo>());
	}

	[Fact]
	public void LineRenderTestDrawsARedToYellowLineTenUnitsUp()
	{
		var go = new GameObject("Line");
		go.transform.position = new Vector3(1, 2, 3);
		LineRenderer line = go.AddComponent<LineRenderer>();
		go.AddComponent<LineRenderTest>();
		Engine.Step();
		Assert.Equal((Color.red, Color.yellow, 0.1f, 0.1f), (line.startColor, line.endColor, line.startWidth, line.endWidth));
		Vector3 from = line.GetPosition(0), to = line.GetPosition(1);
		Assert.Equal((1f, 2f, 3f, 1f, 12f, 3f), (from.x, from.y, from.z, to.x, to.y, to.z));
	}

	[Fact]
	public void StatControllerKeepsABuffEntryPerMonsterTypeAndClass()
	{
		new GameObject("StatController").AddComponent<StatController>();
		Engine.Step();
		StatController stat = Singleton<StatController>.GetInstance;
		stat.initialize();
		Assert.Equal(Enum.GetValues<StatController.MonsterType>(), stat.typeBuff.Keys);
		Assert.Equal(Enum.GetValues<StatController.ClassType>(), stat.classBuff.Keys);
		Assert.All(stat.typeBuff.Values.Concat(stat.classBuff.Values), Assert.NotNull);
	}
}
