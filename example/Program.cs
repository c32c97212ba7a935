// The start: plays the host for the game's scripts on the engine stand-in of stubs/ (not the
// engine). It builds the main menu, types a menu line, loads a small flight level of the real
// scripts, fires at the wave's enemy until it dies and lets the brain open the next wave.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static GenericProjectileWeapon weapon;
	static GameBrain brain;
	static PlayMusic music;

	static GameObject Make(string name, string tag, Vector3 position, Transform parent = null)
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = position;
		o.transform.parent = parent;
		return o;
	}

	static T Box<T>(GameObject o, float size) where T : Component
	{
		o.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return o.AddComponent<T>();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(0.05f);
	}

	static void Press(string key)
	{
		Engine.SetKey(key, true);
		Frames(1);
		Engine.SetKey(key, false);
	}

	static void Report(string step)
	{
		AudioSource track = music ? music.currentAudioPiece : null;
		Console.WriteLine("[" + step + "] drawn: " + string.Join(" | ", Engine.Drawn.Where(d => d.text != null).Select(d => d.text))
			+ (weapon ? "; ammo " + weapon.myGuiText.text : "") + (track ? "; music " + track.name : "")
			+ "; levels loaded: " + string.Join(",", Engine.LevelLoads));
	}

	// The main menu scene as the engine would load it.
	static void MainMenu()
	{
		Make("Main Camera", "MainCamera", Vector3.zero).AddComponent<Camera>();
		GameObject menu = Make(" Brain", "Untagged", Vector3.zero);
		brain = menu.AddComponent<GameBrain>();
		brain.isMainMenu = true;
		brain.talkNoise = menu.AddComponent<AudioSource>();
	}

	// Level 1: the vehicle with its brain, shield and missile launcher, a chase camera, the music,
	// the ground, an enemy bug as the first wave and a bughole as the next.
	static void FlightLevel(int level)
	{
		GameObject ground = Make("Ground", "Untagged", new Vector3(0, -20, 0));
		ground.layer = 8;
		ground.AddComponent<BoxCollider>().size = new Vector3(500, 1, 500);
		GameObject vehicle = Make("Griffon", "Player", Vector3.zero);
		brain = Box<GameBrain>(vehicle, 2);
		brain.Griffon = vehicle;
		brain.autoWake = true;
		Shield shield = vehicle.AddComponent<Shield>();
		vehicle.AddComponent<Renderer>();
		shield.shieldLevel = vehicle.AddComponent<GUITexture>();
		shield.fly = vehicle.AddComponent<Fly>();

		GameObject camera = Make("Main Camera", "MainCamera", new Vector3(0, 3, -3));
		camera.AddComponent<Camera>();
		shield.followCam = camera.AddComponent<followAircraft>();
		shield.followCam.mytarget = vehicle.transform;
		shield.plotControl = Make(" Brain", "Untagged", Vector3.zero).AddComponent<PlotControl>();
		shield.plotControl.startingText = "Level 1: clear the bugs.";

		GameObject tracks = Make(" LevelMusic", "Untagged", Vector3.zero);
		music = tracks.AddComponent<PlayMusic>();
		music.Gameplay = Make("Hunt track", "Untagged", Vector3.zero, tracks.transform);
		music.Success = Make("Wave track", "Untagged", Vector3.zero, tracks.transform);
		music.Gameplay.AddComponent<AudioSource>();
		music.Success.AddComponent<AudioSource>();

		GameObject missile = Engine.Prefab("Missile");
		missile m = missile.AddComponent<missile>();
		m.speed = 60;
		m.slayerMask = new LayerMask { value = 1 << 9 };
		weapon = Make("Launcher", "Player", new Vector3(0, 0, 2), vehicle.transform).AddComponent<GenericProjectileWeapon>();
		weapon.weaponType = "Missile";
		weapon.projectilesRemaining = 12;
		weapon.timeBetweenShots = 0.5f;
		weapon.prefabProjectile = missile;
		weapon.myGuiText = weapon.gameObject.AddComponent<GUIText>();

		GameObject bug = Make("Bug", "Enemy", new Vector3(0, 0, 30));
		bug.layer = 9;
		HitPointDamage damage = Box<HitPointDamage>(bug, 2);
		damage.hitPoints = 20;
		damage.mind = brain;
		damage.queueTextLine = 3;
		bug.AddComponent<BuzzBot>().groundLayer = new LayerMask { value = 1 << ground.layer };
		bug.AddComponent<Animation>();
		bughole hole = Make("Bughole", "Untagged", new Vector3(20, 0, 40)).AddComponent<bughole>();
		hole.bug = Engine.Prefab("Bug");
		hole.totalBugs = 2;
		hole.nextBugIn = 5;
		brain.waves = new[] { bug, hole.gameObject };
		brain.finalScene = Make("Final scene", "Untagged", Vector3.zero);
	}

	static void Main()
	{
		Engine.Clear();
		Engine.LevelLoader = FlightLevel;
		MainMenu();
		Frames(2);
		Press("2");
		for (int i = 0; brain.typing && i < 10; i++)
		{
			Console.WriteLine("typing: " + brain.wordsSoFar);
			Frames(1);
		}
		Report("main menu, 2 pressed");
		Press("1");
		Frames(2);
		Report("level 1 loaded");
		GameObject bug = GameObject.FindWithTag("Enemy");
		while (bug)
		{
			weapon.Fire();
			Frames(1);
		}
		Report("bug down");
		Frames(120);
		Report("next wave");
		Console.WriteLine("bugs out of the next wave: " + GameObject.FindGameObjectsWithTag("Enemy").Length
			+ "; fuel " + brain.currentFuelLevel() + " of " + brain.currentExperienceLevel());
	}
}
