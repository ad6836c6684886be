/*
 * Builds prop objects next to a loaded level, or on their own, and checks each prop script's
 * behaviour over simulated frames. The Props helper makes named objects at a point, objects with
 * colliders on layers, and Collision values for SendMessage, and Seen samples a condition frame by
 * frame. Each test class resets the save in its constructor. Tests that load a level find the
 * balloon top and bottom by their scene names. Collision and trigger handlers are called directly
 * with SendMessage rather than left to the physics step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scene pieces the prop jobs (J32..J38) need beside a level: objects, hazards, hits, prefabs.</summary>
static class Props
{
	/// <summary>
	/// The two lookups use different underscore prefixes, and each must match the name in the level
	/// scene.
	/// </summary>
	public static GameObject Top { get { return GameObject.Find("__ballon_top"); } }
	public static GameObject Bottom { get { return GameObject.Find("_ballon_bottom"); } }

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject g = Scenes.Obj(name, parent);
		// Setting position after parenting makes x and y world coordinates, even for child
		// objects.
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}
	/// <summary>An object on a named layer with a collider, as a hazard or ground would be.</summary>
	public static GameObject OnLayer(string name, string layer)
	{
		GameObject g = Obj(name);
		g.layer = LayerMask.NameToLayer(layer);
		g.AddComponent<BoxCollider>();
		return g;
	}
	public static Collision Hit(GameObject by, Vector3 point = default(Vector3))
	{
		// Holds one contact at the given point with an upward normal; the default point is the
		// origin.
		return new Collision { collider = by.collider, contacts = new[] { new ContactPoint { point = point, normal = Vector3.up } } };
	}
	public static void Frame() { Player.Frame(1f / 60); }
	/// <summary>Runs frames for the given seconds and tells whether the condition held after any of them.</summary>
	public static bool Seen(System.Func<bool> condition, float seconds)
	{
		bool seen = false;
		// Steps whole 1/60 s frames, and the OR keeps the result true once any frame meets the
		// condition. The small margin stops float drift from adding an extra frame, so 1.5 s runs
		// 90 frames and 1.1 s runs 66.
		for (float t = 0; t < seconds - 1e-4f; t += 1f / 60) { Frame(); seen |= condition(); }
		return seen;
	}
}

public class SugarRodTests
{
	public SugarRodTests() { Play.Fresh(); }

	[Fact]
	public void J32_RodSwingsToItsEndAfterTheWaitOnceTheBalloonEntersAndComesBackOnReplay()
	{
		// The rod waits its 1 s after the activator sees the top. At 0.9 s the body is still at
		// its start (5,6), and by 2.1 s it is at the end point (8,1), turned 180 degrees.
		GameController gc = Play.Level("theme01_level01");
		GameObject rodObject = Props.Obj("liveSugarRod");
		var rod = rodObject.AddComponent<liveSugarRodController>();
		rod.body = Props.Obj("body", rodObject, 5, 6);
		rod.endPoint = Props.Obj("end", rodObject, 8, 1).transform;
		rod.startType = liveSugarRodController.EStarttype.waintandrun;
		rod.wait = 1;
		GameObject trigger = Props.Obj("trigger", rodObject);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<liveSugarRodActivator>().controller = rod;
		Props.Frame();

		trigger.SendMessage("OnTriggerEnter", Props.Top.collider);
		Player.Run(0.9f);
		Assert.Equal(new Vector3(5, 6, 0), rod.body.transform.position);
		Player.Run(1.2f);
		Assert.Equal(new Vector3(8, 1, 0), rod.body.transform.position);
		Assert.Equal(180, rod.body.transform.eulerAngles.z, 3);

		// Pause and then Replay put the body back at its start with no turn.
		Scenes.Click(gc.Button_Pause);
		Scenes.Click(gc.buttonReplay);
		Props.Frame();
		Assert.Equal(new Vector3(5, 6, 0), rod.body.transform.position);
		Assert.Equal(0, rod.body.transform.eulerAngles.z, 3);
		// The activator wakes its rod once per load.
		trigger.SendMessage("OnTriggerEnter", Props.Top.collider);
		Player.Run(2.5f);
		Assert.Equal(new Vector3(5, 6, 0), rod.body.transform.position);
	}

	[Fact]
	public void J32_RodBShuttlesBetweenItsPointsAfterTheStartWait()
	{
		GameObject rodObject = Props.Obj("liveSugarRodB");
		var rod = rodObject.AddComponent<liveSugarRodControllerB>();
		rod.body = Props.Obj("body", rodObject, 3, 3);
		rod.startPoint = Props.Obj("start", rodObject, 0, 0);
		rod.endPoint = Props.Obj("end", rodObject, 0, 4);
		rod.startWait = 0.5f;
		rod.speed = 1;
		// The body placed at (3,3) is already at the start point (0,0) at 0.4 s, inside the 0.5 s
		// start wait. It then reaches (0,4) within 1.5 s and returns to (0,0) within the next 2.2
		// s.
		Player.Run(0.4f);
		Assert.Equal(Vector3.zero, rod.body.transform.position);
		Assert.True(Props.Seen(() => rod.body.transform.position == new Vector3(0, 4, 0), 1.5f));
		Assert.True(Props.Seen(() => rod.body.transform.position == Vector3.zero, 2.2f));
	}
}

public class CandyLauncherTests
{
	public CandyLauncherTests() { Play.Fresh(); }

	static CandyBulletController[] Candies() { return (CandyBulletController[])Object.FindObjectsOfType(typeof(CandyBulletController)); }

	[Fact]
	public void J33_LauncherFiresOnEverySecondLaw4FrameAlternatingSidesAndAShotDiesFourSecondsAfterItsFirstHit()
	{
		GameController gc = Play.Level("theme01_level01");
		GameObject launcher = Props.Obj("candyLaw", null, 10, 2);
		var law = launcher.AddComponent<CandyLawController>();
		law.body = launcher.AddComponent<tk2dSprite>();
		law.bodyAnimation = launcher.AddComponent<tk2dSpriteAnimator>();
		law.spawnPoint = Props.Obj("spawn", launcher, 10, 3).transform;
		// After one frame the launcher's sound is playing.
		Props.Frame();
		Assert.True(gc.soundManager.candyLaw.isPlaying);

		var shots = new List<int>();
		for (int cycle = 0; cycle < 4; cycle++)
		{
			// Each cycle sets the four law frames in order. A bullet appears only on every second
			// law_4, which gives counts of 1, 1, 2, 2 over four cycles.
			foreach (string frame in new[] { "law_1", "law_2", "law_3", "law_4" }) law.body.SetSprite(frame);
			shots.Add(Candies().Length);
		}
		Assert.Equal(new[] { 1, 1, 2, 2 }, shots);
		CandyBulletController[] candies = Candies();
		// The two bullets lean opposite ways, -4 and then 4 on x. Each leaves at 18 upward, and
		// the first starts at the spawn point with z 1.1.
		Assert.Equal(new[] { -4f, 4f }, candies.Select(c => c.constantForce.force.x));
		Assert.Equal(new Vector3(0, 18, 0), candies[0].rigidbody.velocity);
		Assert.Equal(new Vector3(10, 3, 1.1f), candies[0].transform.position);

		// The first hit on the top starts a four-second life, and a second hit at 3.9 s does not
		// lengthen it. The bullet is gone by 4.1 s while the other bullet remains; asserting on an
		// object uses Unity's bool conversion, which is false once the object is destroyed.
		candies[0].SendMessage("OnCollisionEnter", Props.Hit(Props.Top));
		Player.Run(3.9f);
		candies[0].SendMessage("OnCollisionEnter", Props.Hit(Props.Top));
		Assert.True(candies[0]);
		Player.Run(0.2f);
		Assert.False(candies[0]);
		Assert.True(candies[1]);
	}
}

public class ThornTests
{
	public ThornTests() { Play.Fresh(); }

	static GameObject Master(Constants.thornActionType action, GameObject destination)
	{
		// Creates a trigger master with the given action and destination, a 1 s wait and speed 2,
		// for a thorn to enter.
		GameObject g = Props.Obj("thorn_master_" + action);
		g.AddComponent<BoxCollider>().isTrigger = true;
		var m = g.AddComponent<ThornMasterController>();
		m.action = action;
		m.destination = destination;
		m.waitTime = 1;
		m.speed = 2;
		return g;
	}
	static GameObject Slave(string name)
	{
		// Creates a thorn that a master can drive: a sphere collider for the trigger plus the
		// slave script.
		GameObject g = Props.Obj(name);
		g.AddComponent<SphereCollider>();
		g.AddComponent<ThornSlaveController>();
		return g;
	}

	[Fact]
	public void J34_ThornToldWaitAndMoveStartsAfterTheWaitAndOneToldMoveAtOnce()
	{
		GameObject destination = Props.Obj("thorn_destination", null, 10, 0);
		GameObject mover = Slave("live_thorn_1"), waiter = Slave("live_thorn_2");
		Props.Frame();
		// At speed 2, the Move thorn is at x≈1 after 0.5 s and x≈3 after 1.5 s. The WaitAndMove
		// thorn stays at 0 through its 1 s wait and has covered about 1 unit by 1.5 s.
		Master(Constants.thornActionType.Move, destination).SendMessage("OnTriggerEnter", mover.collider);
		Master(Constants.thornActionType.WaitAndMove, destination).SendMessage("OnTriggerEnter", waiter.collider);
		Player.Run(0.5f);
		Assert.Equal(1, mover.transform.position.x, 1);
		Assert.Equal(0, waiter.transform.position.x);
		Player.Run(1f);
		Assert.Equal(3, mover.transform.position.x, 1);
		Assert.Equal(1, waiter.transform.position.x, 1);
		// Ten units at speed 2 take 5 s, so by 6.5 s both thorns sit exactly on the destination.
		Player.Run(5f);
		Assert.Equal(destination.transform.position, mover.transform.position);
		Assert.Equal(destination.transform.position, waiter.transform.position);
	}

	[Fact]
	public void J34_CandyThornPulsesAndTheThornEffectTurnsAndFlashesItsOutline()
	{
		// The candy sits under a slave thorn. With the effect active from the start, the thorn
		// plays its left turn and the outline stays still until the first loop.
		GameObject candy = Props.Obj("candy", Slave("live_thorn_candy"));
		GameObject thorn = Props.Obj("thorn");
		thorn.AddComponent<Animation>();
		var effect = thorn.AddComponent<ThornEffectController>();
		effect.outline = Props.Obj("outline", thorn);
		effect.outline.AddComponent<Animation>();
		effect.effectActivedInStart = true;
		effect.effectLoopWait = 1;
		effect.effectProcessWait = 1;
		effect.turn = true;
		Props.Frame();
		Assert.Equal("thorn_turn_left", thorn.animation.clip);
		Assert.False(effect.outline.animation.isPlaying);

		// Within each 1.1 s window, the candy reaches a scale of 1.2 while the outline goes up,
		// then returns to 1 while it goes down. Clearing turn stops the thorn's animation.
		Assert.True(Props.Seen(() => candy.transform.localScale == new Vector3(1.2f, 1.2f, 1.2f), 1.1f));
		Assert.Equal("thorn_outline_up", effect.outline.animation.clip);
		Assert.True(Props.Seen(() => candy.transform.localScale == Vector3.one, 1.1f));
		Assert.Equal("thorn_outline_down", effect.outline.animation.clip);
		effect.turn = false;
		Props.Frame();
		Assert.False(thorn.animation.isPlaying);
	}
}

public class WindTests
{
	public WindTests() { Play.Fresh(); }

	[Fact]
	public void J35_FlowerFrame12BlowsABulletWhoseGustPushesTheBalloonTowardTheWindTarget()
	{
		Play.Level("theme01_level01");
		// The flower sits at y -2, with the bullet source at -1 and the wind target at 8 above it.
		GameObject flower = Props.Obj("airFlower", null, 0, -2);
		var sprite = flower.AddComponent<tk2dSprite>();
		var air = flower.AddComponent<AirFlowerController>();
		air.bulletSource = Props.Obj("source", flower, 0, -1);
		air.windTarget = air.forceTarget = Props.Obj("target", flower, 0, 8);
		air.strength = 600;
		Player.Run(2f); // the balloon is kinematic for its first 1.9 s
		// Frame 11 fires nothing. Frame 12 spawns exactly one bullet, parented to the flower and
		// found between y -0.9 and 0, just above the source.
		sprite.SetSprite(11);
		Player.Run(0.2f);
		Assert.Empty(Object.FindObjectsOfType(typeof(AirFlowerControllerBulletPrefab)));

		sprite.SetSprite(12);
		Player.Run(0.2f);
		GameObject bullet = ((AirFlowerControllerBulletPrefab)Object.FindObjectsOfType(typeof(AirFlowerControllerBulletPrefab)).Single()).gameObject;
		Assert.Same(flower.transform, bullet.transform.parent);
		Assert.InRange(bullet.transform.position.y, -0.9f, 0);
		Rigidbody top = Props.Top.rigidbody;
		// A stay before any enter gives no push. After an enter, a stay pushes the top upward with
		// no sideways part, matching the target straight above.
		bullet.SendMessage("OnTriggerStay", top.collider);
		Assert.Equal(Vector3.zero, top.velocity);
		bullet.SendMessage("OnTriggerEnter", top.collider);
		bullet.SendMessage("OnTriggerStay", top.collider);
		Assert.True(top.velocity.y > 0.1f && Mathf.Abs(top.velocity.x) < 0.01f);
		// The bullet is destroyed within 0.6 s.
		Player.Run(0.6f);
		Assert.False(bullet);
	}

	[Fact]
	public void J35_ColdZoneGrowsTheBalloonToMaximumSizeAndGravityAndCountsDownBackToDefault()
	{
		Play.Level("theme01_level01");
		Player.Run(4.7f); // past the startup force
		Props.Obj("debug").AddComponent<GUIText>();
		Props.Obj("debug2").AddComponent<GUIText>();
		// The air controller on the balloon is given a countdown object with an animation and a
		// clock label.
		var air = GameObject.Find("Ballon").AddComponent<AirAreaBallonController>();
		air.countDownTimer = Props.Obj("countDownTimer");
		air.countDownTimer.AddComponent<Animation>();
		air.countDownclock = Props.Obj("clock", air.countDownTimer).AddComponent<UILabel>();
		GameObject zone = Props.Obj("coldZone");
		zone.AddComponent<BoxCollider>().isTrigger = true;
		var area = zone.AddComponent<AirAreaController>();
		area.turnToDefault = true;
		area.waitBeforeChangeDefault = 3;
		area.turnTime = 1;
		Props.Frame();
		Transform top = Props.Top.transform;

		// After 2.1 s inside the zone, the top has grown to the maximum size and gravity. On exit
		// the clock shows 00:03 with the in clip, and a second later it shows 00:02 while the size
		// stays at maximum. By 4.15 s after the exit, the out clip has played and the size and
		// force are back to their defaults.
		zone.SendMessage("OnTriggerEnter", top.collider);
		Player.Run(2.1f);
		Assert.Equal(Constants.ballonMaxSizeVector, top.localScale);
		Assert.Equal(Constants.ballonMaxGravity, top.constantForce.force.y, 3);

		zone.SendMessage("OnTriggerExit", top.collider);
		Assert.Equal("00:03", air.countDownclock.text);
		Assert.Equal("count_down_container_in", air.countDownTimer.animation.clip);
		Player.Run(1.05f);
		Assert.Equal("00:02", air.countDownclock.text);
		Assert.Equal(Constants.ballonMaxSizeVector, top.localScale);
		Player.Run(3.1f);
		Assert.Equal("count_down_container_out", air.countDownTimer.animation.clip);
		Assert.Equal(Constants.ballonDefaultSize, top.localScale);
		Assert.Equal(Constants.ballonDefaultCF.y, top.constantForce.force.y, 2);
	}

	[Fact]
	public void J35_ForcePadsPushAndHoldTheBalloonTopAndTheWindRoseSoundsWithin60()
	{
		GameController gc = Play.Level("theme01_level01");
		Player.Run(2f); // moving, with the startup force of -1
		Rigidbody top = Props.Top.rigidbody;
		GameObject pad = Props.Obj("directionForce");
		var direction = pad.AddComponent<DirectionForceController>();
		// The gizmo sits at x -20 at the top's own height, so the pad's 3000 force moves the top
		// left with no vertical part.
		direction.gizmo = Props.Obj("gizmo", pad, -20, top.position.y);
		direction.force = 3000;
		pad.SendMessage("OnTriggerStay", top.collider);
		Assert.True(top.velocity.x < -0.5f && Mathf.Abs(top.velocity.y) < 0.01f);

		GameObject zone = Props.Obj("defaultForceZone");
		zone.AddComponent<BoxCollider>();
		GameObject holder = Props.Obj("defaultForce", zone);
		holder.AddComponent<BoxCollider>();
		holder.AddComponent<BallonDefaultForce>();
		Props.Frame();
		// The default-force holder reacts to the top but not to the bottom. Entry sets the top to
		// the default force, and exit returns it to the startup force of -1, which is still in
		// effect at 2 s.
		holder.SendMessage("OnTriggerEnter", top.collider);
		holder.SendMessage("OnTriggerEnter", Props.Bottom.collider);
		Assert.Equal(Constants.ballonDefaultCF, top.constantForce.force);
		holder.SendMessage("OnTriggerExit", top.collider);
		Assert.Equal(new Vector3(0, -1, 0), top.constantForce.force);

		// The wind sound plays with the rose at x 40 and stops once the rose is moved to 80.
		GameObject rose = Props.Obj("windRose", null, 40, 2);
		rose.AddComponent<WindRoseController>();
		Props.Frame();
		Assert.True(gc.soundManager.CandyWind.isPlaying);
		rose.transform.position = new Vector3(80, 2, 0);
		Props.Frame();
		Assert.False(gc.soundManager.CandyWind.isPlaying);
	}
}

public class BallonPartTests
{
	public BallonPartTests() { Play.Fresh(); }

	[Fact]
	public void J36_StartPadGivesTheTopAForceOfMinusOneForFourSecondsAndLightsUpAfterTheBalloonLeaves()
	{
		Play.Level("theme01_level01");
		// The level start gives the top a force of -1, which holds through 4.4 s and has become
		// the default by 4.6 s.
		ConstantForce force = Props.Top.constantForce;
		Player.Run(0.6f);
		Assert.Equal(new Vector3(0, -1, 0), force.force);
		Player.Run(3.8f);
		Assert.Equal(new Vector3(0, -1, 0), force.force);
		Player.Run(0.2f);
		Assert.Equal(Constants.ballonDefaultCF, force.force);

		tk2dSprite pad = GameObject.Find("startPoint").GetComponent<tk2dSprite>();
		// After the bottom leaves the start trigger, the pad still shows its plain sprite at 1 s
		// and shows the lit one by 1.6 s.
		GameObject.Find("startTrigger").SendMessage("OnTriggerExit", Props.Bottom.collider);
		Player.Run(1f);
		Assert.Equal("start_table", pad.CurrentSprite.name);
		Player.Run(0.6f);
		Assert.Equal("start_table_on", pad.CurrentSprite.name);
	}

	[Fact]
	public void J36_RadarScaresTheFaceAndTurnsTheEyeTowardAKillerUntilItLeaves()
	{
		Play.Level("theme01_level01");
		var top = Props.Top.GetComponent<BallonTopController>();
		// The radar is a child of the top, and the bat sits 3 units to its right on the killer
		// layer.
		GameObject radar = Props.Obj("radar", Props.Top);
		radar.AddComponent<BallonRadarController>().topController = top;
		GameObject bat = Props.OnLayer("bat", "killer");
		bat.transform.position = Props.Top.transform.position + new Vector3(3, 0, 0);

		// Entry switches the face to scare and moves the eye more than 0.3 units toward the bat
		// within 1 s. Exit puts the eye back at its local origin, and the face returns to idle
		// within 0.6 s.
		radar.SendMessage("OnTriggerEnter", bat.collider);
		Assert.Equal("scare", top.faceAnimation.CurrentClip.name);
		Player.Run(1f);
		Assert.True(top.eye.transform.position.x > Props.Top.transform.position.x + 0.3f);
		radar.SendMessage("OnTriggerExit", bat.collider);
		Assert.Equal(Vector3.zero, top.eye.transform.localPosition);
		Player.Run(0.6f);
		Assert.Equal("idle", top.faceAnimation.CurrentClip.name);
	}

	[Fact]
	public void J36_RadarPointsRingTheTopLightUpForAKillerAndHoldTheEyeOnIt()
	{
		Application.LoadLevel("theme01_level01");
		var top = Props.Top.GetComponent<BallonTopController>();
		// With radarsIsActive set, the master script fills the radar container with 18 points
		// within 0.1 s.
		top.radarsIsActive = true;
		top.radarContainer.AddComponent<BallonRadarPointMasterController>().rad = top;
		Player.Run(0.1f);
		Assert.Equal(18, top.radarContainer.transform.childCount);

		GameObject point = GameObject.Find("point_40");
		GameObject bat = Props.OnLayer("bat", "killer");
		// A killer entering point_40 swaps the point to the active material and sets eyeMoving;
		// leaving swaps it back and clears the flag.
		point.SendMessage("OnTriggerEnter", bat.collider);
		Assert.Equal("point_actived", point.renderer.material.name);
		Assert.True(top.eyeMoving);
		point.SendMessage("OnTriggerExit", bat.collider);
		Assert.Equal("point_deactived", point.renderer.material.name);
		Assert.False(top.eyeMoving);
	}

	[Fact]
	public void J36_AHazardTouchingARopePopsTheBalloonAndGroundOnlyDragsTheBottom()
	{
		GameController gc = Play.Level("theme01_level01");
		GameObject ground = Props.OnLayer("ground", "ground");
		GameObject rope = GameObject.Find("right_rope");
		// Ground touching a rope does not end the game, and ground touching the bottom raises the
		// bottom's drag to 150.
		rope.SendMessage("OnCollisionEnter", Props.Hit(ground));
		Props.Bottom.SendMessage("OnCollisionEnter", Props.Hit(ground));
		Assert.True(gc.gameStatus);
		Assert.Equal(150, Props.Bottom.rigidbody.drag);

		// An active rope pushes the top away from the contact side, wherever the balloon is.
		rope.AddComponent<BallonRopeController>().SetController(gc.ballonController);
		gc.ballonController.transform.position = new Vector3(40, 30, 0);
		Player.Run(2f);
		Vector3 velocity = Props.Top.rigidbody.velocity;
		// A contact one unit to the right of the rope takes exactly 0.3 off the top's x velocity,
		// compared with the velocity just before the hit.
		rope.SendMessage("OnCollisionEnter", Props.Hit(ground, rope.transform.position + Vector3.right));
		Assert.Equal(velocity + new Vector3(-0.3f, 0, 0), Props.Top.rigidbody.velocity);

		// A killer touching the rope ends the game and plays the die face, and the finish panel
		// shows within 1 s.
		rope.SendMessage("OnCollisionEnter", Props.Hit(Props.OnLayer("thorn", "killer")));
		Assert.False(gc.gameStatus);
		Assert.Equal("die", Props.Top.GetComponent<BallonTopController>().faceAnimation.CurrentClip.name);
		Player.Run(1f);
		Assert.True(gc.finishPanel.activeSelf);
	}

	[Fact]
	public void J36_APadPinsTheTopForceWhileTheBottomComesThroughItsHelperAndSitsOnIt()
	{
		Play.Level("theme01_level01");
		ConstantForce force = Props.Top.constantForce;
		GameObject pad = Props.Obj("pad", null, 30, 0);
		pad.AddComponent<UISprite>();
		pad.AddComponent<StartPointController>();
		GameObject helper = Props.Obj("padTrigger", pad);
		helper.AddComponent<BoxCollider>().isTrigger = true;
		helper.AddComponent<PointCollisionHelper>();
		Props.Frame();
		// The pad ignores the bottom's contact until its helper trigger has seen the bottom. After
		// that, a contact sets the top's force y to -2, and a contact exit restores the earlier
		// force.
		Vector3 before = force.force;

		pad.SendMessage("OnCollisionStay", Props.Hit(Props.Bottom));
		Assert.Equal(before, force.force);
		helper.SendMessage("OnTriggerEnter", Props.Bottom.collider);
		pad.SendMessage("OnCollisionStay", Props.Hit(Props.Bottom));
		Assert.Equal(-2, force.force.y);
		pad.SendMessage("OnCollisionExit", Props.Hit(Props.Bottom));
		Assert.Equal(before, force.force);
	}

	[Fact]
	public void J36_FloatingGroundThrowsConfettiOnTheTopThatStopsAfterThreeSecondsAndGoes()
	{
		Play.Level("theme01_level01");
		GameObject ground = Props.OnLayer("groundInAir", "groundinair");
		ground.AddComponent<GroundInAirController>();

		// The confetti spawns at the contact's x and y with z set to 0, parented to the top. Its
		// emission stops by 3.1 s, and the object is destroyed by 3.7 s.
		ground.SendMessage("OnCollisionEnter", Props.Hit(Props.Top, new Vector3(4, 5, -3)));
		GameObject confetti = GameObject.Find("balonConfeti(Clone)");
		Assert.Same(Props.Top.transform, confetti.transform.parent);
		Assert.Equal(new Vector3(4, 5, 0), confetti.transform.position);
		Player.Run(3.1f);
		Assert.False(confetti.particleSystem.enableEmission);
		Assert.True(confetti);
		Player.Run(0.6f);
		Assert.False(confetti);
	}

	[Fact]
	public void J36_IvyFrameLiftsItsColliderToThatGrowthHeight()
	{
		GameObject ivy = Props.Obj("liveIvy");
		var sprite = ivy.AddComponent<tk2dSprite>();
		var controller = ivy.AddComponent<LiveIvyController>();
		controller.customCollider = Props.Obj("ivyCollider", ivy).transform;
		controller.customCollider.gameObject.AddComponent<BoxCollider>();
		Props.Frame();
		sprite.SetSprite(7);
		// Sprite frame 7 moves the collider to the height pinned here, leaving x and z at 0.
		Assert.Equal(new Vector3(0, 3.389237f, 0), controller.customCollider.localPosition);
	}
}

public class SoftBodyTests
{
	public SoftBodyTests() { Play.Fresh(); }

	static T Body<T>() where T : Component
	{
		// Each body is named after its script type and gets a mesh filter with an empty mesh and a
		// renderer before the script is added.
		GameObject g = Props.Obj(typeof(T).Name);
		g.AddComponent<MeshFilter>().mesh = new Mesh();
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<T>();
	}
	static GameObject Node(float x, float y)
	{
		GameObject g = Props.Obj("point", null, x, y);
		// Creates a ring or centre node: an object with a rigidbody at the given point.
		g.AddComponent<Rigidbody>();
		return g;
	}
	/// <summary>One joint on the centre per ring node, in order, and each node's spring to the next, the last to the first.</summary>
	static void AssertRing(GameObject centre, IList<GameObject> ring, int count)
	{
		Assert.Equal(count, ring.Count);
		// Compares the centre's joints with the ring, in order. The modulo wraps the last spring
		// back to the first, so for three nodes 0 links to 1, 1 to 2, and 2 to 0.
		Assert.Equal(ring.Select(n => n.rigidbody), centre.GetComponents<ConfigurableJoint>().Select(j => j.connectedBody));
		for (int i = 0; i < count; i++)
			Assert.Same(ring[(i + 1) % count].rigidbody, ring[i].GetComponent<SpringJoint>().connectedBody);
	}

	[Fact]
	public void J37_SoftBodyBuildersMakeOneRingOfNodesEachJointedToTheCentreAndSpringsClosingTheRing()
	{
		GameObject anchor = Node(0, 0);
		// jellyMesh connects its centre to this fixed joint on the anchor.
		anchor.AddComponent<FixedJoint>();
		Seed seed = Body<Seed>();
		Seed1 seed1 = Body<Seed1>();
		mesh blob = Body<mesh>();
		jellyMesh jelly = Body<jellyMesh>();
		jelly.Anchor = anchor;
		SeedOpt opt = Body<SeedOpt>();
		opt.centerObj = Node(0, 0);
		// SeedOpt gets six nodes on a unit circle, one radian apart. SeedO gets three nodes two
		// radians apart and uses a Geometry plane as its mesh source.
		opt.points = Enumerable.Range(0, 6).Select(i => Node(Mathf.Sin(i), Mathf.Cos(i))).ToList();
		GameObject plane = Props.Obj("plane");
		plane.AddComponent<Geometry>();
		SeedO hand = Body<SeedO>();
		hand.meshObject = plane;
		hand.centerObj = Node(0, 0);
		hand.points = Enumerable.Range(0, 3).Select(i => Node(Mathf.Sin(2 * i), Mathf.Cos(2 * i))).ToList();
		// Over two frames, the materials are read after the first and compared after the second,
		// so each renderer must keep the same material instance.
		Props.Frame();
		Material[] drawn = { blob.renderer.material, jelly.renderer.material, hand.renderer.material };
		Props.Frame();

		// The 20-node builders, the 6-node SeedOpt and the 3-node SeedO all pass the ring check.
		// jellyMesh's 20 ring triangles give 60 indices, and the mesh blob has 21 vertices, one
		// per ring node plus the centre.
		AssertRing(seed.centralNode, seed.peripheralNodes, 20);
		AssertRing(seed1.centralNode, seed1.peripheralNodes, 20);
		AssertRing(blob.centralNode, blob.peripheralNodes, 20);
		AssertRing(jelly.centralNode, jelly.peripheralNodes, 20);
		AssertRing(opt.centerObj, opt.points, 6);
		AssertRing(hand.centerObj, hand.points, 3);
		Assert.Equal(4, plane.GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.True(drawn.SequenceEqual(new[] { blob.renderer.material, jelly.renderer.material, hand.renderer.material }));
		Assert.Same(jelly.centralNode.rigidbody, anchor.GetComponent<FixedJoint>().connectedBody);
		Assert.All(jelly.peripheralNodes, n => Assert.Same(jelly.centralNode, n.GetComponent<jellyMeshNode>().centralNode));
		Assert.Equal(60, jelly.GetComponent<MeshFilter>().mesh.triangles.Length);
		Assert.Equal(21, blob.GetComponent<MeshFilter>().mesh.vertices.Length);
	}

	[Fact]
	public void J37_MeshToJellyMakesANodePerVertexOfTheGeometryPlaneRingedAroundTheLastOne()
	{
		GameObject plane = Props.Obj("plane");
		plane.AddComponent<Geometry>();
		// The plane gets one frame to build its four vertices before MeshToJelly reads them.
		Props.Frame();
		GameObject root = Node(0, 0);
		root.AddComponent<FixedJoint>();
		var jelly = Props.Obj("jelly").AddComponent<MeshToJelly>();
		jelly.meshObject = plane;
		jelly.root = root;
		Props.Frame();

		// Four vertices give four nodes. The last node becomes the centre, fixed to the root, and
		// the first three form the ring.
		Assert.Equal(4, jelly.points.Count);
		Assert.Same(jelly.points[3], jelly.centerObj);
		AssertRing(jelly.centerObj, jelly.points.Take(3).ToList(), 3);
		Assert.Same(jelly.centerObj.rigidbody, root.GetComponent<FixedJoint>().connectedBody);
		// SeedO with meshToJelly builds the same three-node ring from the plane. Each jelly node
		// carries its vertex index, 0 to 3, and ring nodes lie 1.9 from the centre.
		var seedO = Props.Obj("seedO").AddComponent<SeedO>();
		seedO.meshObject = plane;
		seedO.meshToJelly = true;
		seedO.drawMesh = false;
		seedO.centerObj = Node(0, 0);
		Props.Frame();
		AssertRing(seedO.centerObj, seedO.points.Take(3).ToList(), 3);
		Assert.Equal(new[] { 0, 1, 2, 3 }, jelly.points.Select(p => p.GetComponent<JellyColliders>().index));
		Assert.Equal(1.9f, Vector3.Distance(jelly.points[0].transform.position, jelly.centerObj.transform.position), 4);
	}

	[Fact]
	public void J37_JellyNodeSticksToTheBalloonAndLetsGoAfterAHeldPull()
	{
		GameObject node = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		node.AddComponent<Rigidbody>();
		node.AddComponent<jellyMeshNode>().centralNode = Props.Obj("centerNode", null, 0, -1);
		GameObject bottom = Props.OnLayer("_ballon_bottom", "ballon");
		bottom.AddComponent<Rigidbody>();
		Props.Frame();

		// Touching the balloon bottom adds a FixedJoint to it. Holding the mouse for 0.3 s (18
		// frames) keeps the joint while pushing the node up, and by 0.4 s the joint is removed and
		// the bottom is moving upward.
		node.SendMessage("OnCollisionEnter", Props.Hit(bottom));
		FixedJoint joint = node.GetComponent<FixedJoint>();
		Assert.Same(bottom.rigidbody, joint.connectedBody);
		Input.SetMouseButton(0, true);
		Player.Run(0.3f);
		Rigidbody heldAfter18Frames = joint.connectedBody;
		float pushAfter18Frames = node.rigidbody.velocity.y;
		Player.Run(0.1f);
		Input.SetMouseButton(0, false);
		Assert.Same(bottom.rigidbody, heldAfter18Frames);
		Assert.True(pushAfter18Frames > 0);
		Assert.Null(joint.connectedBody);
		Assert.Null(node.GetComponent<FixedJoint>());
		Assert.True(bottom.rigidbody.velocity.y > 0);
	}
}

public class EffectTests
{
	public EffectTests() { Play.Fresh(); }

	[Fact]
	public void J38_EffectHelpersTurnMoveAndScrollTheirObjectsOverTime()
	{
		// A main camera 10 units back, tagged so that Camera.main finds it, for the scripts that
		// read the camera or map the mouse into the world.
		GameObject cameraObject = Props.Obj("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.transform.position = new Vector3(0, 0, -10);
		var spin = Props.Obj("spin").AddComponent<CFX2_AutoRotate>();
		var randomDir = Props.Obj("randomDir").AddComponent<CFX_Demo_RandomDir>();
		var drift = Props.Obj("drift").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		var orbit = Props.Obj("orbit", null, 10, 0).AddComponent<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = Props.Obj("centre").transform;
		GameObject scroll = Props.Obj("scroll");
		// A scale of (2,1,3) comes out as a texture scale of (10,15).
		scroll.transform.localScale = new Vector3(2, 1, 3);
		scroll.AddComponent<MeshRenderer>();
		scroll.AddComponent<TextureOffsetAnimation>();
		var scanner = Props.Obj("scanner").AddComponent<ScanerAgent>();
		var look = Props.Obj("dummy").AddComponent<dummy>();
		look.point = Props.Obj("point", null, 0, 5);
		var caster = Props.Obj("cast").AddComponent<cast>();
		Input.mousePosition = new Vector3(640, 240, 0); // 5 units right of the camera
		Input.SetMouseButton(0, true);
		Props.Frame();
		Input.SetMouseButton(0, false);
		Player.Run(1f);
		// The rates are checked against Time.time: spin at 40 degrees per second on y, orbit at 30
		// degrees per second on a 10-unit radius, texture offset at -3 per second, scanner at 20
		// units per second, and cast at 1.7 per second from its clicked start at x 5.
		float t = Time.time;

		Assert.Equal(0, randomDir.transform.eulerAngles.x, 3);
		Assert.Equal(0, randomDir.transform.eulerAngles.z, 3);
		Assert.Equal(40 * t, spin.transform.eulerAngles.y, 2);
		Assert.True(drift.transform.position.z > 0);
		Assert.Equal(0, drift.transform.position.x + drift.transform.position.y);
		float turned = Mathf.Deg2Rad * 30 * t;
		Assert.Equal(new Vector3(10 * Mathf.Cos(turned), 0, -10 * Mathf.Sin(turned)), orbit.transform.position);
		Material material = scroll.renderer.material;
		Assert.Equal(new Vector2(10, 15), material.mainTextureScale);
		Assert.Equal(-3 * t, material.mainTextureOffset.x, 3);
		Assert.Equal(20 * t, scanner.transform.position.x, 3);
		// The dummy points at the object 5 units straight above it and ends at 270 degrees on z.
		Assert.Equal(270, look.transform.eulerAngles.z, 3);
		Assert.Equal(5 + 1.7f * t, caster.transform.position.x, 3);
		Assert.Equal(0, caster.transform.position.z);
	}

	[Fact]
	public void J38_TheScannerAndCastMarkHalfwayBetweenTheCollidersAboveAndBelow()
	{
		// The roof at y 6 and the floor at -2, each 1 thick, leave a gap from -1.5 to 5.5. The
		// scanner's mark, named after both colliders, sits at the middle height 2 and has moved
		// past x 12.
		Props.Obj("roof", null, 0, 6).AddComponent<BoxCollider>().size = new Vector3(100, 1, 1);
		Props.Obj("floor", null, 0, -2).AddComponent<BoxCollider>().size = new Vector3(100, 1, 1);
		Props.Obj("scanner").AddComponent<ScanerAgent>();
		Player.Run(0.7f);
		Transform mark = GameObject.Find("roof::::floor").transform;
		Assert.Equal(2, mark.position.y, 3);
		Assert.True(mark.position.x > 12);

		var caster = Props.Obj("cast", null, 3, 0).AddComponent<cast>();
		caster.gizmo1 = Props.Obj("gizmo1");
		caster.gizmo2 = Props.Obj("gizmo2");
		caster.mid = Props.Obj("mid");
		// The cast at x 3 puts gizmo1 on the roof's lower face at 5.5 and mid halfway down the gap
		// at 2.
		caster.SendMessage("middleBookmark");
		Assert.Equal(new Vector3(3, 5.5f, 0), caster.gizmo1.transform.position);
		Assert.Equal(new Vector3(3, 2, 0), caster.mid.transform.position);
	}

	[Fact]
	public void J38_SecondTimerShowsMinutesAndSeconds()
	{
		GameObject timer = Props.Obj("timer");
		UILabel label = timer.AddComponent<UILabel>();
		var seconds = timer.AddComponent<SecondTimer>();
		// The timer counts only after setActive. Sixty-five 1 s frames then show 01:05, a paused
		// frame changes nothing, reset shows 00:00, and one frame after resume shows 00:01.
		Player.Frame(1);
		seconds.setActive();
		for (int i = 0; i < 65; i++) Player.Frame(1);
		Assert.Equal("01:05", label.text);
		seconds.pause();
		Player.Frame(1);
		Assert.Equal("01:05", label.text);
		seconds.reset();
		Assert.Equal("00:00", label.text);
		seconds.resume();
		Player.Frame(1);
		Assert.Equal("00:01", label.text);
	}

	[Fact]
	public void J38_FingerStampFromATouchFacesTheBalloonAndTheTrailStartsHiddenAtItsMeshScale()
	{
		Play.Level("theme01_level04");
		// Camera following is switched off so the screen-to-world mapping stays fixed. unit is
		// world units per pixel, and the touch lands 4 units to the right of the top.
		Camera.main.GetComponent<CameraController>().enabled = false;
		Vector3 top = Props.Top.transform.position - Camera.main.transform.position;
		float unit = 2 * Camera.main.orthographicSize / Screen.height;
		Input.touches.Add(new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f + (top.x + 4) / unit, Screen.height / 2f + top.y / unit) });
		Props.Frame();
		Input.touches.Clear();
		Props.Frame();
		// The stamp, to the right of the balloon, faces it at 90 degrees; moving the top 3 units
		// above the stamp turns it to 0.
		Assert.Equal(90, GameObject.Find("GasLeak(Clone)").transform.eulerAngles.z, 1);
		// The stamp goes on turning to face the balloon.
		Transform stamp = GameObject.Find("GasLeak(Clone)").transform;
		Props.Top.transform.position = stamp.position + Vector3.up * 3;
		Props.Frame();
		Assert.Equal(0, stamp.eulerAngles.z, 1);

		GameObject trailObject = Props.Obj("fingerTrail");
		var trail = trailObject.AddComponent<FingerTrailController>();
		trail.izMesh = Props.Obj("trailMesh", trailObject).AddComponent<MeshRenderer>();
		trail.izMesh.transform.localScale = Vector3.one * 0.5f;
		Props.Frame();
		// The trail mesh starts hidden, and with a mesh scale of 0.5 the controller's scaleFactor
		// reads 1.5.
		Assert.False(trail.izMesh.enabled);
		Assert.Equal(1.5f, trail.scaleFactor);
	}
}
