/*
 * These tests start Theme3 level 1 through LevelTest and watch the zombies spawned by the
 * generators of point 0. The first test traces how many zombies have spawned over time and how
 * ResetData restarts spawning. The theory records the state sequence of each zombie kind up to its
 * attack.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombieTests : LevelTest
{
	[Fact]
	public void GeneratorsSpawnTheirCountAtTheirPaceAndResetStartsThemAgain ()
	{
		StartLevel ("Theme3", 1);
		Assert.Equal (12, StaticVariables.m_iTotalZombiestoKill);
		Assert.Equal (4, StaticVariables.m_iZombiesToKillInPoint);
		// Spawns are counted over time: none at 0.7 s, one at 1.1 s, two at 2.1 s, three at 5.1 s
		// and four at 6.1 s. The count then stays at four, this point's kill quota.
		Wait (0.7f);
		Assert.Empty (Zombies ());
		Wait (0.4f);
		Assert.Single (Zombies ());
		Wait (1);
		Assert.Equal (2, Zombies ().Count);
		Wait (3);
		Assert.Equal (3, Zombies ().Count);
		Wait (1);
		Assert.Equal (4, Zombies ().Count);
		Wait (5);
		Assert.Equal (4, Zombies ().Count);

		// Resetting the point's generators starts spawning again, so a fifth zombie appears within
		// 1.5 s.
		foreach (ZombieGenerationPointController generator in Generators (0))
			generator.ResetData ();
		Wait (1.5f);
		Assert.Equal (5, Zombies ().Count);
	}

	[Theory]
	[InlineData (ZombieFunctioningType.Walk, "Walk Attack")]
	[InlineData (ZombieFunctioningType.Run, "Run Attack")]
	[InlineData (ZombieFunctioningType.Walk_FollowPath, "Walk Attack")]
	[InlineData (ZombieFunctioningType.Walk_Run, "Walk Run Attack")]
	[InlineData (ZombieFunctioningType.CrawlWalk_StandUp_Walk, "CrawlWalk CrawlToStand Walk Attack")]
	[InlineData (ZombieFunctioningType.CrawlWalk_StandUp_Run, "CrawlWalk CrawlToStand Run Attack")]
	[InlineData (ZombieFunctioningType.CrawlEat_CrawlWalk, "CrawlWalk Attack")]
	[InlineData (ZombieFunctioningType.IdleAttack, "")]
	[InlineData (ZombieFunctioningType.CrawlIdle, "")]
	public void EachKindMovesAsItsNameSaysUpToItsAttack (ZombieFunctioningType kind, string states)
	{
		StartLevel ("Theme3", 1);
		ZombieGenerationPointController[] generators = Generators (0);
		generators [0].mZombieCharacteristics.mZombieFunctioningType = kind;
		// The second generator is disabled so that exactly one zombie, of the chosen kind, is
		// watched.
		generators [1].enabled = false;
		Assert.True (WaitUntil (() => Zombies ().Count == 1, 2));
		ZombieController zombie = Zombies () [0];
		Vector3 spawned = zombie.transform.position;
		List<string> seen = new List<string> ();
		// Each state is recorded once when it changes, and None is skipped. The loop stops after
		// recording Attack, or after 40 s.
		WaitUntil (() => {
			if (zombie.mZombieState != ZombieState.None && (seen.Count == 0 || seen [seen.Count - 1] != "" + zombie.mZombieState))
				seen.Add ("" + zombie.mZombieState);
			return zombie.mZombieState == ZombieState.Attack;
		}, 40);
		Assert.Equal (states, string.Join (" ", seen));
		// An empty sequence means the zombie never left None: it must not have moved, and the
		// player keeps all 200 hit points.
		if (states == "") {
			Assert.Equal (spawned.x, zombie.transform.position.x);
			Assert.Equal (200f, FPSPlayer.Instance.hitPoints);
		} else {
			Assert.True ((zombie.transform.position - FPSPlayer.Instance.transform.position).magnitude < 3);
			Assert.True (WaitUntil (() => FPSPlayer.Instance.hitPoints < 200, 2));
		}
	}
}
