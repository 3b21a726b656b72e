/*
 * Covers the gas cans, the car and the score submission in the Start scene reached by Play. Face
 * puts the player at a target's x on the z = 0 line and steps one frame so the use prompt can
 * refresh before the test reads it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GasTests : Game {

	public GasTests()
	{
		Play();
	}

	static void Face(Transform target)
	{
		Player.transform.position = new Vector3(target.position.x, 0, 0);
		Run(1);
	}

	[Fact]
	public void EightCansAppearAtDifferentPointsAndEachIsPickedUpWithE()
	{
		Run(10);
		// After 10 frames at most one can exists; the rest appear over the next 300.
		Assert.True(Object.FindObjectsOfType<GasCan>().Length <= 1);
		Run(300);
		GasCan[] cans = Object.FindObjectsOfType<GasCan>();
		Assert.Equal(8, cans.Select(c => c.transform.position.x).Distinct().Count());
		// Eight GasCan scripts stand at eight x positions, but only two objects carry the Can tag.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Can").Length);
		Face(cans[0].transform);
		Assert.True(Shows("Gas Can (Press E)"));
		Run(1, "e");
		// The key is held for one frame, then released for one, before the pickup is checked.
		Run(1);
		Assert.Equal(7, Object.FindObjectsOfType<GasCan>().Length);
		Assert.True(Shows("1/8 Gas Cans"));
		GasCounter[] layers = Object.FindObjectsOfType<GasCounter>();
		// After one pickup, the first counter layer's audio is on and the second is still off.
		Assert.Equal(new[] { true, false }, layers.Take(2).Select(l => l.GetComponent<AudioSource>().enabled));
	}

	[Fact]
	public void TheCarStandsAtASpawnAndThePlayerAtTheDoor()
	{
		Assert.Contains(One<Car>().transform.position.x, new[] { -6f, -9f });
		Assert.True(Vector3.Distance(new Vector3(0, 0.1f, 0), Player.transform.position) < 0.2f);
		Assert.Empty(Object.FindObjectsOfType<PlayerTele>());
	}

	[Fact]
	public void TheCarRefusesBelowEightAndEscapesWithEight()
	{
		Face(One<Car>().transform);
		GasCounter.counter = 7;
		Run(1, "e");
		Assert.True(Shows("Not Enough Gas (Press E)"));
		// With seven cans the car only prompts, and the scene stays Start.
		Assert.Equal("Start", Application.loadedLevelName);
		GasCounter.counter = 8;
		Run(1);
		Assert.True(Shows("Escape (Press E)"));
		Run(1, "e");
		Assert.Equal("Win", Application.loadedLevelName);
		Assert.Equal(0, GasCounter.counter);
		// No user has signed in, since Game resets the name, so nothing is submitted.
		Assert.DoesNotContain(Debug.log, l => l.Contains("stats.submit"));
		Run(151);
		Assert.Equal("Manu", Application.loadedLevelName);
	}

	[Fact]
	public void KongAsksThePageForItsApiAndSubmitsASignedInUsersEscape()
	{
		Assert.Contains(Debug.log, l => l.StartsWith("page: eval") && l.Contains("initAPI('Kong', 'OnKongregateAPILoaded')"));
		// The page's reply, sent as the loaded message, signs a user in before the escape.
		GameObject.FindGameObjectWithTag("Finish").SendMessage("OnKongregateAPILoaded", "7|ann|token");
		Face(One<Car>().transform);
		GasCounter.counter = 8;
		Run(1, "e");
		Assert.True(Logged("page: kongregate.stats.submit(Gas Cans, 8)"));
	}
}
