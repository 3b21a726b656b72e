/*
 * Drives the sniper through the Start scene reached by Play: its arrival time, its nest schedule,
 * sight, aim and fire, the chase, shot effects and doors. Spawn sets the count to 1 to bring it
 * in, and most tests then place the player relative to the nest it starts at. The nests tested are
 * at x 0 and x 10, z 12, so the code picks the other one as whichever x the start is not. Effects
 * finds the timed Destroy objects by name, and the assertions count them frame by frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SniperTests : Game {

	public SniperTests()
	{
		Play();
	}

	/// <summary>
	/// Null until the sniper has arrived.
	/// </summary>
	static GameObject Hunter { get { return GameObject.FindGameObjectWithTag("Sniper"); } }
	static Door ShedDoor { get { return Object.FindObjectsOfType<Door>().First(d => d.objectName == "Shed door"); } }

	// The first can brings the sniper at once; it starts at a nest in the next frame.
	static Vector3 Spawn(Vector3 player)
	{
		Player.transform.position = player;
		GasCounter.counter = 1;
		Run(2);
		return Hunter.transform.position;
	}

	[Fact]
	public void TheSniperArrivesBetween45And64Seconds()
	{
		Player.transform.position = Hidden;
		// Ten frames short of 45 seconds, and then 20 more seconds allow an arrival up to about 65
		// seconds in.
		Run(45 * 50 - 10);
		Assert.Null(Hunter);
		Run(20 * 50);
		Assert.NotNull(Hunter);
	}

	[Fact]
	public void TheFirstCanBringsTheSniperAtOnceToANest()
	{
		Vector3 start = Spawn(Hidden);
		Assert.Contains(start, GameObject.FindGameObjectsWithTag("Nest").Select(n => n.transform.position));
	}

	[Fact]
	public void ItMovesBetweenNestsOnTheScheduleOfTheCount()
	{
		Vector3 start = Spawn(Hidden);
		// With its start nest removed from the list, any move has to go to another nest.
		Hunter.GetComponent<Sniper>().nodes.RemoveAll(n => n.transform.position == start);
		// A new count replaces the 38 s wait of count 1 with the 36 s of count 2.
		Run(10 * 50);
		GasCounter.counter = 2;
		Run(30 * 50);
		Assert.Equal(start, Hunter.transform.position);
		Assert.Empty(Hunter.GetComponentInChildren<Gun>().GetComponent<AudioSource>().played);
		int moved = FramesUntil(() => Hunter.transform.position != start, 10 * 50);
		// Ten seconds at count 1 and then 30 at count 2 leave it still at the start, past the 38 s
		// of count 1; it moves 5 to 7 seconds later, 35 to 37 seconds after the change, around the
		// 36 s of count 2.
		Assert.InRange(moved, 5 * 50, 7 * 50);
	}

	[Fact]
	public void SeeingThePlayerItTurnsAimsTightensAndFiresThenChasesFiveSeconds()
	{
		Vector3 start = Spawn(Hidden);
		Player.transform.position = start + new Vector3(0, 0, -4);
		Run(10);
		// Four units along -z, the sniper turns to face -z within 5 degrees inside ten frames.
		Assert.True(Vector3.Angle(Hunter.transform.forward, new Vector3(0, 0, -1)) < 5);
		Gun gun = Hunter.GetComponentInChildren<Gun>();
		Assert.True(Vector3.Angle(gun.transform.forward, Cam.transform.position - gun.transform.position) < 1);
		Assert.True(gun.inac < 3);
		Assert.Equal(2.5f, Hunter.GetComponent<NavMeshAgent>().speed);
		Vector3 away = Hidden + new Vector3(4, 0, 0);
		Player.transform.position = away;
		Run(75);
		// Seen again from afar, it counts the 5 s from the new loss of sight.
		Player.transform.position = Hunter.transform.position + new Vector3(0, 0, 20);
		Run(1);
		Assert.True(Hunter.GetComponent<Sniper>().los);
		Player.transform.position = away;
		Run(4 * 50);
		// The first loss of sight, 75 frames before the second, would have ended 5 s (250 frames)
		// at frame 250; at frame 276 the speed is still the chase speed 2.5, so the count
		// restarted, and 60 frames later it is 5.5.
		Assert.Equal(2.5f, Hunter.GetComponent<NavMeshAgent>().speed);
		Assert.True(Vector3.Distance(Hunter.transform.position, away) < Vector3.Distance(start, away) - 5);
		Assert.Contains(Hunter.GetComponent<AudioSource>().played, c => c.name == "sniper step");
		Run(60);
		Assert.Equal(5.5f, Hunter.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void LosingSightFromAfarItHeadsForTheNestNearestThePlayerAndKeepsToIt()
	{
		Vector3 start = Spawn(Hidden);
		Vector3 nearest = new Vector3(start.x == 10 ? 0 : 10, 0, 12);
		Vector3 hide = start.x == 10 ? new Vector3(4.5f, 0, 6) : Hidden;
		// Seen again before the hunt begins, it begins it anew.
		foreach (int frames in new[] { 20, 0 })
		{
			Player.transform.position = start + new Vector3(0, 0, 20);
			Run(5);
			Player.transform.position = hide;
			Run(frames);
		}
		NavMeshAgent agent = Hunter.GetComponent<NavMeshAgent>();
		Assert.InRange(FramesUntil(() => agent.destination == nearest, 100), 45, 55);
		// FramesUntil returns the full 100 when the destination never leaves the nearest nest.
		Assert.Equal(100, FramesUntil(() => agent.destination != nearest, 100));
	}

	static Destroy[] Effects(string name)
	{
		return Object.FindObjectsOfType<Destroy>().Where(d => d.gameObject.name == name).ToArray();
	}

	[Fact]
	public void TheRifleFiresSoonerWhenCloseAndAHitKillsAndPushesTheCamera()
	{
		Vector3 start = Spawn(Hidden);
		Player.transform.position = start + new Vector3(0, 0, -4);
		Gun gun = Hunter.GetComponentInChildren<Gun>();
		AudioSource rifle = gun.GetComponent<AudioSource>();
		// At four units the shot comes 20 to 26 frames after sight, with a rifle pitch near 1.
		Assert.InRange(FramesUntil(() => rifle.played.Count > 0, 100), 20, 26);
		Assert.InRange(rifle.pitch, 0.98f, 1.02f);
		Assert.Equal(gun.transform, Effects("Flash").Single().transform.parent);
		Assert.Single(Effects("Smoke"));
		FramesUntil(() => Player == null, 1000);
		Assert.Equal("Dead", Debug.log.Last());
		Run(2);
		Rigidbody cam = Cam.GetComponent<Rigidbody>();
		// AddForceAtPosition adds the force straight to velocity and Step changes only y, so the
		// horizontal speed is the push of the hit.
		Assert.True(new Vector3(cam.velocity.x, 0, cam.velocity.z).magnitude > 5);
	}

	[Fact]
	public void AMissDrawsTheTracerToItsFullLengthAndEffectsGoOnTheirTimers()
	{
		Vector3 start = Spawn(Hidden);
		Player.transform.position = start + new Vector3(0, 0, -4);
		Gun gun = Hunter.GetComponentInChildren<Gun>();
		// A one-unit range makes the shot a miss: "end" is logged, the tracer stops one unit out
		// of the barrel, and no dust is made.
		gun.dist = 1;
		FramesUntil(() => gun.GetComponent<AudioSource>().played.Count > 0, 100);
		Assert.Equal("end", Debug.log.Last());
		Tracer tracer = Object.FindObjectsOfType<Tracer>().Single();
		Assert.Equal(gun.barrel.transform.position + gun.barrel.transform.forward, tracer.end);
		Assert.Empty(Effects("Dust"));
		Run(4);
		Assert.Single(Effects("Flash"));
		Run(2);
		Assert.Empty(Effects("Flash"));
		Assert.True(tracer != null);
		Run(1);
		Assert.True(tracer == null);
		Destroy smoke = Effects("Smoke").Single();
		// Timers traced: the flash is there after 4 frames and gone after 6, the tracer goes at 7,
		// and the smoke is still there at 7 + 93 = 100 frames and gone at 101.
		Run(2 * 50 - 7);
		Assert.True(smoke != null);
		Run(1);
		Assert.True(smoke == null);
	}

	[Fact]
	public void AShotThatHitsAWallLeavesDustWhereTheTracerEnds()
	{
		Vector3 start = Spawn(Hidden);
		Player.transform.position = start + new Vector3((5 - start.x) * 0.8f, 0, 0);
		// Mask 1 lets the shot hit only layer 0 colliders, so the dust lands on the yard door or
		// the ground.
		Hunter.GetComponentInChildren<Gun>().mask = 1;
		Assert.True(FramesUntil(() => Effects("Dust").Length > 0, 500) < 500);
		Destroy dust = Effects("Dust").Single();
		Assert.Contains(dust.transform.parent.gameObject.name, new[] { "Yard door", "Ground" });
		Assert.Contains(Object.FindObjectsOfType<Tracer>(), t => t.end == dust.transform.position);
	}

	[Fact]
	public void ItOpensADoorInItsWayWithFootstepsAndARunningAnimation()
	{
		Vector3 start = Spawn(Hidden);
		Door yard = Object.FindObjectsOfType<Door>().First(d => d.objectName == "Yard door");
		// Starting at the other nest, its path back to start runs through the yard door, and a
		// NavMeshAgent waits before an enabled obstacle's collider, so it can only arrive if it
		// opens the door.
		Hunter.transform.position = new Vector3(start.x < 5 ? 10 : 0, 0, 12);
		Run(5);
		Assert.Equal(2, Hunter.GetComponent<Animator>().GetInteger("State"));
		Assert.True(FramesUntil(() => Hunter.transform.position == start, 300) < 300);
		Assert.NotEqual(0, yard.angle);
		Assert.Contains(Hunter.GetComponent<AudioSource>().played, c => c.name == "sniper step");
		Run(2);
		Assert.Equal(0, Hunter.GetComponent<Animator>().GetInteger("State"));
	}

	[Fact]
	public void EAlsoSwingsADoorOpenAndShutWithACreakAndItsColliderOffMidSwing()
	{
		Player.transform.position = new Vector3(-1.8f, 0, 0);
		Run(1, "e");
		Assert.True(Shows("Shed door (Press E)"));
		Door door = ShedDoor;
		Run(5);
		// Mid-swing both are off, so agents do not wait at the door and ray casts and landings
		// ignore its collider.
		Assert.False(door.GetComponent<Collider>().enabled || door.GetComponent<NavMeshObstacle>().enabled);
		Run(20);
		Assert.True(door.GetComponent<Collider>().enabled && door.GetComponent<NavMeshObstacle>().enabled);
		Assert.InRange(door.angle, 90, 96);
		Run(1, "e");
		Run(25);
		Assert.InRange(door.angle, -6, 0);
		Assert.Equal(new[] { "creak", "creak shut" }, door.GetComponent<AudioSource>().played.Select(c => c.name));
		Assert.InRange(door.GetComponent<AudioSource>().pitch, 0.95f, 1.01f);
	}

	[Fact]
	public void ALockableDoorKeepsItsScriptAboutTwoTimesInTen()
	{
		// Set before cloning so each of the 200 copies is lockable; Game fixes the random seed to
		// 1, so the 20 to 70 survivors repeat from run to run.
		ShedDoor.lockable = true;
		for (int i = 0; i < 200; i++)
		{
			Object.Instantiate(ShedDoor.gameObject, new Vector3(i, 1, -10), Quaternion.identity);
		}
		Run(1);
		Assert.InRange(Object.FindObjectsOfType<Door>().Length, 20, 70);
	}

	[Fact]
	public void UsingADoorTwoToFifteenFromTheSniperSendsItToTheNestNearestThePlayer()
	{
		Vector3 start = Spawn(Hidden);
		Vector3 nearest = new Vector3(start.x == 10 ? 0 : 10, 0, 12);
		Player.transform.position = start.x == 10 ? new Vector3(4.5f, 0, 6) : Hidden;
		Run(60);
		Sniper sniper = Hunter.GetComponent<Sniper>();
		// At 1.5 and at 16 units the door falls outside the 2 to 15 range and sets no flags; the
		// yard door used from the start nest falls inside it.
		foreach (float away in new[] { 1.5f, 16f })
		{
			Hunter.transform.position = ShedDoor.transform.position + new Vector3(away, 0, 0);
			ShedDoor.Action();
			Assert.False(sniper.gotoplay || sniper.checker);
		}
		Hunter.transform.position = start;
		Object.FindObjectsOfType<Door>().First(d => d.objectName == "Yard door").Action();
		Assert.True(sniper.gotoplay && sniper.checker);
		Assert.InRange(FramesUntil(() => Hunter.GetComponent<NavMeshAgent>().destination == nearest, 100), 45, 60);
	}
}
