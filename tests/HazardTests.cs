/*
 * Builds each hazard by hand on a loaded level: its controller, body, waypoints and activator
 * triggers. It then drives the hazard as Unity would, sending trigger and animation-event messages
 * by hand, setting sprite frames to mark where an animation ends and running frames of the player
 * loop for set times. Each test checks how the hazard acts on the balloon top and on the level's
 * SoundManager sounds, and that Pause then Replay puts it back and re-arms its activator. Moves
 * that physics would make are done by setting positions directly. xUnit makes a new instance for
 * each test, so the constructor's setup runs again each time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The level hazards (J25..J31), each built on a level scene with the objects its scripts
/// use and driven as Unity would: trigger messages, animation events, sprite frames and frames.</summary>
public class HazardTests
{
	/// <summary>
	/// The balloon's top object in the loaded level; pushes and lift changes are read from its
	/// rigidbody, its constant force and its sprite.
	/// </summary>
	readonly GameObject top;
	/// <summary>
	/// The level's SoundManager, whose AudioSources show whether a hazard's sound is playing.
	/// </summary>
	readonly SoundManager sound;

	public HazardTests()
	{
		Play.Fresh();
		sound = Play.Level("theme01_level01").soundManager;
		top = GameObject.Find("__ballon_top");
	}

	static GameObject Obj(string name, GameObject parent = null) { return Scenes.Obj(name, parent); }
	static GameObject At(string name, GameObject parent, float x, float y)
	{
		GameObject g = Obj(name, parent);
		// Sets the world position, so under a parent the local position becomes whatever offset
		// reaches (x, y, 0).
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}
	/// <summary>A trigger box with its script, as the activators and waypoints are placed.</summary>
	static T Trigger<T>(string name, GameObject parent, float x, float y) where T : MonoBehaviour
	{
		GameObject g = At(name, parent, x, y);
		// The collider is added and made a trigger before the script, because a script added to an
		// active object runs Awake and OnEnable inside AddComponent and would otherwise not find
		// it.
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g.AddComponent<T>();
	}
	/// <summary>A hazard's body: sprite, animator, renderer and a collider on the given layer.</summary>
	static GameObject Body(GameObject parent, string layer)
	{
		GameObject body = Obj("body", parent);
		// A zero local position puts the body on its parent, so the body starts where the hazard
		// root was placed.
		body.transform.localPosition = Vector3.zero;
		body.layer = LayerMask.NameToLayer(layer);
		body.AddComponent<tk2dSprite>();
		body.AddComponent<tk2dSpriteAnimator>();
		body.AddComponent<MeshRenderer>();
		body.AddComponent<SphereCollider>();
		return body;
	}
	/// <summary>What Unity's physics sends when the object's collider enters the trigger.</summary>
	static void Enter(Component trigger, GameObject who) { trigger.SendMessage("OnTriggerEnter", who.collider); }
	/// <summary>Pause, then Replay: the game's reset of every ResetComponent in the scene.</summary>
	static void Replay()
	{
		Scenes.Click("Button_Pause");
		Scenes.Click("Button_Replay");
		Player.Frame(1f / 60);
	}
	/// <summary>Plays on until the balloon is in flight: released 1.9 s after it is placed, and
	/// the start pad's startup pull over 4 s after it began at 0.6 s.</summary>
	static void Airborne() { Player.Run(4.6f); }
	/// <summary>
	/// Null both before any Play and after Stop, since the animator clears CurrentClip on Stop.
	/// </summary>
	static string Clip(tk2dSpriteAnimator a) { return a.CurrentClip == null ? null : a.CurrentClip.name; }
	/// <summary>The impulse given to the balloon top points from the hazard to the balloon.</summary>
	void AssertPushedAwayFrom(GameObject hazard, Vector3 velocityBefore)
	{
		// Only the in-plane direction is compared: z is dropped so that a hazard in front of or
		// behind the balloon's plane, like the dynamite at z 1, still gives the expected
		// direction.
		Vector3 away = top.transform.position - hazard.transform.position;
		away.z = 0;
		// Compares unit vectors, so the size of the push is not checked here; the barrel test
		// checks it separately.
		Assert.Equal(Vector3.Normalize(away), Vector3.Normalize(top.rigidbody.velocity - velocityBefore));
	}

	// J25 Bat

	BatController Bat(out BatActivator activator, out BatWayPointController[] points)
	{
		// The root is at (5, 2) and the waypoints come at (7, 3) then (6, 3), so the second point
		// lies left of the first.
		GameObject root = At("bat", null, 5, 2);
		var bat = root.AddComponent<BatController>();
		GameObject body = Body(root, "killer");
		bat.batBodySprite = body.GetComponent<tk2dSprite>();
		bat.batBodyAnimation = body.GetComponent<tk2dSpriteAnimator>();
		points = new BatWayPointController[2];
		for (int i = 0; i < 2; i++)
		{
			points[i] = Trigger<BatWayPointController>("waypoint_" + i, root, 7 - i, 3);
			// objectIndex matches the waypoint's place in bat.points.
			points[i].objectIndex = i;
			points[i].controller = bat;
			bat.points.Add(points[i].transform);
		}
		// Set to 1, the index of the second and last waypoint added above.
		bat.lastPoint = 1;
		activator = Trigger<BatActivator>("batActivator", null, 2, 2);
		activator.controller = bat;
		// One frame runs Start on the new scripts before the test acts.
		Player.Frame(1f / 60);
		return bat;
	}

	[Fact]
	public void J25_BatWakesOnceFliesItsWaypointsAndTheLastEndsItsSound()
	{
		BatActivator activator; BatWayPointController[] points;
		BatController bat = Bat(out activator, out points);
		Transform body = bat.batBodySprite.transform;
		Enter(activator, top);
		// The wake clip must start in the same message that handles the trigger, before any frame
		// runs.
		Assert.Equal("bat_awake", Clip(bat.batBodyAnimation));
		Assert.False(bat.batSleepCollider.activeSelf);
		// Setting the last wake frame is how the end of the animation reaches the bat, because the
		// sprite changes only when set; the bat is expected to fly after this.
		bat.batBodySprite.SetSprite("bat_awake_4");
		// 1.5 s is 90 frames of 1/60 s, by which the body is expected to sit exactly on the first
		// waypoint.
		Player.Run(1.5f);
		Assert.Equal(points[0].transform.position, body.position);
		Assert.True(sound.batSound.isPlaying);

		// The body's entry into the waypoint trigger is sent by hand, as physics would send it
		// when the bat reaches the point.
		Enter(points[0], body.gameObject);
		Assert.Equal("bat_fly_left", Clip(bat.batBodyAnimation));
		Player.Run(1.5f);
		Assert.Equal(points[1].transform.position, body.position);
		Enter(points[1], body.gameObject);
		Assert.False(sound.batSound.isPlaying);
		Assert.False(body.renderer.enabled);

		// A second entry does not wake it again, so it stays silent.
		Enter(activator, top);
		// A short run gives a wrongly repeated wake time to start before the test checks that the
		// bat stayed asleep.
		Player.Run(0.2f);
		Assert.Equal("bat_sleep", Clip(bat.batBodyAnimation));
		Assert.False(sound.batSound.isPlaying);
	}

	[Fact]
	public void J25_ReplayPutsTheBatBackAsleepAndRearmsItsActivator()
	{
		BatActivator activator; BatWayPointController[] points;
		BatController bat = Bat(out activator, out points);
		Transform body = bat.batBodySprite.transform;
		Vector3 start = body.position;
		Enter(activator, top);
		bat.batBodySprite.SetSprite("bat_awake_4");
		Player.Run(0.5f);
		// After 0.5 s the bat has left its start, so the later equality shows a reset and not a
		// bat that never moved.
		Assert.NotEqual(start, body.position);

		Replay();
		// Running 0.5 s after Replay checks that the bat stays at its start instead of carrying on
		// its flight.
		Player.Run(0.5f);
		Assert.Equal(start, body.position);
		Assert.Equal("bat_sleep", Clip(bat.batBodyAnimation));
		Assert.True(bat.batSleepCollider.activeSelf);
		Enter(activator, top);
		Assert.Equal("bat_awake", Clip(bat.batBodyAnimation));
	}

	[Fact]
	public void J25_ABatPutBackByReplayNoLongerDrivesTheBatSound()
	{
		BatActivator activator, other; BatWayPointController[] points, otherPoints;
		// The first bat is woken, then put back mid-flight by Replay.
		Bat(out activator, out points);
		// Built by the same helper, so it has the first bat's names and place; only the references
		// held here tell the two apart.
		BatController second = Bat(out other, out otherPoints);
		Transform body = second.batBodySprite.transform;
		Enter(activator, top);
		Player.Run(0.5f);
		Replay();

		// The other bat flies its whole path; its last waypoint ends the sound.
		Enter(other, top);
		second.batBodySprite.SetSprite("bat_awake_4");
		Player.Run(1.5f);
		Enter(otherPoints[0], body.gameObject);
		Player.Run(1.5f);
		Enter(otherPoints[1], body.gameObject);
		Player.Run(0.2f);
		// The sound must be off here even though the first bat was cut off mid-flight instead of
		// reaching its own last waypoint.
		Assert.False(sound.batSound.isPlaying);
	}

	// J26 Bee

	BeeController Bee(out BeeActivator activator, out BeeWayPointController[] points)
	{
		GameObject root = At("bee", null, 5, 2);
		var bee = root.AddComponent<BeeController>();
		GameObject body = Body(root, "killer_bee");
		// The bee's body has a Rigidbody, whose isKinematic the tests read to see whether it is
		// held still or free.
		body.AddComponent<Rigidbody>();
		bee.beeBodySprite = body.GetComponent<tk2dSprite>();
		bee.beeBodyAnimation = body.GetComponent<tk2dSpriteAnimator>();
		points = new BeeWayPointController[2];
		for (int i = 0; i < 2; i++)
		{
			// Waypoints at (7, 3) and (9, 3), both right of the root at (5, 2).
			points[i] = Trigger<BeeWayPointController>("waypoint_" + i, root, 7 + 2 * i, 3);
			points[i].objectIndex = i;
			points[i].controller = bee;
			bee.points.Add(points[i].transform);
		}
		bee.lastPoint = 1;
		activator = Trigger<BeeActivator>("beeActivator", null, 2, 2);
		activator.controller = bee;
		Player.Frame(1f / 60);
		return bee;
	}

	[Fact]
	public void J26_BeeWakesOnceFliesItsWaypointsAndTheLastEndsItsSound()
	{
		BeeActivator activator; BeeWayPointController[] points;
		BeeController bee = Bee(out activator, out points);
		GameObject body = bee.beeBodySprite.gameObject;
		// The body starts inactive and must appear only when the activator is entered.
		Assert.False(body.activeSelf);
		Enter(activator, top);
		Assert.True(body.activeSelf);
		Assert.False(body.rigidbody.isKinematic);
		Player.Run(1.5f);
		Assert.Equal(points[0].transform.position, body.transform.position);
		Assert.True(sound.beeSound.isPlaying);

		// Both waypoints lie right of the bee's origin, the next further right: it turns right.
		Enter(points[0], body);
		Assert.Equal("bee_1_fly_right", Clip(bee.beeBodyAnimation));
		Player.Run(1.5f);
		Assert.Equal(points[1].transform.position, body.transform.position);
		Enter(points[1], body);
		Assert.False(sound.beeSound.isPlaying);

		Enter(activator, top);
		Player.Run(0.2f);
		// After the path ends, a second entry must not move the bee off its last waypoint.
		Assert.Equal(points[1].transform.position, body.transform.position);
		Assert.False(sound.beeSound.isPlaying);
	}

	[Fact]
	public void J26_ReplayHidesTheBeeAtItsStartAndRearmsItsActivator()
	{
		BeeActivator activator; BeeWayPointController[] points;
		BeeController bee = Bee(out activator, out points);
		GameObject body = bee.beeBodySprite.gameObject;
		Vector3 start = body.transform.position;
		Enter(activator, top);
		Player.Run(0.5f);

		Replay();
		Assert.False(sound.beeSound.isPlaying);
		Assert.False(body.activeSelf);
		Assert.Equal(start, body.transform.position);
		Assert.True(body.rigidbody.isKinematic);
		// The body is kinematic right after Replay and is expected to be free again within 1 s.
		Player.Run(1);
		Assert.False(body.rigidbody.isKinematic);
		Enter(activator, top);
		Assert.True(body.activeSelf);
	}

	[Fact]
	public void J26_ABeePutBackByReplayNoLongerDrivesTheBeeSound()
	{
		BeeActivator activator, other; BeeWayPointController[] points, otherPoints;
		Bee(out activator, out points);
		BeeController second = Bee(out other, out otherPoints);
		GameObject body = second.beeBodySprite.gameObject;
		Enter(activator, top);
		Player.Run(0.5f);
		Replay();

		// The other bee flies its whole path; its last waypoint ends the sound.
		Enter(other, top);
		Player.Run(1.5f);
		Enter(otherPoints[0], body);
		Player.Run(1.5f);
		Enter(otherPoints[1], body);
		Player.Run(0.2f);
		Assert.False(sound.beeSound.isPlaying);
	}

	// J27 Spider

	[Fact]
	public void J27_SpiderDropsOnItsThreadToTheEndPointAndClimbsBack()
	{
		GameObject root = Obj("spider");
		var spider = root.AddComponent<SpiderController>();
		// The start (5, 6) and the end (5, 2) are four units apart vertically, and the body begins
		// on the start point.
		spider.spiderStartPoint = At("start", root, 5, 6).transform;
		spider.spiderEndPoint = At("end", root, 5, 2).transform;
		spider.spiderBody = At("body", root, 5, 6);
		spider.spiderBodyAnimation = spider.spiderBody.AddComponent<tk2dSpriteAnimator>();
		spider.lineRenderer = root.AddComponent<LineRenderer>();
		var activator = Trigger<SpiderActivator>("spiderActivator", null, 2, 2);
		activator.controller = spider;
		Player.Frame(1f / 60);
		Transform body = spider.spiderBody.transform;

		Enter(activator, top);
		Assert.Equal("spider_go", Clip(spider.spiderBodyAnimation));
		// By 3.2 s (about 192 frames) the drop is expected to be done, with the thread's line
		// running from the start point to the body.
		Player.Run(3.2f);
		Assert.Equal(spider.spiderEndPoint.position, body.position);
		Assert.Equal(spider.spiderStartPoint.position, spider.lineRenderer.positions[0]);
		Assert.Equal(body.position, spider.lineRenderer.positions[1]);
		// After two more seconds the animator is expected to have stopped; five seconds after that
		// the body is back at the start, with the line's end following it.
		Player.Run(2);
		Assert.Null(Clip(spider.spiderBodyAnimation));
		Player.Run(5);
		Assert.Equal(spider.spiderStartPoint.position, body.position);
		Assert.Equal(body.position, spider.lineRenderer.positions[1]);
	}

	// J28 Barrel

	[Fact]
	public void J28_BarrelLitByTheBalloonBlowsUpAndPushesItAway()
	{
		GameObject root = At("barrel", null, 3, 3);
		var barrel = root.AddComponent<BarrelController>();
		barrel.barrelBody = Body(root, "killer");
		barrel.barrelBodySprite = barrel.barrelBody.GetComponent<tk2dSprite>();
		// Sets the first sprite name so the reset can be checked by name; the barrel's own
		// collection gives this name id 0.
		barrel.barrelBodySprite.SetSprite("barrel");
		barrel.barrelBodyAnimation = barrel.barrelBody.GetComponent<tk2dSpriteAnimator>();
		barrel.barrelBody.AddComponent<BarrelAnimationController>().objectController = barrel;
		barrel.sparks = Obj("sparks", root);
		// Sparks start hidden, so lighting shows as them becoming active.
		barrel.sparks.SetActive(false);
		barrel.wick = Obj("wick", root);
		barrel.shaker = root.AddComponent<ExplosionShake>();
		barrel.activator = Trigger<BarrelActivator>("barrelActivator", null, 1, 2);
		barrel.activator.controller = barrel;
		// Played into flight before lighting, because the push is read from the balloon's
		// velocity.
		Airborne();

		Enter(barrel.activator, top);
		Assert.True(barrel.sparks.activeSelf);
		// Sent as the animation event would be: to every script on the body, including
		// BarrelAnimationController.
		barrel.barrelBody.SendMessage("ExplotionEffect");
		Assert.False(barrel.sparks.activeSelf);
		Assert.False(barrel.wick.activeSelf);
		Assert.Equal("Explosion", Clip(barrel.barrelBodyAnimation));
		Vector3 velocity = top.rigidbody.velocity;
		// Setting the last explosion frame marks the animation's end; the body is expected hidden
		// and the push given at this point.
		barrel.barrelBodySprite.SetSprite("dynamite_explosion_4");
		Assert.False(barrel.barrelBody.activeSelf);
		AssertPushedAwayFrom(root, velocity);
		// A velocity change of windMagnitude / mass is what Rigidbody.AddForce gives here for an
		// impulse of windMagnitude; for example, 10 on a mass of 2 gives 5, checked to 3 decimal
		// places.
		Assert.Equal(barrel.windMagnitude / top.rigidbody.mass, (top.rigidbody.velocity - velocity).magnitude, 3);

		Replay();
		Assert.True(barrel.barrelBody.activeSelf);
		// The sprite name shows that the body went back to its unexploded sprite.
		Assert.Equal("barrel", barrel.barrelBodySprite.CurrentSprite.name);
		Assert.True(barrel.wick.activeSelf);
		Assert.False(barrel.sparks.activeSelf);
		Enter(barrel.activator, top);
		Assert.True(barrel.sparks.activeSelf);
	}

	// J29 Dynamite

	[Fact]
	public void J29_DynamiteLitAfterItsDelayBlowsPushesTheBalloonAwayAndDropsItsRocks()
	{
		GameObject root = At("22_dynamite_type_b", null, -3, 4);
		root.transform.position = new Vector3(-3, 4, 1); // a unit behind the balloon's plane
		var dynamite = root.AddComponent<DynamiteController>();
		dynamite.dynamiteBody = Body(root, "killer");
		dynamite.dynamiteBodySprite = dynamite.dynamiteBody.GetComponent<tk2dSprite>();
		dynamite.dynamiteBodySprite.SetSprite("dynamite");
		dynamite.dynamiteBodyAnimation = dynamite.dynamiteBody.GetComponent<tk2dSpriteAnimator>();
		dynamite.dynamiteBody.AddComponent<DynamiteAnimationController>().objectController = dynamite;
		dynamite.sparks = Obj("sparks", root);
		dynamite.sparks.SetActive(false);
		dynamite.wicks = Obj("wicks", root);
		dynamite.shaker = root.AddComponent<ExplosionShake>();
		// The rock is placed after the root moved, so it sits at world z 0; that is why Replay
		// expects it back at (-3, 5, 0).
		GameObject rock = At("rock", Obj("rocks", root), -3, 5);
		rock.AddComponent<Rigidbody>().isKinematic = true;
		dynamite.stones = new List<Rigidbody> { rock.rigidbody };
		dynamite.withStones = true;
		dynamite.activator = Trigger<DynamiteActivator>("dynamiteActivator", null, -1, 2);
		dynamite.activator.controller = dynamite;
		Player.Frame(1f / 60);

		Enter(dynamite.activator, top);
		// Nothing shows at 1.9 s and the sparks show by 2.1 s, so the lighting delay ends between
		// the two.
		Player.Run(1.9f);
		Assert.False(dynamite.sparks.activeSelf);
		Player.Run(0.2f);
		Assert.True(dynamite.sparks.activeSelf);
		Assert.True(sound.dynamiteSparksSound.isPlaying);

		dynamite.dynamiteBody.SendMessage("ExplotionEffect");
		Assert.False(dynamite.sparks.activeSelf);
		Assert.False(dynamite.wicks.activeSelf);
		Assert.False(sound.dynamiteSparksSound.isPlaying);
		Assert.Equal("Explosion", Clip(dynamite.dynamiteBodyAnimation));
		Vector3 velocity = top.rigidbody.velocity;
		dynamite.dynamiteBodySprite.SetSprite("dynamite_explosion_4");
		Assert.False(dynamite.dynamiteBody.activeSelf);
		AssertPushedAwayFrom(root, velocity);
		Assert.False(rock.rigidbody.isKinematic);
		Assert.True(rock.rigidbody.useGravity);

		// The rock falls (as physics would move it) and, once clear of its place, goes in front.
		rock.transform.position += new Vector3(0, -2, 0);
		Player.Frame(1f / 60);
		Assert.Equal(-2, rock.transform.position.z);

		Replay();
		Assert.True(dynamite.dynamiteBody.activeSelf);
		Assert.Equal("dynamite", dynamite.dynamiteBodySprite.CurrentSprite.name);
		Assert.True(dynamite.wicks.activeSelf);
		Assert.Equal(new Vector3(-3, 5, 0), rock.transform.position);
		Assert.True(rock.rigidbody.isKinematic);
	}

	// J30 Mine cart

	MineBarrowController Cart()
	{
		// The cart root is at (6, 5) with a kinematic body, and its gold piece at (6, 6) starts
		// with a non-kinematic Rigidbody.
		GameObject root = At("mineBarrow", null, 6, 5);
		var cart = root.AddComponent<MineBarrowController>();
		cart.mineBarrowRigidBody = root.AddComponent<Rigidbody>();
		cart.mineBarrowRigidBody.isKinematic = true;
		cart.chasis = Obj("chasis", root);
		cart.carBodyGO = Obj("car", root);
		// The car body gets a collider so it can be sent into the end trigger, because Enter
		// passes who.collider.
		cart.carBodyGO.AddComponent<BoxCollider>();
		cart.goldContainer = Obj("golds", root).transform;
		At("gold", cart.goldContainer.gameObject, 6, 6).AddComponent<Rigidbody>();
		cart.activator = Trigger<MineBarrowActivator>("cartActivator", null, 2, 2);
		cart.activator.controller = cart;
		Player.Frame(1f / 60);
		return cart;
	}

	[Fact]
	public void J30_MineCartWakesCrashesOnTheCarAndReplayPutsItBack()
	{
		MineBarrowController cart = Cart();
		var end = Trigger<MineBarrowDeActivator>("cartEnd", null, 12, 0);
		end.controller = cart;
		Transform gold = cart.goldContainer.GetChild(0);
		Enter(cart.activator, top);
		Assert.False(cart.mineBarrowRigidBody.isKinematic);
		Player.Run(0.1f);
		Assert.True(sound.mineBorrowSound.isPlaying);

		// It rolls down as physics would move it; only the car entering the end trigger crashes it.
		cart.transform.position = new Vector3(12, 0, 0);
		cart.carBodyGO.transform.localRotation = Quaternion.Euler(0, 0, 30);
		Enter(end, top);
		Assert.False(sound.mineBorrowCrashSound.isPlaying);
		Enter(end, cart.carBodyGO);
		Assert.True(sound.mineBorrowCrashSound.isPlaying);
		// The crash sound is on at once, and the rolling sound is expected off within 0.1 s.
		Player.Run(0.1f);
		Assert.False(sound.mineBorrowSound.isPlaying);

		Replay();
		Assert.True(cart.mineBarrowRigidBody.isKinematic);
		Assert.Equal(new Vector3(6, 5, 0), cart.transform.position);
		// Compares Euler angles rather than quaternions, so q and -q, which are the same rotation,
		// do not fail the check.
		Assert.Equal(Quaternion.identity.eulerAngles, cart.carBodyGO.transform.localRotation.eulerAngles);
		Assert.Equal(new Vector3(6, 6, 0), gold.position);
		Assert.True(gold.rigidbody.isKinematic);
		// 0.6 s after Replay the gold is expected to be free to fall again.
		Player.Run(0.6f);
		Assert.False(gold.rigidbody.isKinematic);
		Enter(cart.activator, top);
		Assert.False(cart.mineBarrowRigidBody.isKinematic);
	}

	[Fact]
	public void J30_SoundDisablerSilencesTheRollingCart()
	{
		MineBarrowController cart = Cart();
		var disabler = Trigger<MineBarrowSoundDisabler>("cartSoundOff", null, 10, 0);
		disabler.soundManager = sound;
		Enter(cart.activator, top);
		Player.Run(0.1f);
		// Enter passes the sender's collider, so the new object gets a BoxCollider first.
		Enter(disabler, Obj("sounddisabler").AddComponent<BoxCollider>().gameObject);
		Player.Run(0.1f);
		Assert.False(sound.mineBorrowSound.isPlaying);
	}

	// J31 Chocolate

	[Fact]
	public void J31_ChocolateRodsSlideToTheirStopOnceUntilReplayPutsThemBack()
	{
		GameObject root = Obj("chocolateRods");
		var rods = root.AddComponent<ChocolateRodsController>();
		rods.body = At("body", root, 4, 8).AddComponent<tk2dSprite>();
		rods.stopPoint = At("stop", root, 4, 5).transform;
		var activator = Trigger<ChocolateRodsActivator>("rodsActivator", null, 2, 2);
		activator.controller = rods;
		Player.Frame(1f / 60);
		Transform body = rods.body.transform;

		Enter(activator, top);
		// Body at (4, 8) and stop at (4, 5): the three units are expected to be covered within 0.3
		// s (18 frames).
		Player.Run(0.3f);
		Assert.Equal(rods.stopPoint.position, body.position);
		Replay();
		// Back at its placed start; a second entry is then expected to slide it again.
		Assert.Equal(new Vector3(4, 8, 0), body.position);
		Enter(activator, top);
		Player.Run(0.3f);
		Assert.Equal(rods.stopPoint.position, body.position);
	}

	[Fact]
	public void J31_LiveChocolateRodSwingsBetweenItsTwoAnglesAfterItsWait()
	{
		var rod = Obj("liveRod").AddComponent<LiveChocolateRodController>();
		rod.body = Obj("body", rod.gameObject);
		rod.startWait = 0.5f;
		rod.speed = 1;
		// This first frame runs Start; after it, Time.time advances 0.25 s per frame.
		Player.Frame(0.25f);
		Transform body = rod.body.transform;
		// Six frames make 1.5 s after Start's frame, which is 1 s past the 0.5 s wait.
		for (int i = 0; i < 6; i++) Player.Frame(0.25f);
		Assert.Equal(225, body.eulerAngles.z, 0.01f);
		// Four more frames add one more second, by which the angle is expected at 315.
		for (int i = 0; i < 4; i++) Player.Frame(0.25f);
		Assert.Equal(315, body.eulerAngles.z, 0.01f);
	}

	[Fact]
	public void J31_DripsAlternateAndADropOnTheBalloonTopInvertsAndDoublesItsLiftFor4Seconds()
	{
		// The balloon is flying before the drips start, so the constant force read below is its
		// lift in flight.
		Airborne();
		var fluid = Obj("fluidChocolate").AddComponent<FluidChocolateController>();
		fluid.spawnPoint_1 = At("spawn_1", fluid.gameObject, -1, 8).transform;
		fluid.spawnPoint_2 = At("spawn_2", fluid.gameObject, 1, 8).transform;
		fluid.spawnWaitTime = 0.5f;
		fluid.destroyWait = 0.8f;

		// After 1.1 s with a 0.5 s spawn wait, exactly one drop is expected: from spawn_2 at x 1,
		// at z 0.3 and falling freely.
		Player.Run(1.1f);
		ChocolatteDropController[] drops = fluid.GetComponentsInChildren<ChocolatteDropController>();
		Assert.Single(drops);
		Assert.Equal(new Vector3(1, 8, 0.3f), drops[0].transform.position);
		Assert.False(drops[0].rigidbody.isKinematic);
		Player.Run(0.5f);
		drops = fluid.GetComponentsInChildren<ChocolatteDropController>();
		Assert.Equal(new Vector3(-1, 8, 0.3f), drops[1].transform.position);
		// After 0.3 s more, the older drop is expected gone under the 0.8 s destroyWait, with only
		// the newer one left.
		Player.Run(0.3f);
		Assert.Single(fluid.GetComponentsInChildren<ChocolatteDropController>());

		// The lift before the hit, kept for comparison.
		Vector3 lift = top.constantForce.force;
		GameObject hit = fluid.GetComponentsInChildren<ChocolatteDropController>()[0].gameObject;
		// The balloon top's collision with the drop, built as Unity's physics would send it to the
		// drop's scripts.
		hit.SendMessage("OnCollisionEnter", new Collision { collider = top.collider, contacts = new[] { new ContactPoint { otherCollider = top.collider } } });
		Assert.Equal(new Vector3(lift.x, -2 * lift.y, lift.z), top.constantForce.force);
		Assert.Equal("base_chocolatte", top.GetComponent<tk2dSprite>().CurrentSprite.name);
		Player.Frame(1f / 60);
		// A destroyed Object tests false, so the drop must be gone once the frame's end-of-frame
		// destroys have run.
		Assert.False(hit);
		// The force is still inverted and doubled 3.9 s after the hit and is back by 4.1 s, plus
		// the one frame above, which brackets the 4 s effect.
		Player.Run(3.9f);
		Assert.Equal(new Vector3(lift.x, -2 * lift.y, lift.z), top.constantForce.force);
		Player.Run(0.2f);
		Assert.Equal(lift, top.constantForce.force);
		Assert.Equal("base", top.GetComponent<tk2dSprite>().CurrentSprite.name);
	}
}
