using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrowTests : Game {

	public CrowTests()
	{
		Play();
	}

	static Crow[] Crows { get { return Object.FindObjectsOfType<Crow>(); } }

	[Fact]
	public void TheFlockFillsUpOnTheGroundAndASpawnerAbove40Goes()
	{
		Player.transform.position = Hidden;
		Assert.Equal(6, Crows.Length);
		Assert.All(Crows, c => Assert.True(Mathf.Abs(c.transform.position.x) <= 10 && Mathf.Abs(c.transform.position.z) <= 10 && c.transform.position.y > 0.29f));
		Object.Destroy(Crows[0].gameObject);
		Object.Destroy(Crows[1].gameObject);
		Run(1);
		Assert.Equal(4, Crows.Length);
		Run(100);
		Assert.Equal(6, Crows.Length);
		One<CrowSpawn>().transform.position = new Vector3(0, 41, 0);
		Run(1);
		Assert.Empty(Object.FindObjectsOfType<CrowSpawn>());
	}

	[Fact]
	public void ACrowIdlesAndCallsThenFliesFromThePlayerAlertingTheSniperAndGoes()
	{
		Player.transform.position = Hidden;
		Crow crow = Crows.First(c => c.GetComponent<AudioSource>().played.Count == 0);
		Animator body = crow.GetComponentInChildren<Animator>();
		HashSet<int> states = new HashSet<int>();
		for (int i = 0; i < 750; i++)
		{
			Run(1);
			states.Add(body.GetInteger("State"));
		}
		Assert.True(states.Count > 1);
		Assert.NotEmpty(crow.GetComponent<AudioSource>().played.Select(c => c.name).Intersect(new[] { "caw", "caw caw" }));
		GasCounter.counter = 1;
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
		Run(1);
		Assert.Equal("cry", crow.GetComponent<AudioSource>().played.Last().name);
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
