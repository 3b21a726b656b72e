/*
 * Runs the crow flock in the Start scene reached by Play, then checks how it refills, where crows
 * stand, how a crow idles, calls and flees, and when it stays. Each test first moves the player to
 * Hidden so no crow sees him, and some set GasCounter.counter to 1 so the sniper joins. Frames are
 * counted at 50 a second, as the other tests count them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CrowTests : Game {

	// The flock fills up over the first passes, away from the player at the door.
	public CrowTests()
	{
		Play();
		// 10 * 50 frames is ten seconds.
		Run(10 * 50);
	}

	/// <summary>
	/// Found again on every read, so destroyed crows drop out of the array.
	/// </summary>
	static Crow[] Crows { get { return Object.FindObjectsOfType<Crow>(); } }

	[Fact]
	public void TheFlockFillsUpOnTheGroundAndASpawnerAbove40Goes()
	{
		Player.transform.position = Hidden;
		// The first pass destroys every crow (Skip(0)) and the second keeps four; one frame lets
		// the destroys land, then up to 100 seconds are allowed for the flock to reach six.
		foreach (int left in new[] { 0, 4 })
		{
			foreach (Crow c in Crows.Skip(left))
			{
				Object.Destroy(c.gameObject);
			}
			Run(1);
			Assert.Equal(left, Crows.Length);
			FramesUntil(() => Crows.Length == 6, 100 * 50);
			Assert.Equal(6, Crows.Length);
		}
		RaycastHit ground;
		// The downward ray is 0.31 long and its mask 1 hits only layer 0, so each crow must be
		// within 0.31 above a collider on that layer; Raycast skips a collider the ray starts
		// inside, so a crow sunk into the ground fails too.
		Assert.All(Crows, c => Assert.True(Mathf.Abs(c.transform.position.x) <= 30 && Mathf.Abs(c.transform.position.z) <= 30 && Physics.Raycast(new Ray(c.transform.position, -Vector3.up), out ground, 0.31f, 1)));
		One<CrowSpawn>().transform.position = new Vector3(0, 41, 0);
		Run(1);
		Assert.Empty(Object.FindObjectsOfType<CrowSpawn>());
	}

	[Fact]
	public void ACrowIdlesAndCallsThenFliesFromThePlayerAlertingTheSniperAndGoes()
	{
		Player.transform.position = Hidden;
		Crow crow = Crows[0];
		// Cleared so that only calls made during the 750 frames count.
		crow.GetComponent<AudioSource>().played.Clear();
		Animator body = crow.GetComponentInChildren<Animator>();
		HashSet<int> states = new HashSet<int>();
		// 750 frames is 15 seconds; more than one distinct State value means the idle animation
		// changed.
		for (int i = 0; i < 750; i++)
		{
			Run(1);
			states.Add(body.GetInteger("State"));
		}
		Assert.True(states.Count > 1);
		Assert.NotEmpty(crow.GetComponent<AudioSource>().played.Select(c => c.name).Intersect(new[] { "caw", "caw caw" }));
		GasCounter.counter = 1;
		// Two frames give the sniper time to come and stand at a nest.
		Run(2);
		// Behind the fence, where the sniper cannot see the player itself.
		Vector3 spot = crow.transform.position = new Vector3(25, 0.3f, 3);
		Player.transform.position = spot + new Vector3(3, -0.3f, 0);
		Run(1);
		Assert.Equal("cry", crow.GetComponent<AudioSource>().played.Last().name);
		Assert.Equal(3, body.GetInteger("State"));
		Sniper sniper = One<Sniper>();
		Assert.True(sniper.gotoplay && sniper.checker);
		Run(50);
		Assert.True(crow.transform.position.y > spot.y + 5);
		Run(20 * 50);
		// Twenty seconds after take-off the test expects the crow's object to be destroyed and to
		// compare equal to null.
		Assert.True(crow == null);
	}

	[Fact]
	public void ACrowFliesFromTheSniperWithoutAlertingIt()
	{
		Player.transform.position = Hidden;
		GasCounter.counter = 1;
		Run(150);
		Crow crow = Crows[0];
		GameObject hunter = GameObject.FindGameObjectWithTag("Sniper");
		crow.transform.position = hunter.transform.position + new Vector3(2, 0.3f, 0);
		// Under a roof that blocks every way up, it still takes off.
		Collider roof = new GameObject("Roof").AddComponent<Collider>();
		roof.size = new Vector3(100, 1, 100);
		roof.transform.position = crow.transform.position + new Vector3(0, 3, 0);
		// If the frame does not finish stepping within 5000 ms, the test fails instead of hanging.
		Assert.True(Task.Run(() => Run(1)).Wait(5000));
		Assert.Equal("cry", crow.GetComponent<AudioSource>().played.Last().name);
		// Fleeing the sniper sets neither flag, while fleeing the player sets both.
		Assert.False(hunter.GetComponent<Sniper>().gotoplay || hunter.GetComponent<Sniper>().checker);
	}

	[Fact]
	public void ACrowThatCannotSeeThePlayerStays()
	{
		Player.transform.position = Hidden;
		Crow crow = Crows[0];
		crow.transform.position = new Vector3(25, 0.3f, 3);
		Run(50);
		Assert.Equal(new Vector3(25, 0.3f, 3), crow.transform.position);
		Assert.DoesNotContain(crow.GetComponent<AudioSource>().played, c => c.name == "cry");
	}
}
