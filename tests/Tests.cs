/*
 * Drives the whole game frame by frame under xUnit. The constructor resets the engine's shared
 * static lists and timeScale, fixes Random.Range, captures console output and builds the scene. It
 * then presses a key so the game has already started. Key and Tap set input for one frame and step
 * it, and Near steps until a live enemy comes within a distance. Each test then checks state
 * fields and the printed log.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Tests
{
	GameManager gm;
	Character p;
	StringWriter log = new();

	public Tests()
	{
		// Engine is static, so objects and coroutines from an earlier test would otherwise keep
		// running here.
		Engine.all.Clear();
		Engine.coroutines.Clear();
		Engine.dead.Clear();
		Time.timeScale = 1;
		UnityEngine.Random.Range = (a, b) => a; // right side, kick, no helmet, no ad
		Console.SetOut(log);
		gm = Program.Sahne();
		p = gm.Player;
		Key(KeyCode.None);
	}
	void Step(int n = 1)
	{
		while (n-- > 0)
			Engine.Step();
	}
	void Key(KeyCode k)
	{
		Input.any = true;
		Input.key = k;
		Step();
	}
	void Tap(float y)
	{
		Input.mouse = true;
		Input.mousePosition = new Vector3(1000, y, 0);
		Step();
	}
	EnemyAI Near(float d)
	{
		// There is no frame limit: if no enemy ever comes that close, this never returns.
		for (;;)
		{
			Step();
			foreach (EnemyAI e in GameManager.FindObjectsOfType<EnemyAI>())
				if (e.islive && Vector3.Distance(e.transform.position, p.transform.position) <= d)
					return e;
		}
	}

	[Fact]
	public void TapOnTheEnemysHalfTurnsAndKillsIt()
	{
		EnemyAI e = Near(gm.Menzil);
		Tap(700); // top quarter, outside Recty
		Assert.Equal(0, p.State);
		Tap(100);
		Assert.Equal(90, p.transform.localEulerAngles.y);
		Assert.Equal(2, p.State);
		Step(15);
		Assert.False(e.islive);
		Assert.True(gm.IskalamaTime <= 0);
	}

	[Fact]
	public void BlowOutOfReachOrAtTheEmptySideIsAMissThatHoldsBackTheNextBlow()
	{
		EnemyAI e = Near(30);
		Key(KeyCode.RightArrow);
		// 14 frames are 0.28 s, under the 0.5 s a miss sets, so IskalamaTime is still above zero.
		Step(14);
		Assert.True(gm.IskalamaTime > 0);
		Key(KeyCode.RightArrow);
		Assert.True(p.CanAttack2);
		Near(gm.Menzil);
		Key(KeyCode.LeftArrow);
		Step(14);
		Assert.True(e.islive && gm.IskalamaTime > 0);
	}

	[Fact]
	public void EnemyLeftAloneKillsThePlayerAndAKeyRaisesIt()
	{
		while (p.islive)
			Step();
		Assert.False(p.AllCollidersRoagdoll[0].isTrigger);
		// 110 frames are 2.2 s, past the 2 s wait in GameToOver.
		Step(110);
		Assert.False(gm.isGameStart);
		Key(KeyCode.None);
		Assert.True(p.islive && gm.isGameStart && p.AllCollidersRoagdoll[0].isTrigger);
		Assert.DoesNotContain("ad", log.ToString());
	}

	[Fact]
	public void ShieldThrowsTheEnemyAndSwordMakesItBleed()
	{
		// Range(0, 2) now gives 1, so enemies come from SolNokta.
		UnityEngine.Random.Range = (a, b) => b - 1; // left side, shield
		EnemyAI e = Near(4.5f);
		Key(KeyCode.LeftArrow);
		Step(15);
		Assert.False(e.islive || e.KanObject.activeSelf);
		Assert.True(e.AllCollidersRoagdoll[0].GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Contains(Engine.all, g => g.name == "ShieldHitParticle" && g.activeSelf);
		e = Near(gm.Menzil);
		Key(KeyCode.LeftArrow);
		Step(15);
		Assert.False(e.islive);
		Assert.True(e.KanObject.activeSelf);
	}

	[Fact]
	public void DeathShowsTheAdAndANewOneIsLoaded()
	{
		UnityEngine.Random.Range = (a, b) => b - 1;
		for (int i = 0; i < 2; i++)
		{
			while (p.islive)
				Step();
			Step(110);
			Key(KeyCode.None);
		}
		Assert.Equal(2, Regex.Matches(log.ToString(), "ad shown").Count);
	}

	[Fact]
	public void EscapePausesTapsAndEnemies()
	{
		EnemyAI e = Near(30);
		Key(KeyCode.Escape);
		Vector3 x = e.transform.position;
		Tap(100);
		// At timeScale 0 these frames add no time, so nothing moves.
		Step(50);
		Assert.Equal(0, p.State);
		Assert.Equal(x, e.transform.position);
		Key(KeyCode.Escape);
		Assert.NotEqual(x, e.transform.position);
	}
}
