/*
 * Checks the level brain in the scene harness. Each test builds a Player-tagged object that holds
 * a GameBrain, runs frames and presses keys. It then reads the brain's mission text and dialogue
 * queue, the drawn texts, the time scale, the fuel gauge, the music tracks, and the level loads,
 * opened links and quits that Engine records. Brain and Music build the shared setup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelBrainTests : Scene
{
	// A level brain that loads Plot1, on its vehicle unless it is a menu or dialogue level.
	static GameBrain Brain(bool vehicle = true)
	{
		GameObject o = Make("Griffon", tag: "Player");
		GameBrain brain = o.AddComponent<GameBrain>();
		// The brain's talkNoise is set to an AudioSource on the same object, so it is never left
		// unset.
		brain.talkNoise = o.AddComponent<AudioSource>();
		if (vehicle)
			brain.Griffon = o;
		return brain;
	}

	internal static PlayMusic Music()
	{
		PlayMusic music = Make(" LevelMusic").AddComponent<PlayMusic>();
		music.Gameplay = Make("Gameplay");
		music.Death = Make("Death");
		music.Success = Make("Success");
		// Each track needs its own AudioSource, because audio is a GetComponent lookup and the
		// tests read audio.isPlaying on it.
		foreach (GameObject track in new[] { music.Gameplay, music.Death, music.Success })
			track.AddComponent<AudioSource>();
		return music;
	}

	[Fact]
	public void MainMenuKeysStartTypeOpenTheShopAndQuit()
	{
		GameBrain brain = Brain(false);
		brain.isMainMenu = true;
		Run();
		// Keys 2 and 8 each set a mission line and queue the line after it: 95 with 96, then 113
		// with 114.
		Press("2");
		Assert.Equal("Plot line 95.", brain.fullMissionString);
		Assert.Equal("Plot line 96.\n", brain.currentDialogQueue);
		Press("8");
		Assert.Equal("Plot line 113.", brain.fullMissionString);
		Assert.Equal("Plot line 114.\n", brain.currentDialogQueue);
		// Of the next four keys, two load levels, 2 and then 1, one opens a link containing Buy,
		// and one quits. The menu leaves the cursor hidden and locked.
		Press("9");
		Press("0");
		Press("q");
		Press("1");
		Assert.Equal(new[] { 2, 1 }, Engine.LevelLoads);
		Assert.Contains("Buy", Engine.OpenedURLs.Single());
		Assert.Equal(1, Engine.Quits);
		Assert.False(Screen.showCursor);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void MissionTextIsTypedAndQueuedLinesFollowEveryTalkingDuration()
	{
		GameBrain brain = Brain();
		Run();
		brain.setCurrentMissionLine(5);
		// After one frame only Plot is shown; three more frames complete the line, and the skip
		// hint is drawn.
		Run();
		Assert.Equal("Plot", brain.wordsSoFar);
		Run(3);
		Assert.Equal("Plot line 5.", brain.wordsSoFar);
		Assert.Contains("(hit return to skip)", Texts());
		brain.addLineToQueue(7);
		brain.addLineToQueue(13);
		brain.addToQueue("Extra");
		Run(41);
		Assert.Equal("Plot line 7.", brain.fullMissionString);
		Run(60);
		Assert.Equal("Plot line 13.", brain.fullMissionString);
		Run(40);
		Assert.Equal("Extra", brain.fullMissionString);
		Assert.Equal("", brain.currentDialogQueue);
		// The first return hides the Extra text, and the second return draws it again.
		Press("return");
		Assert.DoesNotContain("Extra", Texts());
		Press("return");
		Assert.Contains("Extra", Texts());
		// clearQueue drops a line that was queued but not yet shown.
		brain.addToQueue("Gone");
		brain.clearQueue();
		Assert.Equal("", brain.currentDialogQueue);
	}

	[Fact]
	public void QueueTakesEachLineOnceOutsideTheMenuAndIgnoresZeroAndLinesPastTheEnd()
	{
		GameBrain brain = Brain();
		Run();
		brain.addLineToQueue(0);
		brain.addLineToQueue(500);
		Assert.Equal("", brain.currentDialogQueue);
		brain.addLineToQueue(3);
		brain.addLineToQueue(13);
		brain.addLineToQueue(3);
		brain.addLineToQueue(501);
		Assert.Equal("Plot line 3.\nPlot line 13.\n", brain.currentDialogQueue);
	}

	[Fact]
	public void RantStopsTimeAndReturnWalksItsLines()
	{
		GameBrain brain = Brain();
		Run();
		brain.Rant(3, 4);
		Run();
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Plot line 3.", Texts());
		Press("return");
		Assert.Contains("Plot line 4.", Texts());
		Press("return");
		Assert.False(brain.isRanting);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AchievementStopsTimeUntilReturn()
	{
		GameBrain brain = Brain();
		brain.AchievementImage = Make("Trophy");
		Run();
		// The achievement text shows with time stopped. Return ends it, hides the image through
		// SetActive and restores the time scale.
		brain.showAchievement(1);
		Run();
		Assert.Contains("Achievement 1: first bug down.", Texts());
		Assert.Equal(0, Time.timeScale);
		Press("return");
		Assert.False(brain.achieving);
		Assert.False(brain.AchievementImage.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FuelGaugeAndLabelsFollowFuelAndExperience()
	{
		GameBrain brain = Brain();
		brain.FuelLevel = brain.gameObject.AddComponent<GUITexture>();
		brain.crosshairs = Make("Crosshairs");
		brain.crosshairs.SetActive(false);
		// wakeUp shows the crosshairs that were hidden just above.
		brain.wakeUp();
		Assert.True(brain.crosshairs.activeSelf);
		Assert.Equal(0.05f, brain.currentRefuelRate());
		brain.depleteFuel(500);
		// The gauge is 256 pixels high at the full 1000 fuel, so 500 left gives 256 * 500 / 1000 =
		// 128.
		Assert.Equal(128, brain.FuelLevel.pixelInset.height);
		// One refuel step adds the rate checked above: 500 + 0.05 = 500.05.
		brain.addFuel();
		Assert.Equal(500.05f, brain.currentFuelLevel(), 3);
		brain.maxOutFuel();
		Assert.Equal(256, brain.FuelLevel.pixelInset.height);
		brain.setZoomLevel("Zoom: 2x");
		Run();
		Assert.Contains("Zoom: 2x", Texts());
		Assert.Contains("1000/1000", Texts());
		// Ten presses of c bring experience to 1000, and the eleventh shows 1100/1100.
		for (int i = 0; i < 10; i++)
			Press("c");
		Assert.Equal(1000, brain.currentExperienceLevel());
		Press("c");
		Assert.Contains("1100/1100", Texts());
	}

	[Fact]
	public void WavesOpenWhenNoEnemyIsLeftThenTheFinalScene()
	{
		GameBrain brain = Brain();
		PlayMusic music = Music();
		brain.levelOutTestDuration = 1;
		GameObject enemy = Make("Bug", tag: "Enemy");
		bughole wave = Make<bughole>(), final = Make<bughole>();
		// The plain Skipped object sits between the enemy wave and the bughole wave, and
		// currentWave still reaches 3 after the final scene opens.
		brain.waves = new[] { enemy, Make("Skipped"), wave.gameObject };
		brain.finalScene = final.gameObject;
		Run(5);
		// Key b starts the waves at wave 1.
		Press("b");
		Assert.Equal(1, brain.currentWave);
		// Destroying the only Enemy-tagged object lets the bughole wave open with the Success
		// track. The Gameplay track is playing again once the final scene has opened.
		Object.Destroy(enemy);
		Run(12);
		Assert.True(wave.holeIsOpen);
		Assert.True(music.Success.audio.isPlaying);
		Run(80);
		Assert.True(final.holeIsOpen);
		Assert.Equal(3, brain.currentWave);
		Assert.True(music.Gameplay.audio.isPlaying);
	}

	[Fact]
	public void RunningOutOfFuelTypesADeathLineAndReloadsTheLevel()
	{
		GameBrain brain = Brain();
		PlayMusic music = Music();
		Run();
		// 1001 is more than the 1000 a full tank holds, so the Death track plays and a death line
		// is typed, which setCurrentMission then cannot replace.
		brain.depleteFuel(1001);
		Assert.True(music.Death.audio.isPlaying);
		Assert.StartsWith("Death line", brain.fullMissionString);
		brain.setCurrentMission("Later");
		Assert.StartsWith("Death line", brain.fullMissionString);
		// The reload to level 0 comes between 75 and 85 frames after the death.
		Run(75);
		Assert.Empty(Engine.LevelLoads);
		Run(10);
		Assert.Equal(new[] { 0 }, Engine.LevelLoads);
	}

	[Fact]
	public void PokeDropsAPrizeAboutHalfTheTime()
	{
		GameBrain brain = Brain();
		brain.Prizes = new[] { Engine.Prefab("Prize") };
		brain.Prizes[0].tag = "Prize";
		// At half the time, forty pokes give 20 prizes on average. The range of 10 to 30 allows
		// for chance, and only live Prize-tagged objects are counted.
		for (int i = 0; i < 40; i++)
			brain.Poke(new Vector3(1, 2, 3));
		GameObject[] prizes = GameObject.FindGameObjectsWithTag("Prize");
		Assert.InRange(prizes.Length, 10, 30);
		Assert.Equal(new Vector3(1, 2, 3), prizes[0].transform.position);
	}

	[Fact]
	public void ReturnInADialogueLevelSkipsAhead()
	{
		GameBrain brain = Brain(false);
		// Return in a level without Griffon skips ahead. It sets the skip message, activates
		// skipAheadObject and moves the LROI flybot to index 1 of its targetList.
		brain.skipAheadNumber = 1;
		Spinner skip = Make<Spinner>();
		skip.isActive = false;
		brain.skipAheadObject = skip.gameObject;
		flybot drone = Make<flybot>();
		drone.name = "LROI";
		// All six sounds are set to one AudioSource on the drone.
		drone.tSound1 = drone.tSound2 = drone.tSound3 = drone.tSound4 = drone.tSound5 = drone.tSound6 = drone.gameObject.AddComponent<AudioSource>();
		drone.targetList = new[] { Make("First", 0, 0, 10, "Player"), Make("Second", 0, 0, 20, "Player") };
		Run();
		Press("return");
		Assert.Equal("Hold your horses, we're skipping ahead already...", brain.fullMissionString);
		Assert.True(skip.isActive);
		Assert.Equal(1, drone.currentTargetInList);
		Assert.Equal(drone.targetList[1], drone.target);
	}

	[Fact]
	public void InGameMenuFreesTheCursorAndTakesQuitAndEscape()
	{
		GameBrain brain = Brain();
		Run();
		Screen.showCursor = false;
		Screen.lockCursor = true;
		// Opening the menu frees the cursor. Escape closes the menu and locks the cursor again,
		// and q pressed in the menu quits.
		brain.activateInGameMenu();
		Assert.True(Screen.showCursor);
		Assert.False(Screen.lockCursor);
		Press("escape");
		Assert.False(brain.inGameMenuActive);
		Assert.True(Screen.lockCursor);
		brain.activateInGameMenu();
		Press("q");
		Assert.Equal(1, Engine.Quits);
	}

	[Fact]
	public void WeaponReportsLowerTheMissileCount()
	{
		GameBrain brain = Brain();
		brain.missileCount = 3;
		GenericProjectileWeapon gun = WeaponTests.Gun("Torrent", 5);
		// The gun hangs under the brain's transform, and one shot from it takes a missile off the
		// brain's count, from 3 to 2.
		gun.transform.parent = brain.transform;
		Run();
		gun.Fire();
		Assert.Equal(2, brain.missileCount);
	}
}
