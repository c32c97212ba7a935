/*
 * Checks the movement and display behaviours frame by frame in the scene harness. Each test places
 * objects and box colliders, sets a few fields, runs frames, and reads back positions, angles,
 * targets, flags and component state. Boxes on layer 8 serve as ground for behaviours given the
 * mask 1 << 8. Other boxes stand between two objects to block line of sight until they are
 * destroyed. Bot, Ground, Drone and Waypoint build the shared setups.
 */
using UnityEngine;
using Xunit;

public class MovementTests : Scene
{
	[Fact]
	public void BobGoesDownToMinHeightThenUpToMaxHeight()
	{
		// A box of size 2 at the origin has its top at y 1.
		Box(0, 0, 0, 2, layer: 8);
		Bob bob = Make<Bob>(0, 5, 0);
		bob.layerMask = Mask(1 << 8);
		bob.minHeight = 3;
		bob.maxHeight = 6;
		// Going up at y 4, which is the min height of 3 above the box top; later going down at y
		// 7, the max height of 6 above it.
		Run(3);
		Assert.False(bob.goingDown);
		Assert.Equal(4, bob.transform.position.y, 3);
		Run(5);
		Assert.True(bob.goingDown);
		Assert.Equal(7, bob.transform.position.y, 3);
	}

	static BuzzBot Bot()
	{
		BuzzBot bot = Make<BuzzBot>(0, 5, 0, "Enemy");
		// The bot gets an Animation, because its animation property is a GetComponent lookup that
		// the tests read.
		bot.gameObject.AddComponent<Animation>();
		// Unfrozen, so the bot moves without first seeing its target.
		bot.freezeUntilVisible = false;
		bot.groundLayer = Mask(1 << 8);
		return bot;
	}

	// Flat ground on layer 8 with its top at y 0.
	static void Ground() { Box(0, -50, 0, 100, layer: 8); }

	[Fact]
	public void BuzzBotHuntsTheNearestPlayerInRangeBobbingAndPassesItToItsCamera()
	{
		Ground();
		BuzzBot bot = Bot();
		bot.passAlongTarget = Make<TripodCam>();
		// Near is 30 away, Far 60 and Beyond 150. The bot takes Near, passes it to its TripodCam,
		// and within six frames has reached z 9 to 10.1, bobbing up to y 7.
		GameObject near = Make("Near", 0, 5, 30, "Player");
		Make("Far", 0, 5, -60, "Player");
		Make("Beyond", 0, 5, 150, "Player");
		Run(6);
		Assert.Equal(near, bot.target);
		Assert.Equal(near, bot.passAlongTarget.target);
		Assert.InRange(bot.transform.position.z, 9, 10.1f);
		Assert.Equal(7, bot.transform.position.y, 3);
	}

	[Fact]
	public void BuzzBotGoesHomeWithNoPlayerInRangeAndStopsBeforeGroundAhead()
	{
		// A size-4 box at z 8 spans z 6 to 10 and y 3 to 7. That puts it between the bot at z 0
		// and home at z 20, both at y 5, so the bot keeps z 0.
		Box(0, 5, 8, 4, layer: 8);
		BuzzBot bot = Bot();
		bot.bobs = false;
		bot.goHomeToHere = Make("Home", 0, 5, 20);
		// Beyond is out of range, so the bot targets home instead.
		Make("Beyond", 0, 5, 150, "Player");
		Run(5);
		Assert.Equal(bot.goHomeToHere, bot.target);
		Assert.Equal(0, bot.transform.position.z);
	}

	[Fact]
	public void BuzzBotStaysFrozenUntilItCanSeeItsTarget()
	{
		BuzzBot bot = Bot();
		bot.freezeUntilVisible = true;
		// The Player box at z 20 is behind the wall at z 10. While the wall stands, the bot stays
		// frozen at z 0.
		Box(0, 5, 20, 2, "Player");
		BoxCollider wall = Box(0, 5, 10, 2);
		Run(15);
		Assert.True(bot.frozen);
		Assert.Equal(0, bot.transform.position.z);
		Object.Destroy(wall);
		Run(12);
		Assert.False(bot.frozen);
		Assert.True(bot.transform.position.z > 0);
	}

	[Fact]
	public void BuzzBotHissesAndLungesInChallengeRangeThenStrikesAndRetreats()
	{
		BuzzBot bot = Bot();
		bot.gameObject.AddComponent<AudioSource>();
		bot.soundEffectSpent = false;
		// The player at z 8 is farther than the attack distance of 3 but close enough for the hiss
		// and the Attack animation, and bobbing stops.
		bot.attackDistance = 3;
		bot.projectile = Engine.Prefab("Spit");
		bot.projectile.tag = "Spit";
		bot.gun = WeaponTests.Gun("", 5);
		bot.waitTime = 1.5f;
		Make("Player", 0, 5, 8, "Player");
		Run(2);
		Assert.True(bot.hissSound.isPlaying);
		Assert.True(bot.animation.IsPlaying("Attack"));
		Assert.False(bot.bobs);
		// Two frames later the bot has struck: a Spit copy exists, the gun is down from 5 to 4,
		// and the bot retreats. The retreat is over within 16 more frames.
		Run(2);
		Assert.True(bot.runAway);
		Assert.NotNull(GameObject.FindWithTag("Spit"));
		Assert.Equal(4, bot.gun.projectilesRemaining);
		Run(16);
		Assert.False(bot.runAway);
	}

	[Fact]
	public void ResetTagsTakesTheRootsSide()
	{
		GameObject root = Make("Root", tag: "Player");
		BuzzBot bot = Make<BuzzBot>();
		flybot drone = Make<flybot>();
		TripodCam cam = Make<TripodCam>();
		foreach (Component c in new Component[] { bot, drone, cam })
			c.transform.parent = root.transform;
		// Each child takes the root's tag and the other side as its enemyTag. Once the root turns
		// Enemy, each enemyTag becomes Player.
		root.BroadcastMessage("resetTags", SendMessageOptions.RequireReceiver);
		Assert.Equal("PlayerPlayerPlayer", bot.tag + drone.tag + cam.tag);
		Assert.Equal("EnemyEnemyEnemy", bot.enemyTag + drone.enemyTag + cam.enemyTag);
		root.tag = "Enemy";
		root.BroadcastMessage("resetTags", SendMessageOptions.RequireReceiver);
		Assert.Equal("PlayerPlayerPlayer", bot.enemyTag + drone.enemyTag + cam.enemyTag);
	}

	static flybot Drone()
	{
		flybot drone = Make<flybot>();
		drone.freezeUntilVisible = false;
		drone.bobs = false;
		drone.smooth = 10;
		drone.forwardSpeed = 10;
		return drone;
	}

	static GoNextTarget Waypoint(string name, float z)
	{
		// Each waypoint starts inactive and Player-tagged; switchTag Done is the tag it shows once
		// activated.
		GoNextTarget point = Make<GoNextTarget>(0, 0, z, "Player");
		point.name = name;
		point.isActive = false;
		point.switchTag = "Done";
		return point;
	}

	[Fact]
	public void FlybotFlysItsWaypointsActivatingAndWaitingAtEach()
	{
		flybot drone = Drone();
		drone.stopDistance = 2;
		drone.waitTime = 1;
		GoNextTarget first = Waypoint("First", 10), second = Waypoint("Second", 20);
		drone.targetList = new[] { first.gameObject, second.gameObject };
		// Within 12 frames the drone reaches the first waypoint, 10 ahead with stop distance 2,
		// activates it and retags it Done.
		Run(12);
		Assert.True(first.isActive);
		Assert.Equal("Done", first.tag);
		Assert.False(second.isActive);
		// During the one-second wait the drone already targets the second waypoint but holds its
		// z.
		float z = drone.transform.position.z;
		Run(5);
		Assert.Equal(second.gameObject, drone.target);
		Assert.Equal(z, drone.transform.position.z);
		Run(20);
		Assert.True(second.isActive);
	}

	[Fact]
	public void FlybotFiresOnlyWithinTwentyDegreesOnceItCanSee()
	{
		flybot drone = Drone();
		drone.freezeUntilVisible = true;
		drone.smooth = 0;
		drone.autoFireDistance = 50;
		drone.gun = WeaponTests.Gun("", 20);
		drone.target = Make("Craft", 0, 1, 10, "Player");
		// The Rigidbody makes a ray that hits the child box report the craft's transform as the
		// hit.
		drone.target.AddComponent<Rigidbody>();
		Box(0, 1, 10).transform.parent = drone.target.transform;
		// The wall at z 6 lies between the drone at the origin and the craft at z 10, all at the
		// same height, so no shot is fired while it stands.
		BoxCollider wall = Box(0, 1, 6);
		Run(5);
		Assert.Equal(20, drone.gun.projectilesRemaining);
		Object.Destroy(wall);
		Run(8);
		Assert.False(drone.frozen);
		// Once the wall is gone the drone fires two shots, 20 down to 18.
		Assert.Equal(18, drone.gun.projectilesRemaining);
		// At z -10 the craft is behind the drone, outside twenty degrees, so the count stays 18.
		drone.target.transform.position = new Vector3(0, 1, -10);
		Run(3);
		Assert.Equal(18, drone.gun.projectilesRemaining);
	}

	[Fact]
	public void FlybotZapsAZapWaypointWithALaserForTwoSeconds()
	{
		flybot drone = Drone();
		drone.stopDistance = 20;
		drone.activationStreamPrefab = Engine.Prefab("Laser");
		drone.activationStreamPrefab.AddComponent<LineRenderer>();
		drone.targetList = new[] { Waypoint("Zap", 10).gameObject };
		Run(2);
		// The laser ends at the Zap waypoint with start width 0.1. Within 21 more frames it has
		// stopped, and its end point is back at zero.
		Assert.Equal(new Vector3(0, 0, 10), drone.currentStream.positions[1]);
		Assert.Equal(0.1f, drone.currentStream.startWidth);
		Run(21);
		Assert.Equal(Vector3.zero, drone.currentStream.positions[1]);
	}

	[Fact]
	public void AnEnemyFlybotPausesAndDropsItsProjectile()
	{
		flybot drone = Drone();
		drone.tag = "Enemy";
		drone.stopDistance = 20;
		drone.projectile = Engine.Prefab("Bomb");
		drone.projectile.tag = "Bomb";
		Make("Player", 0, 0, 10, "Player");
		Run(3);
		// The bomb copy appears at z 5, halfway to the player at z 10, and stopUntil falls between
		// 2.2 and 6.3.
		Assert.Equal(new Vector3(0, 0, 5), GameObject.FindWithTag("Bomb").transform.position);
		Assert.InRange(drone.stopUntil, 2.2f, 6.3f);
	}

	[Fact]
	public void TripodCamEasesTowardTheNearestVisiblePlayer()
	{
		TripodCam cam = Make<TripodCam>();
		cam.smooth = 5;
		GameObject player = Box(10, 0, 10, 1, "Player").gameObject;
		Box(-10, 0, 10, 1, "Player");
		Box(-5, 0, 5, 1);
		// The box at (-5, 0, 5) hides the player at (-10, 0, 10). The box at (5, 0, 5) also lies
		// on the line to (10, 0, 10), but it is on layer 2, which default rays skip, so that
		// player stays visible.
		Box(5, 0, 5, 1, layer: 2);
		Run();
		Assert.Equal(player, cam.target);
		Assert.InRange(cam.transform.eulerAngles.y, 20, 25);
		Run(30);
		// Yaw toward (10, 0, 10) from the origin is atan2(10, 10) = 45 degrees, and watching
		// backwards adds 180 to give 225.
		Assert.Equal(45, cam.transform.eulerAngles.y, 1);
		cam.watchBackwards = true;
		Run(30);
		Assert.Equal(225, cam.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void TripodCamZoomsOutThenInAndJittersWhileFloating()
	{
		TripodCam cam = Make<TripodCam>();
		cam.myCamera = cam.gameObject.AddComponent<Camera>();
		for (int i = 0; i < 121; i++)
			cam.updateTransitionFOV();
		Assert.Equal(120, cam.myCamera.fieldOfView);
		Assert.False(cam.zoomOut);
		for (int i = 0; i < 181; i++)
			cam.updateTransitionFOV();
		Assert.Equal(30, cam.myCamera.fieldOfView);
		Assert.True(cam.zoomOut);
		// Floating gives a nonzero errorOffset. After floating stops and the offset is cleared,
		// ten frames leave it at zero.
		cam.setFloatingCamera(true);
		Run();
		Assert.NotEqual(Vector3.zero, cam.errorOffset);
		cam.setFloatingCamera(false);
		cam.errorOffset = Vector3.zero;
		Run(10);
		Assert.Equal(Vector3.zero, cam.errorOffset);
	}

	[Fact]
	public void TripodCamDropsATargetOfAnotherTagAndResetsWhenEmpty()
	{
		TripodCam cam = Make<TripodCam>();
		cam.smooth = 5;
		cam.resetWhenEmpty = true;
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject other = Make("Other", 0, 0, 10);
		// Other is untagged rather than Player, so the cam drops it on the first frame. With
		// resetWhenEmpty, the cam then turns from yaw 90 back to identity.
		cam.setTarget(other);
		Run();
		Assert.Null(cam.target);
		Run(40);
		Assert.Equal(0, Quaternion.Angle(Quaternion.identity, cam.transform.rotation), 1);
		GameObject unseen = Make("Unseen", 0, 0, 10, "Player");
		// Unseen is taken as the target only once XRayVision is on.
		cam.XRayVision = true;
		Run();
		Assert.Equal(unseen, cam.target);
	}

	[Fact]
	public void FollowCameraEasesBehindAndAboveItsCraftAndOnlyLooksOnceDead()
	{
		GameObject craft = Make("Craft", 0, 0, 0);
		followAircraft cam = Make<followAircraft>(0, 10, -20);
		cam.mytarget = craft.transform;
		// After 60 frames the camera rests 3 above and 3 behind the craft at the origin, pitched
		// down atan(3 / 3) = 45 degrees.
		Run(60);
		Assert.True(Vector3.Distance(new Vector3(0, 3, -3), cam.transform.position) < 0.01f);
		Assert.Equal(45, cam.transform.eulerAngles.x, 0);
		// Once dead, the camera holds its place and only turns to face the craft, which has moved
		// 10 along x.
		cam.isDead = true;
		craft.transform.position = new Vector3(10, 0, 0);
		Run();
		Assert.True(Vector3.Distance(new Vector3(0, 3, -3), cam.transform.position) < 0.01f);
		Assert.True(Vector3.Angle(cam.transform.forward, craft.transform.position - cam.transform.position) < 0.1f);
	}

	[Fact]
	public void GoNextTargetHeadsForTheNearestTrackPointAheadAndStopsNearEnemies()
	{
		GoNextTarget car = Make<GoNextTarget>();
		car.speed = 1;
		car.enemyTag = "Enemy";
		car.switchTag = "Racer";
		// Of the track points at z -20, 5, 30 and 60, the car heads for the one at 30, passing
		// over the close one at 5 and the one behind.
		Make("Behind", 0, 0, -20, "Track");
		Make("Close", 0, 0, 5, "Track");
		GameObject next = Make("Next", 0, 0, 30, "Track");
		Make("Later", 0, 0, 60, "Track");
		Run(3);
		Assert.Equal(next, car.myTarget);
		Assert.Equal(3, car.transform.position.z, 3);
		// An Enemy 4 ahead of the car at z 3 keeps it there.
		Make("Enemy", 0, 0, 7, "Enemy");
		Run(3);
		Assert.Equal(3, car.transform.position.z, 3);
		car.Activate();
		Assert.Equal("Racer", car.tag);
	}

	[Fact]
	public void GoOneWaySpeedsUpStopsNearItsTagAndTogglesOnActivate()
	{
		GoOneWay mover = Make<GoOneWay>();
		mover.speed = 10;
		mover.whichWay = new Vector3(1, 0, 0);
		mover.switchTag = "Moving";
		GameObject stop = Make("Enemy", 10, 0, 0, "Enemy");
		// After five frames the mover is at half of speed 10 and x 1.5. It later stops about 5
		// short of the Enemy at x 10.
		Run(5);
		Assert.Equal(5, mover.currentSpeed, 3);
		Assert.Equal(1.5f, mover.transform.position.x, 3);
		Run(20);
		Assert.InRange(mover.transform.position.x, 4.5f, 5.5f);
		// Each Activate switches the tag: the first call leaves Untagged, the second gives
		// switchTag.
		mover.Activate();
		Assert.Equal("Untagged", mover.tag);
		mover.Activate();
		Assert.Equal("Moving", mover.tag);
	}

	[Fact]
	public void BadGuyDriftsTowardMinusZAndDiesOnItsTimer()
	{
		BadGuyFlightControls bad = Make<BadGuyFlightControls>();
		bad.dieTimer = 1;
		// In five frames the bad guy drifts 0.25 toward -z. By twelve frames its one-second timer
		// has destroyed it, and a destroyed object tests false.
		Run(5);
		Assert.Equal(-0.25f, bad.transform.position.z, 3);
		Run(7);
		Assert.False(bad);
	}

	[Fact]
	public void AxesMoveAndTiltTheCraftThenItEasesBack()
	{
		c craft = Make<c>();
		// With both axes at 1 for one frame, the craft rises 0.05, moves 0.05 toward -z and takes
		// the pitch and yaw checked. With the axes back at 0 it eases back to level and yaw 0.
		Engine.SetAxis("Vertical", 1);
		Engine.SetAxis("Horizontal", 1);
		Run();
		Assert.Equal(0.05f, craft.transform.position.y, 3);
		Assert.Equal(-0.05f, craft.transform.position.z, 3);
		Assert.Equal(0.855f, craft.pitch, 3);
		Assert.Equal(0.9333f, craft.yaw, 3);
		Engine.SetAxis("Vertical", 0);
		Engine.SetAxis("Horizontal", 0);
		Run(100);
		Assert.Equal(0, craft.pitch, 1);
		Assert.Equal(0, craft.transform.eulerAngles.y);
	}

	[Fact]
	public void FallToGroundDropsSpinningThenCrushesNearbyEnemiesAndGoes()
	{
		Ground();
		FallToGround rock = Make<FallToGround>(0, 10, 0);
		rock.numberOfSteps = 10;
		rock.destroy = true;
		rock.impactPower = 5;
		rock.impactDistance = 3;
		rock.showJustOneAshCloud = true;
		rock.showAshCloud = Engine.Prefab("Ash");
		rock.playsSound = true;
		rock.gameObject.AddComponent<AudioSource>();
		rock.mylayerMask = Mask(1 << 8);
		// A second drop at x 1 has no ash cloud or sound, so the Ash(Clone) found can only come
		// from the rock.
		FallToGround cloudy = Make<FallToGround>(1, 10, 0);
		cloudy.numberOfSteps = 10;
		cloudy.destroy = true;
		cloudy.impactPower = 5;
		cloudy.impactDistance = 3;
		cloudy.mylayerMask = Mask(1 << 8);
		// Near at x 2 is within impact distance 3 of both drops (2 and 1 away) and loses 5 to
		// each, 20 down to 10. Far at x 5 is 5 and 4 away and keeps 20.
		HitpointFirestarter near = Make<HitpointFirestarter>(2, 0, 0, "Enemy"), far = Make<HitpointFirestarter>(5, 0, 0, "Enemy");
		Run(6);
		// After six frames the rock is halfway down at y 5 with 6 degrees of spin. Six frames
		// later it has landed at y 0 on the ground top.
		Assert.Equal(5, rock.transform.position.y, 3);
		Assert.Equal(6, rock.transform.eulerAngles.y, 3);
		Run(6);
		Assert.Equal(0, rock.transform.position.y, 3);
		Assert.True(rock.audio.isPlaying);
		Assert.True(Find("Ash(Clone)"));
		Run(12);
		Assert.Equal(10, near.hitPoints);
		Assert.Equal(20, far.hitPoints);
		// Both drops have destroy set, so both are gone and test false.
		Run(20);
		Assert.False(rock);
		Assert.False(cloudy);
	}

	[Fact]
	public void SpinnersTurnAtTheirSpeed()
	{
		Spinner spinner = Make<Spinner>();
		spinner.rotateSpeed = 90;
		spinner.isActive = false;
		PropSpinner prop = Make<PropSpinner>();
		prop.rotateSpeed = 90;
		GameObject craft = Make("Craft");
		// The prop hangs under a craft rolled 30 degrees. Its local z angle counts only its own
		// spin, 45 after five frames at rotateSpeed 90.
		prop.transform.parent = craft.transform;
		craft.transform.rotation = Quaternion.Euler(0, 0, 30);
		Run(5);
		Assert.Equal(0, spinner.transform.eulerAngles.y);
		Assert.Equal(45, prop.transform.localEulerAngles.z, 2);
		// The spinner has held at 0 while inactive. After the Activate message it turns 45 in five
		// frames, like the prop.
		spinner.gameObject.SendMessage("Activate", SendMessageOptions.RequireReceiver);
		Run(5);
		Assert.Equal(45, spinner.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void QuadWalkerSwaysItsLegs()
	{
		QuadWalker walker = Make<QuadWalker>();
		walker.legs = Make("Legs").transform;
		walker.speed = 1;
		Run(3);
		// The expected sway is recomputed from the time after the run and compared by the y part
		// of the quaternion.
		float sway = 5 * Mathf.Sin(20 * Time.time + walker.offsetTime);
		Assert.Equal(Quaternion.Euler(0, sway, 0).y, walker.legs.localRotation.y, 4);
	}

	[Fact]
	public void HeaveStretchesItsHeight()
	{
		Heave heave = Make<Heave>();
		Run(30);
		// The height scale reaches 1.2 in 30 frames and is within 0.01 of it 60 frames later.
		Assert.Equal(1.2f, heave.transform.localScale.y, 3);
		Run(60);
		Assert.InRange(heave.transform.localScale.y, 1.19f, 1.21f);
	}

	[Fact]
	public void SitThereAndLookPrettyWalksFastThenSlow()
	{
		SitThereAndLookPretty ant = Make<SitThereAndLookPretty>();
		Animation walk = ant.gameObject.AddComponent<Animation>();
		ant.primeAnt = walk;
		Run();
		Assert.True(walk.IsPlaying("Walk"));
		// Every state that Play made walks at speed 4 at first and at 0.5 twenty-five frames
		// later.
		foreach (AnimationState state in walk)
			Assert.Equal(4, state.speed);
		Run(25);
		foreach (AnimationState state in walk)
			Assert.Equal(0.5f, state.speed);
	}

	[Fact]
	public void FaceCameraAndSpinStepsItsSpriteTiles()
	{
		Make("Camera", 0, 0, -10, "MainCamera").AddComponent<Camera>();
		FaceCameraAndSpin sprite = Make<FaceCameraAndSpin>();
		// The sprite needs a Renderer whose material holds the tile offset and scale read below.
		sprite.gameObject.AddComponent<Renderer>();
		Run(3);
		// Scale 1/24 shows one of 24 tiles, and offset 3/24 after three frames puts it on the
		// fourth. Its up vector points along -z, toward the camera at z -10.
		Assert.Equal(3f / 24, sprite.renderer.material.GetTextureOffset("_MainTex").x, 4);
		Assert.Equal(1f / 24, sprite.renderer.material.GetTextureScale("_MainTex").x, 4);
		Assert.True(Vector3.Angle(sprite.transform.up, new Vector3(0, 0, -1)) < 0.1f);
	}

	[Fact]
	public void LookAtCameraFacesTheWayTheCameraFaces()
	{
		GameObject camera = Make("Camera", 5, 5, 5, "MainCamera");
		camera.transform.rotation = Quaternion.Euler(10, 30, 0);
		LookAtCamera board = Make<LookAtCamera>();
		Run();
		// The board takes the camera's facing rather than pointing at the camera.
		Assert.True(Vector3.Angle(camera.transform.forward, board.transform.forward) < 0.1f);
	}

	[Fact]
	public void FlickersLightTheirLampsUnlessTheParentIsIdle()
	{
		Flicker flicker = Make<Flicker>();
		flicker.gameObject.AddComponent<Light>().intensity = 2;
		FlickerOnOff onOff = Make<FlickerOnOff>();
		onOff.gameObject.AddComponent<Light>();
		onOff.duration = 2;
		GoNextTarget idle = Make<GoNextTarget>();
		idle.isActive = false;
		FlickerOnOff parked = Make<FlickerOnOff>();
		parked.gameObject.AddComponent<Light>();
		parked.transform.parent = idle.transform;
		Run(5);
		// The flicker light is at its full 2 or a tenth of it, 0.2. The on-off light with duration
		// 2 is at 0.5. The light under an inactive GoNextTarget has gone from its default 1 to 0.
		Assert.Contains(flicker.lights.intensity, new[] { 2, 0.2f });
		Assert.Equal(0.5f, onOff.lights.intensity, 3);
		Assert.Equal(0, parked.lights.intensity);
	}
}
