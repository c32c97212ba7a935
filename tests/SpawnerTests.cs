/*
 * Checks the spawning scripts by building small scenes, stepping frames and counting spawned
 * objects by tag. The bug holes open on a call, a wave message or a trigger entry, release their
 * bugs, and close or give up their tag. Spawn repeats a copy on a timer, and Ghost removes its
 * object after a time out, with an optional fade.
 */
using UnityEngine;
using Xunit;

public class SpawnerTests : Scene
{
	static GameObject Bug(string name)
	{
		GameObject bug = Engine.Prefab(name);
		// Tags each prefab with its own name so spawned copies can be counted by tag.
		bug.tag = name;
		return bug;
	}

	[Fact]
	public void BetterBugHoleReleasesEachWavesBugsThenCloses()
	{
		BetterBugHole hole = Make<BetterBugHole>();
		hole.bugs = new[] { Bug("Ant"), Bug("Wasp") };
		hole.maxBugsPerWave = 2;
		hole.delayBetweenBugs = 1;
		hole.randomLocation = new Vector3(4, 2, 4);
		hole.setFlagOfBugsTo = "";
		Run(3);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ant"));
		hole.Activate();
		// Twenty frames make two seconds, with one second between bugs.
		Run(20);
		GameObject[] ants = GameObject.FindGameObjectsWithTag("Ant");
		Assert.Equal(2, ants.Length);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Wasp").Length);
		// A randomLocation of (4, 2, 4) keeps x within half its width around the hole and y
		// between 0 and 2.
		Assert.InRange(ants[0].transform.position.x, -2, 2);
		Assert.InRange(ants[0].transform.position.y, 0, 2);
		Assert.False(hole.holeIsOpen);
	}

	[Fact]
	public void BugholeOpensOnWaveActivateAndSpawnsItsTaggedBugs()
	{
		bughole hole = Make<bughole>();
		hole.bug = Engine.Prefab("Bug");
		hole.bug.AddComponent<BuzzBot>().enemyTag = "Enemy";
		hole.bug.AddComponent<Animation>();
		hole.totalBugs = 2;
		hole.nextBugIn = 1;
		hole.ventSmoke = Bug("Smoke");
		hole.droller = Bug("Droller");
		hole.bugCounter = hole.gameObject.AddComponent<GUIText>();
		hole.changeFlagToEnemy = true;
		Run();
		// RequireReceiver makes the call fail if bughole has no WaveActivate method.
		hole.SendMessage("WaveActivate", 1, SendMessageOptions.RequireReceiver);
		Assert.True(hole.holeIsOpen);
		Run(2);
		Assert.Equal(1, hole.status);
		// changeFlagToEnemy turns the spawned bug's enemy tag from "Enemy" to "Player".
		Assert.Equal("Player", GameObject.FindWithTag("Enemy").GetComponent<BuzzBot>().enemyTag);
		Run(6);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Smoke").Length);
		Assert.Equal("Bugs: 1", hole.bugCounter.text);
		foreach (GameObject bug in GameObject.FindGameObjectsWithTag("Enemy"))
			Object.Destroy(bug);
		// Once its bugs are destroyed, the hole reaches status 2 and drops its tag.
		Run(6);
		Assert.Equal(2, hole.status);
		Assert.Equal("Untagged", hole.tag);
		Run(70);
		Assert.Null(GameObject.FindWithTag("Droller"));
	}

	[Fact]
	public void BugholeStaysShutWhileEnemiesLiveOrWhenOnlyWavesMayOpenIt()
	{
		bughole hole = Box(0, 0, 0, 2).gameObject.AddComponent<bughole>();
		hole.GetComponent<BoxCollider>().isTrigger = true;
		hole.onlyWaveActivates = true;
		BoxCollider visitor = Box(5, 0, 0);
		// The visitor starts outside the trigger and is moved in, so each check sees a fresh
		// entry.
		Run();
		visitor.transform.position = Vector3.zero;
		Run();
		Assert.False(hole.holeIsOpen);
		hole.onlyWaveActivates = false;
		GameObject enemy = Make("Enemy", tag: "Enemy");
		visitor.transform.position = new Vector3(5, 0, 0);
		Run();
		visitor.transform.position = Vector3.zero;
		Run();
		Assert.False(hole.holeIsOpen);
		Object.Destroy(enemy);
		visitor.transform.position = new Vector3(5, 0, 0);
		Run();
		visitor.transform.position = Vector3.zero;
		Run();
		Assert.True(hole.holeIsOpen);
	}

	[Fact]
	public void SpawnCopiesItsThingEverySpawnTimeAtARandomHeight()
	{
		Spawn spawn = Make<Spawn>(3, 0, 7);
		spawn.spawnTime = 1;
		spawn.theThing = Bug("Thing");
		// 2.5 seconds with a spawnTime of 1 gives three copies.
		Run(25);
		GameObject[] things = GameObject.FindGameObjectsWithTag("Thing");
		Assert.Equal(3, things.Length);
		Assert.Equal(3, things[0].transform.position.x);
		Assert.Equal(7, things[0].transform.position.z);
		Assert.InRange(things[0].transform.position.y, -10, 9);
	}

	[Fact]
	public void GhostVanishesAfterItsTimeOutKeepingItsChildren()
	{
		Ghost ghost = Make<Ghost>();
		ghost.detachChildren = true;
		GameObject child = Make("Child");
		child.transform.parent = ghost.transform;
		// The ghost is still present after 0.9 seconds and gone after 1.2 seconds.
		Run(9);
		Assert.True(ghost);
		Run(3);
		Assert.False(ghost);
		Assert.True(child);
	}

	[Fact]
	public void GhostFadesOutThenGoes()
	{
		Ghost ghost = Make<Ghost>();
		ghost.fadeOut = Make("Sprite");
		ghost.fadeOut.AddComponent<Renderer>();
		// After 1.5 seconds the sprite's alpha is between 0.8 and 0.9.
		Run(15);
		Assert.InRange(ghost.fadeOut.renderer.material.color.a, 0.8f, 0.9f);
		Run(40);
		Assert.False(ghost);
	}
}
