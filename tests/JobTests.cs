/*
 * Each fact starts a fresh run through Load or PlayLevel1, because every fact shares static game
 * state. It then drives the scene with text commands or direct Engine calls. It asserts on live
 * objects, sprite names, PlayerPrefs values and the captured console output. Specs are slash paths
 * such as Player/Sprite, or names with a suffix such as Button#2, and Program.Find resolves them.
 */
using System.Linq;
using UnityEngine;
using Victory.Hockey;
using Victory.UI;
using Victory.Utils;
using Xunit;
using static Game;

/// <summary>One test a job of shared/JOBS.md, driven through the start's commands.</summary>
public class JobTests
{
	[Fact]
	public void MainMenuShowsOnlyTheMainScreenAndTheFrenchLogoWhenFrench()
	{
		Load();
		Assert.True(Live("MainScreen"));
		Assert.False(Live("PauseScreen") || Live("GameOverScreen") || Live("PlayScreen"));
		Assert.Equal("sound_on", Sprite("MainScreen/Mute"));
		Assert.True(Live("Logo"));
		Assert.False(Live("LogoFR"));

		// Reloading with only LANG changed leaves the language as the one difference between the
		// two logo checks.
		Load("", "fr_FR.UTF-8");
		Assert.True(Live("LogoFR"));
		Assert.False(Live("Logo"));
	}

	[Fact]
	public void PlayOpensTheTutorialOnAFirstRunAndItsButtonOpensTheLevelSelect()
	{
		Load();
		Run("click Play");
		Assert.True(Live("tutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("seenTutorial"));
		Run("click StartButton");
		Assert.False(Live("tutorial"));
		Assert.True(Live("Level Select Menu(Clone)"));

		// A fresh Load is needed because the first run already stored seenTutorial as 1, and Load
		// writes empty prefs. Escape on the open tutorial must then close it.
		Load();
		Run("click Play", "key Escape");
		Assert.False(Live("tutorial"));
	}

	[Fact]
	public void LevelSelectNumbersTheLevelsShowsTheirStarsAndLocksThosePastTheProgress()
	{
		// Level-0=2 gives the first level two stars, so Star 2 shows and Star 3 does not. No
		// LevelProgress pref is given, so the second button is expected locked with its collider
		// off.
		Load("seenTutorial=1 Level-0=2");
		Run("click Play", "wait 0.5");
		Assert.Equal("1", Get<tk2dTextMesh>("Button/Number").text);
		Assert.True(Live("Button/Star 2"));
		Assert.False(Live("Button/Star 3"));
		Assert.Equal("locked", Get<SpriteRenderer>("Button#2").sprite.name);
		Assert.False(Get<BoxCollider2D>("Button#2").enabled);
		Assert.False(Live("Number#2"));
		Assert.False(Live("Coming Soon(Clone)/Button/Text"));
		Assert.Equal(Vector3.one, Find("Level Select Menu(Clone)").transform.localScale);

		Run("key Escape");
		Assert.False(Live("Level Select Menu(Clone)"));
		Assert.True(Live("MainScreen"));
	}

	[Fact]
	public void ClickingAnUnlockedLevelMakesItLiveForPlacing()
	{
		PlayLevel1();
		Assert.True(Live("Level 1(Clone)"));
		Assert.True(GameManager.placing);
		Assert.True(Live("PlayScreen"));
		Assert.False(Live("MainScreen") || Live("Level Select Menu(Clone)"));
	}

	[Fact]
	public void PlacingKeepsTheSkaterInsideTheMarkersAndRefusesADropOverARock()
	{
		PlayLevel1();
		// A drag to (-20, -20) ends at (-8.5, -7), the expected marker limit, and z stays -3.
		Run("drag Player -20 -20");
		Assert.Equal(new Vector3(-8.5f, -7, -3), At("Player"));

		// (-6.3, -4.2) is the refused spot: the skater keeps its last position and its sprite is
		// tinted away from white.
		Run("drag Player -6.3 -4.2");
		Assert.Equal(new Vector3(-8.5f, -7, -3), At("Player"));
		Assert.NotEqual(Color.white, Get<SpriteRenderer>("Player/Sprite").color);

		// An accepted drop moves z to -4 and hides the arrow, with alpha 0.
		Run("drag Player -4 6");
		Assert.Equal(-4, At("Player").z);
		Assert.Equal(0, Get<SpriteRenderer>("Player/Shoot Direction/Arrow").color.a);
	}

	[Fact]
	public void AimingTurnsTheShootDirectionAndATappedOverheadMovesItsTarget()
	{
		PlayLevel1();
		// From the skater at (-4, 0), aiming at (-4, 4) points straight up. The check reads -up,
		// so the Shoot Direction transform's own up points down, opposite the aim.
		Run("drag Player -4 0", "drag Player/Shoot Direction -4 4");
		var direction = Find("Player/Shoot Direction").transform;
		Assert.Equal(0, -direction.up.x, 3);
		Assert.Equal(1, -direction.up.y, 3);
		Assert.Equal(-1, Find("Player/Sprite").transform.localScale.x);
		Assert.True(Get<Animator>("Player/Sprite").parameters["Up"]);

		// After Overhead is clicked, pointing at (20, 20) is expected to put its target at (10,
		// 5). After Player is clicked, pointing elsewhere must leave that target where it was.
		Run("drag Overhead 0 0", "click Overhead", "point 20 20");
		Assert.Equal(new Vector2(10, 5), (Vector2)At("Overhead/Shoot Direction/Target"));
		Run("click Player", "point 0 -20");
		Assert.Equal(new Vector2(10, 5), (Vector2)At("Overhead/Shoot Direction/Target"));
	}

	[Fact]
	public void ThePuckBreaksTheRockTakesAStarIsShotAlongTheAimHitsTheBoardAndTheAttemptResets()
	{
		PlayLevel1();
		// Aiming from (-2.8, -4.2) toward (-2.8, -20) is straight down, so the puck is expected to
		// travel at velocity (0, -40).
		Run("drag Player -2.8 -4.2", "drag Player/Shoot Direction -2.8 -20", "click Release");
		Assert.False(GameManager.placing);
		var puck = Find("Puck");
		// Power Puck going inactive is taken as the moment the puck broke the rock.
		WaitFor(() => !puck.transform.FindChild("Power Puck").gameObject.activeSelf);
		Assert.False(Live("Rock"));
		Assert.Equal(1, Get<Level>("Level 1(Clone)").starsCollected);
		Assert.Equal(0, puck.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(-40, puck.GetComponent<Rigidbody2D>().velocity.y, 3);
		WaitFor(() => Output.Contains("Audio: Puck_hit_boards"));

		// placing turning true again marks the reset. The puck must be back at (-8, -5), the rock
		// and all three stars restored, and the player left at its placed spot.
		WaitFor(() => GameManager.placing);
		Run("wait 0.5");
		Assert.Equal(new Vector2(-8, -5), (Vector2)puck.transform.position);
		Assert.True(Live("Rock") && Live("Puck/Power Puck") && Live("Puck/Power Puck Sprite"));
		Assert.Equal(3, Find("Level 1(Clone)").GetComponentsInChildren<Star>().Length);
		Assert.Equal("powerTrail", puck.GetComponent<TrailRenderer>().sharedMaterial.name);
		Assert.Equal(new Vector3(-2.8f, -4.2f, -3), At("Player"));
	}

	[Fact]
	public void TheGoalSavesTheStarsAndProgressAndTheMenuBouncesTheStarsIn()
	{
		PlayLevel1();
		Run("drag Player -2.8 -4.2", "click Release");
		WaitFor(() => Live("Level Complete Menu(Clone)"));
		Assert.False(Live("Puck"));
		// The attempt's two stars are stored under Level-0, and LevelProgress rises to 1. The
		// enabled collider on Button#2 later in this test depends on that.
		Assert.Equal(2, PlayerPrefs.GetInt("Level-0"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelProgress"));
		// Stars appear one per 0.6 s. At 0.6 s only Star1 shows, and at 1.2 s Star2 is live and
		// Star3 is not. Score Text is still at scale zero at 0.6 s and at full scale by 2.2 s.
		Run("wait 0.6");
		Assert.True(Live("Star1"));
		Assert.False(Live("Star2"));
		Assert.Equal(Vector3.zero, Find("Score Text").transform.localScale);
		Run("wait 0.6");
		Assert.True(Live("Star2"));
		Assert.False(Live("Star3"));
		Assert.Equal(0.3f, Get<SpriteRenderer>("Background").color.a, 3);
		Assert.True(Get<SpriteRenderer>("Ready").color.a > 1);
		Run("wait 1");
		Assert.Equal(Vector3.one, Find("Score Text").transform.localScale);

		Run("click Menu", "click Play", "wait 0.5");
		Assert.Contains("Audio: clip click", Output);
		Assert.True(Get<BoxCollider2D>("Button#2").enabled);
		Assert.True(Live("Button/Star 2"));
	}

	[Fact]
	public void PauseSlowsTimeResumesReloadsAndShowsTheSnappedScreen()
	{
		PlayLevel1();
		Run("key P");
		Assert.True(Live("PauseScreen"));
		Assert.True(Time.timeScale < 0.001f);
		Run("snap true");
		Assert.True(Time.timeScale < 0.001f && Live("PauseScreen") && Live("WinRTPauseScreen"));
		Run("snap false", "key P");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Live("PlayScreen"));
		// Escape is sent twice, and the result must be the main menu with the level gone.
		Run("key Escape", "key Escape");
		Assert.False(Live("Level 1(Clone)"));
		Assert.True(Live("MainScreen"));

		// Snapping from the main menu also shows both pause screens. In French the FR screen is
		// used and fw_Snapped stays off.
		Run("snap true");
		Assert.True(Live("PauseScreen") && Live("WinRTPauseScreen"));
		Load("", "fr_FR.UTF-8");
		Run("snap true");
		Assert.True(Live("WinRTPauseScreenFR"));
		Assert.False(Live("fw_Snapped"));
	}

	[Fact]
	public void MuteFlipsThePrefAndTheMusicAndEveryMuteButtonAgrees()
	{
		Load();
		Run("click Mute", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.Contains("Audio: Music volume 0", Output);
		Assert.Equal("sound_off", Sprite("MainScreen/Mute"));
		Run("key P");
		Assert.Equal("sound_off", Sprite("PauseScreen/Mute"));
		Run("click PauseScreen/Mute");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		// Unmuting must end the log with the music volume line and then MainBGM. \r is stripped so
		// the check also holds with Windows line ends.
		Assert.EndsWith("Audio: Music volume 1\nAudio: MainBGM\n", Output.Replace("\r", ""));
		Assert.Equal("sound_on", Sprite("PauseScreen/Mute"));

		Run("key Escape");
		// One raise flips the pref once, 1 to 0. With a second MuteScript added, the next raise
		// must still flip it only once, 0 to 1.
		MuteScript.RaiseToggleEvent();
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		new GameObject("Second Mute").AddComponent<MuteScript>();
		MuteScript.RaiseToggleEvent();
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
	}

	[Fact]
	public void GameOverShowsTheScoreAndHighScoreDigitsAndSlidesTheCounter()
	{
		Load();
		// 305 is cleared away, which keeps it as the high score, and 120 becomes the current
		// score, so the digit rows read 1 2 0 and 3 0 5.
		ScoreModel.Instance().SetScore(305);
		ScoreModel.Instance().ClearScore();
		ScoreModel.Instance().SetScore(120);
		Run("send tk2dCamera GameOver", "wait 0.6");
		Assert.Equal(new[] { "digit_1", "digit_2", "digit_0" }, Digits("Score"));
		Assert.Equal(new[] { "digit_3", "digit_0", "digit_5" }, Digits("High"));
		Assert.Equal(new Vector2(-250, 48), (Vector2)At("ScoreCounter"));

		Load("", "fr_FR.UTF-8");
		Run("send tk2dCamera GameOver");
		Assert.Equal("f_text_goodjobscore", Sprite("GameOverText"));
		Assert.Equal("f_high_score", Sprite("GameOverHighText"));
	}

	static string[] Digits(string generator)
	{
		// Sorting the generator's children by world x reads the digits left to right, as the
		// number is written.
		return Find(generator).transform.Cast<Transform>().OrderBy(t => t.position.x).Select(t => t.GetComponent<tk2dSprite>().spriteName).ToArray();
	}

	[Fact]
	public void ScoreRulesFloorAtZeroKeepTheBestRunAndOnlyRaiseStarsAndProgress()
	{
		Load();
		var model = ScoreModel.Instance();
		model.SetScore(5);
		// 5 + 3 = 8.
		Assert.Equal(8, model.AddScore(3));
		// 8 - 9 would be -1, which must floor to 0.
		Assert.Equal(0, model.Penalize(9));
		model.SetScore(7);
		model.ClearScore();
		model.SetScore(4);
		model.ClearScore();
		// The two cleared runs were 7 and 4, and the high score keeps the larger, 7.
		Assert.Equal(7, model.HighScore());
		Assert.Equal(0, model.GetScore());
		model.SetHighPref(12);
		model.SetHighScore();
		Assert.Equal(12, PlayerPrefs.GetInt("hockeyHighScore"));
		Assert.Equal(12, model.HighScore());
		model.SaveStarCount(1, 3);
		model.SaveStarCount(1, 2);
		model.SaveLevelProgress(2);
		model.SaveLevelProgress(1);
		// Saves only raise the value: stars 3 then 2 keep 3, and progress 2 then 1 keeps 2.
		Assert.Equal(3, model.GetStarCount(1));
		Assert.Equal(2, model.GetLevelProgress());
	}

	[Fact]
	public void CounterScrollsTheCardsToTheLastPlacesDigitsOnesOnTheRight()
	{
		Load();
		Run("send ScoreCounter AddNumber 1234", "wait 2");
		// The cards are ordered right to left, so the first offset belongs to the ones place.
		// Offsets are rounded to 3 places to absorb float error.
		var cards = Find("ScoreCounter").transform.Cast<Transform>().OrderByDescending(t => t.position.x);
		Assert.Equal(new[] { 0.5f, 0.6f, 0.7f }, cards.Select(c => (float)System.Math.Round(c.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").y, 3)));
	}

	[Fact]
	public void ButtonsSendTheirMessagesAndSwapSpritesAndTheDialogWaitsTwoSeconds()
	{
		Load();
		var mute = Find("Mute");
		Scene.Set(mute.GetComponent<VictoryButton>(), "message_down", "Mute");
		Scene.Set(mute.GetComponent<VictoryButton>(), "message_up", "Mute");
		// Press and Release each take effect in the next Frame, so the state can be checked
		// between the down and up phases.
		Engine.Press(mute);
		Engine.Frame();
		Assert.Equal("sound_on_down", Sprite("Mute"));
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Engine.Release(true);
		Engine.Frame();
		Assert.Equal("sound_off", Sprite("Mute"));
		// Split gives one more piece than there are matches, so 4 matches give 5 pieces, and 5 - 2
		// = 3.
		Assert.Equal(3, Output.Split("Music volume").Length - 2);
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));

		// The dialog ignores a click before 2 s have passed: OK stays and Clicked! is not logged.
		// After wait 2, the next click goes through.
		Run("send tk2dCamera GameOver", "click Dialog", "click OK");
		Assert.DoesNotContain("Clicked!", Output);
		Assert.True(Live("OK"));
		Run("wait 2", "click Dialog");
		Assert.Contains("Clicked!", Output);
		Assert.Equal("dialog_down", Get<SpriteRenderer>("Dialog").sprite.name);
		Run("click OK");
		Assert.False(Live("OK") || Live("DialogText"));
		Assert.True(Live("Dialog"));
	}

	[Fact]
	public void HelpersSwitchSubtreesRenderersAndAlpha()
	{
		Load();
		var root = Find("MenuRoot");
		// Only the named Pause subtree is switched on; GameOverScreen stays off.
		root.SetActiveAndRecurse("Pause", true);
		Assert.True(Live("PausedText"));
		Assert.False(Live("GameOverScreen"));
		root.SetActiveAndRecurse(false);
		Assert.False(Live("MenuRoot"));

		var counter = Find("ScoreCounter");
		// MakeVisible(false) on the counter must leave its card renderers on, while on a card it
		// turns that card's own renderer off.
		counter.MakeVisible(false);
		Assert.True(Find("Card(Clone)").GetComponent<Renderer>().enabled);
		var card = Find("Card(Clone)");
		card.MakeVisible(false);
		Assert.False(card.GetComponent<Renderer>().enabled);
		SetAlpha.To(card, 0.5f);
		Assert.Equal(0.5f, card.GetComponent<Renderer>().sharedMaterial.color.a);
		// The counter has no renderer, so SetAlpha logs a message and the test goes on without an
		// exception.
		SetAlpha.To(counter, 0.5f);
		Assert.Contains("ScoreCounter has no renderer", Output);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		Load("seenTutorial=1");
		Run("key Escape");
		Assert.True(Engine.Quitting);
	}
}
