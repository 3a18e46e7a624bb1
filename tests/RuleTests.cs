/*
 * Drives the game through script commands to check rules and error paths directly. Load and
 * PlayLevel1 start from saved preference pairs. Run issues clicks, drags, pointer moves, waits and
 * messages. Output collects log lines, and Live, Find, Get and At look up scene objects, so each
 * assertion reads either the scene, the log or PlayerPrefs.
 */
using UnityEngine;
using Victory.Hockey;
using Victory.UI;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on and that no job test takes.</summary>
public class RuleTests
{
	[Fact]
	public void DigitsComeMostSignificantFirst()
	{
		Assert.Equal(new[] { 1, 2, 0 }, Victory.Utils.Utils.GetIntArray(120));
		// Zero gives a single 0 digit, not an empty array.
		Assert.Equal(new[] { 0 }, Victory.Utils.Utils.GetIntArray(0));
	}

	[Fact]
	public void ALockedLevelTakesNoClickAndComingSoonShowsOnlyAtFullProgress()
	{
		Load("seenTutorial=1");
		// Without LevelProgress, the second level button must reject the click and spawn no level.
		Run("click Play", "wait 0.5", "click Button#2");
		Assert.Contains("Button#2 takes no click", Output);
		Assert.False(Live("Level 2(Clone)"));

		// With LevelProgress=2, the Coming Soon text appears and the same button opens Level 2.
		Load("seenTutorial=1 LevelProgress=2");
		Run("click Play", "wait 0.5");
		Assert.True(Live("Coming Soon(Clone)/Button/Text"));
		Run("click Button#2");
		Assert.True(Live("Level 2(Clone)"));
	}

	[Fact]
	public void TheGoalNeverLowersSavedStarsOrProgress()
	{
		// The saved 3 stars and progress 2 are set above what finishing level 1 would store, so a
		// lowering write would show here.
		PlayLevel1("Level-0=3 LevelProgress=2");
		Run("drag Player -2.8 -4.2", "click Release");
		WaitFor(() => Live("Level Complete Menu(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level-0"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelProgress"));
	}

	[Fact]
	public void EachKindOfSkaterShootsWithItsOwnForceAndTheOverheadLobsToItsTarget()
	{
		PlayLevel1();
		Run("drag Shooter -2.8 -4.2", "click Release");
		var puck = Find("Puck");
		// Speed is read only after the Power Puck child is gone; the Shooter's shot has an x
		// velocity of 64.
		WaitFor(() => !Live("Puck/Power Puck"));
		Assert.Equal(64, puck.GetComponent<Rigidbody2D>().velocity.x, 3);

		PlayLevel1();
		// Aimed at (2,0), the puck flies as a trigger tagged AirPuck at speed 20, then lands
		// within 1 unit of Target as a solid Puck.
		Run("drag Overhead -2.8 -4.2", "click Overhead", "point 2 0", "click Release");
		puck = Find("Puck");
		WaitFor(() => puck.tag == "AirPuck");
		Assert.Equal(20, puck.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
		Assert.True(puck.GetComponent<Collider2D>().isTrigger);
		WaitFor(() => puck.tag == "Puck");
		Assert.InRange(((Vector2)(puck.transform.position - At("Target"))).magnitude, 0, 1);
		Assert.False(puck.GetComponent<Collider2D>().isTrigger);
	}

	[Fact]
	public void APoweredPuckLosesItsPowerOnTheBoard()
	{
		Load("seenTutorial=1 LevelProgress=1");
		Run("click Play", "wait 0.5", "click Button#2", "click Release");
		WaitFor(() => Output.Contains("Audio: Puck_hit_boards"));
		Assert.False(Live("Puck/Power Puck") || Live("Puck/Power Puck Sprite"));
		Assert.Equal("trail", Find("Puck").GetComponent<TrailRenderer>().sharedMaterial.name);
	}

	[Fact]
	public void ACarryOnTheTopCounterCardStaysInsideTheCards()
	{
		Load();
		var holder = new GameObject("Counter");
		// Fields are set while the holder is inactive, so the Counter's start-up code sees them on
		// activation.
		holder.SetActive(false);
		var card = new GameObject("Card");
		card.AddComponent<Renderer>();
		var counter = holder.AddComponent<Counter>();
		Scene.Set(counter, "prefab", card);
		Scene.Set(counter, "places", 2);
		Scene.Set(counter, "digits", 5);
		holder.SetActive(true);
		counter.AddNumber(50);
		Assert.Equal(50, counter.CurrentNumber);
	}

	[Fact]
	public void ASpriteButtonThatRequiresAReceiverLogsAnErrorWhenNoneAnswers()
	{
		Load();
		// GameOver on the camera brings up the OK button configured below.
		Run("send tk2dCamera GameOver");
		var button = Get<SpriteButton>("OK");
		button.requireReceiver = true;
		button.messageName = "Nobody";
		button.messageArgument = "here";
		Run("click OK");
		Assert.Contains("Error: SendMessage Nobody has no receiver!", Output);
	}
}
