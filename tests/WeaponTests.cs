/*
 * Builds weapon, projectile, damage, shield and extractor components in code inside a test scene,
 * drives them, and checks what they do. Helper methods assemble each component with its
 * references. The tests then advance frames with Run and trigger entry points directly, through
 * SendMessage or through held keys. They check the results through round counts, positions, GUI
 * text, tags and destroyed objects. Most tests call Run before firing, and the first test shows
 * that the gun reports its mind and enemy tag only after that run.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Scene
{
	// A gun that fires at once and every frame after.
	internal static GenericProjectileWeapon Gun(string type, int rounds)
	{
		GenericProjectileWeapon gun = Make<GenericProjectileWeapon>();
		gun.weaponType = type;
		// Tests use -1 rounds for unlimited ammunition and 0 for an empty gun.
		gun.projectilesRemaining = rounds;
		gun.timeBetweenShots = 0;
		return gun;
	}

	static GameObject Shot(string name)
	{
		GameObject shot = Engine.Prefab(name);
		// Each projectile template carries a missile component, so a test can read the enemy tag
		// that the weapon gives to the spawned copy.
		shot.AddComponent<missile>();
		return shot;
	}

	static HitPointDamage Target(float z, float hitPoints = 100, string tag = "Enemy")
	{
		// The target is a unit box on the z axis, tagged Enemy by default, and the damage
		// assertions subtract from its default of 100 hit points.
		HitPointDamage target = Box(0, 0, z, 1, tag).gameObject.AddComponent<HitPointDamage>();
		target.hitPoints = hitPoints;
		return target;
	}

	[Fact]
	public void WeaponFiresFromItsMuzzleOnCooldownAndSwitchesOffOnItsLastRound()
	{
		GameObject vehicle = Make("Griffon", tag: "Player");
		GameBrain brain = vehicle.AddComponent<GameBrain>();
		GenericProjectileWeapon gun = Gun("Missile", 2);
		gun.transform.parent = vehicle.transform;
		// A 5-unit cooldown makes the second Fire, called straight after the first, do nothing,
		// which the unchanged "1" on the display confirms.
		gun.timeBetweenShots = 5;
		gun.prefabProjectile = Shot("Shot");
		gun.prefabProjectile.tag = "Shot";
		gun.firesFromHere = Make("Muzzle", 0, 0, 5);
		gun.myGuiText = gun.gameObject.AddComponent<GUIText>();
		gun.muzzleFlash = gun.gameObject.AddComponent<ParticleSystem>();
		gun.flashLight = Make("Flash");
		Run();
		Assert.Equal(brain, gun.mind);
		Assert.Equal("Enemy", gun.enemyTag);
		gun.Fire();
		GameObject shot = Find("Shot(Clone)");
		Assert.Equal(new Vector3(0, 0, 5), shot.transform.position);
		Assert.Equal("Enemy", shot.GetComponent<missile>().enemyTag);
		// Two rounds minus one shot leaves 1.
		Assert.Equal("1", gun.myGuiText.text);
		Assert.Equal(10, gun.muzzleFlash.emitted);
		Assert.True(gun.flashLight.activeSelf);
		gun.Fire();
		Assert.Equal("1", gun.myGuiText.text);
		// A single frame is enough for the flash to stop and the light to switch off.
		Run();
		Assert.True(gun.muzzleFlash.isStopped);
		Assert.False(gun.flashLight.activeSelf);
		// Fifty frames cover the cooldown, so the last round fires and the gun's object
		// deactivates.
		Run(50);
		gun.Fire();
		Assert.False(gun.gameObject.activeSelf);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Shot").Length);
	}

	[Fact]
	public void SecondaryModeCostsElevenAndFallsBackToPrimaryWhenShort()
	{
		// With 16 rounds, the secondary shot costs 11 and leaves 5. Since 5 is less than 11, the
		// next shot falls back to primary mode, costs 1 and leaves 4.
		GenericProjectileWeapon gun = Gun("", 16);
		gun.prefabProjectile = Shot("Primary");
		gun.prefabProjectileFire2 = Shot("Secondary");
		gun.setSecondaryFireMode(true);
		Run();
		gun.Fire();
		Assert.Equal(5, gun.projectilesRemaining);
		Assert.True(Find("Secondary(Clone)"));
		Run();
		gun.Fire();
		Assert.Equal(4, gun.projectilesRemaining);
		Assert.False(gun.isInSecondaryFireMode);
		Assert.True(Find("Primary(Clone)"));
	}

	[Fact]
	public void UnlimitedAmmoNeverRunsOutAndAnEmptyGunClicks()
	{
		// The unlimited gun keeps -1 after firing. The empty gun plays its empty sound but stays
		// active, unlike a gun that spends its last round.
		GenericProjectileWeapon unlimited = Gun("", -1), empty = Gun("Missile", 0);
		empty.emptySound = empty.gameObject.AddComponent<AudioSource>();
		Run();
		unlimited.Fire();
		empty.Fire();
		Assert.Equal(-1, unlimited.projectilesRemaining);
		Assert.True(empty.emptySound.isPlaying);
		Assert.True(empty.gameObject.activeSelf);
	}

	[Fact]
	public void ReloadStandardReloadsOnlyItsOwnType()
	{
		GenericProjectileWeapon gun = Gun("Amber", 1);
		gun.reloadSound = gun.gameObject.AddComponent<AudioSource>();
		// RequireReceiver makes the message report an error when no component handles
		// reloadStandard, so a silent miss cannot pass. A reload naming another type leaves the 1
		// round; the gun's own type raises it to 17.
		gun.gameObject.SendMessage("reloadStandard", "Torrent", SendMessageOptions.RequireReceiver);
		Assert.Equal(1, gun.projectilesRemaining);
		gun.gameObject.SendMessage("reloadStandard", "Amber", SendMessageOptions.RequireReceiver);
		Assert.Equal(17, gun.projectilesRemaining);
		Assert.True(gun.reloadSound.isPlaying);
	}

	[Fact]
	public void ButtonModeAndMouseFireAndLockOnAndRecoil()
	{
		GenericProjectileWeapon gun = Gun("", 10);
		// Setting 2 puts the gun in a mode where Fire1 spends nothing and Fire2 fires.
		gun.fire1or2 = 2;
		gun.prefabProjectile = Shot("Shot");
		// The target sits at (10,0,0), so a locked-on shot points along +x.
		gun.target = Make("Target", 10, 0, 0);
		gun.barrel = Make("Barrel");
		gun.barrel.transform.parent = gun.transform;
		gun.recoilBarrelDelta = new Vector3(0, 0, -1);
		Run();
		gun.Fire1();
		Assert.Equal(10, gun.projectilesRemaining);
		gun.Fire2();
		Assert.Equal(9, gun.projectilesRemaining);
		Assert.Equal(new Vector3(1, 0, 0), Find("Shot(Clone)").transform.forward);
		// Recoil pushes the barrel by the full delta of -1, and one frame later it has recovered
		// to -0.9.
		Assert.Equal(-1, gun.barrel.transform.localPosition.z, 3);
		Run();
		Assert.Equal(-0.9f, gun.barrel.transform.localPosition.z, 3);
		// With mouse firing on and Fire1 held, two frames spend two rounds, 9 to 7.
		gun.fireOnMouse = true;
		Engine.SetKey("Fire1", true);
		Run(2);
		Assert.Equal(7, gun.projectilesRemaining);
	}

	[Fact]
	public void TestGunFiresEveryFrameWhileFire1IsHeld()
	{
		TestGun test = Make<TestGun>();
		test.gun = Gun("", 5);
		Engine.SetKey("Fire1", true);
		// Three frames with Fire1 held spend three of the 5 rounds.
		Run(3);
		Assert.Equal(2, test.gun.projectilesRemaining);
	}

	[Fact]
	public void LauncherScattersItsShotAndAimsItAtTheRootsEnemy()
	{
		// Because the launcher's root is tagged Enemy, its blast must target Player.
		GameObject ship = Make("Ship", tag: "Enemy");
		WeaponLauncher launcher = Make<WeaponLauncher>();
		launcher.transform.parent = ship.transform;
		launcher.projectile = Engine.Prefab("Blast");
		launcher.projectile.AddComponent<explosion>();
		launcher.muzzleFlash = launcher.gameObject.AddComponent<ParticleEmitter>();
		launcher.flashLight = Make("Flash");
		launcher.flashLight.SetActive(false);
		Run();
		launcher.Fire();
		GameObject blast = Find("Blast(Clone)");
		Assert.Equal("Player", blast.GetComponent<explosion>().enemyTag);
		// The lower bound requires some scatter and the upper bound keeps it within 4.5 degrees of
		// the launcher's facing.
		Assert.InRange(Quaternion.Angle(blast.transform.rotation, Quaternion.identity), 0.0001f, 4.5f);
		Assert.True(launcher.muzzleFlash.emit);
		Assert.True(launcher.flashLight.activeSelf);
	}

	[Fact]
	public void MissileWaitsFliesPastFriendsHitsAndDetachesItsChildren()
	{
		missile m = Make<missile>();
		// For the first two frames the missile holds at z = 0. It then flies past the Player box
		// at z = 3 because its prey is Enemy.
		m.delayLaunch = 2;
		m.speed = 10;
		m.attackForce = 30;
		m.splashRadius = 1;
		// -1 sets every bit of the mask.
		m.slayerMask = Mask(-1);
		m.setPreyName("Enemy");
		GameObject trail = Make("Trail");
		trail.transform.parent = m.transform;
		Box(0, 0, 3, 1, "Player");
		HitPointDamage target = Target(8);
		Run(2);
		Assert.Equal(0, m.transform.position.z);
		Run(10);
		Assert.False(m);
		// The drop from 100 to 40 is twice the attack force of 30. The trail outlives the missile,
		// and the missile drops it as a child.
		Assert.Equal(40, target.hitPoints);
		Assert.True(trail);
		Assert.Null(trail.transform.parent);
	}

	[Fact]
	public void MissileHomesOnlyOnEnemiesAheadWithinFortyFiveDegreesAndDiesOfOldAge()
	{
		missile m = Make<missile>();
		// With no prey name set, the missile hunts Player-tagged objects. "Behind" lies at
		// negative z, and "Wide" at (20,0,5) is about 76 degrees off forward. "Far" is straight
		// ahead but 300 away, so it is out of reach. "Ahead" at (2,0,10) is about 11 degrees off,
		// which leaves it as the only valid prey.
		m.canHunt = true;
		m.lifeTime = 1;
		Make("Behind", 0, 0, -10, "Player");
		Make("Wide", 20, 0, 5, "Player");
		Make("Far", 0, 0, 300, "Player");
		GameObject ahead = Make("Ahead", 2, 0, 10, "Player");
		Run();
		Assert.Equal(ahead, m.prey);
		// The one-unit lifetime ends within ten frames, and the missile destroys itself.
		Run(10);
		Assert.False(m);
	}

	[Fact]
	public void ExplosionSplashesEnemiesInRangeOnce()
	{
		explosion blast = Make<explosion>();
		blast.splashRadius = 3;
		blast.attackForce = 10;
		blast.setPreyName("Enemy");
		HitPointDamage near = Target(2), far = Target(10), friend = Target(1, 100, "Player");
		// Across two frames, only "near", at distance 2 within the radius of 3, loses the force of
		// 10, and it loses it once. "Far" is out of range and "friend" carries the friendly tag
		// that the explosion derives from its Enemy prey.
		Run(2);
		Assert.Equal(90, near.hitPoints);
		Assert.Equal(100, far.hitPoints);
		Assert.Equal(100, friend.hitPoints);
		Assert.Equal("Player", blast.friendlyTag);
		Assert.Equal(8, blast.Pops);
	}

	[Fact]
	public void HitsStunAndPainTheBugAndDeathRewardsTheBrain()
	{
		GameBrain brain = Make<GameBrain>();
		HitPointDamage bug = Target(0);
		BuzzBot bot = bug.gameObject.AddComponent<BuzzBot>();
		bug.mind = brain;
		bug.queueTextLine = 3;
		bug.experienceWorth = 50;
		bug.chunk = Engine.Prefab("Chunk");
		bug.smokeTrail = Engine.Prefab("Smoke");
		bug.smokeTrail.tag = "Smoke";
		bug.gameObject.AddComponent<Animation>();
		bug.painSound = bug.gameObject.AddComponent<AudioSource>();
		Run();
		// The player appears after the first frame, yet the stunned bot still turns toward it when
		// hit.
		GameObject player = Make("Player", tag: "Player");
		bug.hitLocation(new Vector3(1, 1, 1));
		// 40 of 100 hit points leaves 60, and the next 70 kills the bug.
		bug.ApplyDamage(40);
		Assert.Equal(1, bot.stun);
		Assert.Equal(player, bot.target);
		Assert.Equal(new Vector3(1, 1, 1), Find("Chunk(Clone)").transform.position);
		Assert.Equal(bug.transform, Find("Smoke(Clone)").transform.parent);
		Assert.True(bug.painSound.isPlaying);
		bug.ApplyDamage(70);
		Assert.Equal(1050, brain.experienceLevel);
		Assert.Equal("Plot line 3.\nPlot line 4.\n", brain.currentDialogQueue);
		Assert.Equal(12, GameObject.FindGameObjectsWithTag("Smoke").Length);
		Run();
		// The dead bug is gone after the next frame.
		Assert.False(bug);
	}

	[Fact]
	public void DeathLeavesABodyOrPlaysDeathAsAHusk()
	{
		// Both targets start with 10 hit points and take 20.
		HitPointDamage withBody = Target(0, 10), withAnimation = Target(5, 10);
		withBody.deadBody = Engine.Prefab("Body");
		withBody.queueTextLine = 3;
		withAnimation.useDeathAnimation = withAnimation.gameObject.AddComponent<Animation>();
		withBody.ApplyDamage(20);
		withAnimation.ApplyDamage(20);
		withAnimation.ApplyDamage(20);
		Run();
		Assert.False(withBody);
		Assert.True(Find("Body(Clone)"));
		Assert.True(withAnimation);
		Assert.Equal("Husk", withAnimation.tag);
		Assert.True(withAnimation.useDeathAnimation.IsPlaying("Death"));
		// The result of 10 - 20 = -10 shows that the second 20 was ignored once the husk had died.
		Assert.Equal(-10, withAnimation.hitPoints);
	}

	[Fact]
	public void DetonatorBurstsBelowZeroIntoAScaledHole()
	{
		HitpointDetonator mine = Make<HitpointDetonator>(1, 0, 0);
		mine.deadHole = Engine.Prefab("Hole");
		mine.deadPoof = Engine.Prefab("Poof").AddComponent<ParticleEmitter>();
		mine.embiggenAmount = 3;
		// After a hit of 5 the mine still stands, and a further 1 bursts it.
		mine.ApplyDamage(5);
		Run();
		Assert.True(mine);
		mine.ApplyDamage(1);
		Run();
		Assert.False(mine);
		Assert.True(Find("Poof(Clone)"));
		// The hole takes the mine's position and is scaled by an embiggen amount of 3 on each
		// axis.
		Assert.Equal(new Vector3(3, 3, 3), Find("Hole(Clone)").transform.localScale);
		Assert.Equal(new Vector3(1, 0, 0), Find("Hole(Clone)").transform.position);
	}

	[Fact]
	public void FirestarterLightsOneFireAndBlackens()
	{
		HitpointFirestarter barrel = Make<HitpointFirestarter>();
		barrel.gameObject.AddComponent<Renderer>();
		barrel.fire = Engine.Prefab("Fire");
		barrel.fire.tag = "Fire";
		barrel.ApplyDamage(25);
		barrel.ApplyDamage(5);
		// A second hit after ignition does not start a second fire.
		Assert.Single(GameObject.FindGameObjectsWithTag("Fire"));
		Assert.Equal(Color.black, barrel.renderer.material.color);
	}

	static Shield Shield()
	{
		Shield shield = Make<Shield>();
		shield.gameObject.AddComponent<Renderer>();
		shield.shieldLevel = shield.gameObject.AddComponent<GUITexture>();
		return shield;
	}

	[Fact]
	public void ShieldTakesHitsRegainsAndOnDeathStopsTheCraftAndOffersARetry()
	{
		Shield shield = Shield();
		shield.fly = shield.gameObject.AddComponent<Fly>();
		shield.followCam = Make<followAircraft>();
		shield.followCam.mytarget = shield.transform;
		shield.oilSpill = Make("Oil");
		shield.oilSpill.SetActive(false);
		shield.myRigidbody = Make("Body");
		shield.plotControl = Make<PlotControl>();
		shield.painSound = shield.gameObject.AddComponent<AudioSource>();
		shield.chunk = Engine.Prefab("Chunk");
		Run();
		// At 50 hit points the bar is blue, which lies between the red threshold below 30 and
		// green at 76.
		shield.ApplyDamage(50);
		Assert.Equal(Color.blue, shield.shieldLevel.color);
		Assert.Equal(88, shield.shieldLevel.pixelInset.width, 3);
		Assert.Equal(-133, shield.shieldLevel.pixelInset.x, 3);
		Assert.True(shield.painSound.isPlaying);
		Assert.True(Find("Chunk(Clone)"));
		Run(20);
		// Twenty frames of regeneration bring the shield back from 50 to 53.
		Assert.Equal(53, shield.hitPoints);
		// 60 more damage kills the shield. The fly and camera are marked dead, the oil spill
		// shows, the body spins, and the plot shows the death text.
		shield.ApplyDamage(60);
		Assert.True(shield.fly.isDead);
		Assert.True(shield.followCam.isDead);
		Assert.True(shield.oilSpill.activeSelf);
		Assert.Equal(new Vector3(0, 10, 0), shield.myRigidbody.GetComponent<Rigidbody>().torque);
		Assert.Equal(shield.deathText, shield.plotControl.currentText);
		Run(20);
		// Twenty more frames leave the shield at 0, because a dead shield does not regenerate.
		Assert.Equal(0, shield.hitPoints);
		Press("return");
		// Pressing return reloads level 0.
		Assert.Equal(new[] { 0 }, Engine.LevelLoads);
	}

	[Fact]
	public void ShieldBarTurnsRedBelowThirtyAndHidesBelowTen()
	{
		Shield shield = Shield();
		shield.hitPoints = 25;
		Run();
		Assert.Equal(Color.red, shield.shieldLevel.color);
		shield.hitPoints = 76;
		shield.UpdateGUI();
		Assert.Equal(Color.green, shield.shieldLevel.color);
		shield.hitPoints = 5;
		shield.UpdateGUI();
		// Below 10 the bar hides through zero alpha rather than by deactivating.
		Assert.Equal(0, shield.shieldLevel.color.a);
	}

	static Extractor Extractor(out GenericProjectileWeapon missiles, out GenericProjectileWeapon repeater)
	{
		Extractor claw = Make<Extractor>();
		claw.claw = Make("Claw");
		claw.hood = Make("Hood");
		claw.extendSound = claw.retractSound = claw.gameObject.AddComponent<AudioSource>();
		// Both weapons start empty, so any rounds later counted come from restocking alone.
		claw.weapons = new[] { missiles = Gun("Missile", 0), repeater = Gun("Repeater", 0) };
		return claw;
	}

	[Fact]
	public void ExtractorClawDamagesAnEnemyBehindAndRetractsOnRelease()
	{
		GenericProjectileWeapon missiles, repeater;
		Extractor claw = Extractor(out missiles, out repeater);
		// The enemy sits behind the craft on layer 9 with 150 hit points, and one frame of the
		// held "g" key takes 100 of them.
		HitPointDamage enemy = Target(-2, 150);
		enemy.gameObject.layer = 9;
		Run();
		Engine.SetKey("g", true);
		Run();
		Assert.Equal(50, enemy.hitPoints);
		Assert.Equal(-1.4f, claw.claw.transform.localPosition.z, 3);
		Assert.True(claw.extendSound.isPlaying);
		Engine.SetKey("g", false);
		Run();
		// Releasing the key sets the retract counter to 30. The next frame moves the claw back
		// from -1.4 to -1.26.
		Assert.Equal(30, claw.retract);
		Run();
		Assert.Equal(-1.26f, claw.claw.transform.localPosition.z, 3);
	}

	[Fact]
	public void ExtractorRestocksFromPowerupsHusksAndAirTanks()
	{
		GenericProjectileWeapon missiles, repeater;
		Extractor claw = Extractor(out missiles, out repeater);
		Engine.SetKey("g", true);
		Run();
		foreach (string tag in new[] { "Powerup", "Husk", "AirTank" })
		{
			// Each item sits where the claw reaches, on layer 9. It must be untagged after one
			// frame, so it is not collected twice, and destroyed after two more.
			BoxCollider item = Box(0, 0, -2, 1, tag, 9);
			item.gameObject.AddComponent<Renderer>();
			Powerup powerup = item.gameObject.AddComponent<Powerup>();
			powerup.weapon = "Repeater";
			Run();
			Assert.Equal("Untagged", item.tag);
			Run(2);
			Assert.False(item);
		}
		// The totals add up the restocks from all three items.
		Assert.Equal(4, missiles.projectilesRemaining);
		Assert.Equal(420, repeater.projectilesRemaining);
	}
}
