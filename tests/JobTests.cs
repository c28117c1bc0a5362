/*
 * Plays scene 0 through Host.Do's typed commands, as a player would, and checks the objects'
 * fields and the scripts' statics straight after. xUnit creates a new instance for each test, so
 * the constructor resets the statics and boots a fresh scene every time. Find and Get search the
 * whole scene, inactive objects included, while the host's commands reach only what is active and
 * shown. Play sets up a three-hole game; the tests then tap the trap or a safe hole, worked out
 * from PointsControl.trickPointNumber.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads scene 0 as the game starts and plays it through the host's typed commands.
public class JobTests {
	/// <summary>
	/// Statics keep their values through LoadLevel, so a game over, trap or setting from the
	/// previous test would leak in without this reset; 0, 1, 2 are the settings the new-settings
	/// test expects after a restart.
	/// </summary>
	public JobTests () {
		ButtonControl.restartState = false;
		SetData.setData0 = 0;
		SetData.setData1 = 1;
		SetData.setData2 = 2;
		PointsControl.gameOver = PointsControl.trick = false;
		PointsControl.trickPointNumber = -1;
		// With mouse off, taps and drags come as touches.
		Input.mouse = false;
		Host.Boot ();
	}

	static void Do (params string[] commands) {
		foreach (var c in commands) {
			Host.Do (c);
		}
	}

	static GameObject Find (string name) => Engine.scene.Find (g => g.name == name);
	static T Get<T> (string name) => Find (name).GetComponent<T> ();
	static ButtonControl Control => Get<ButtonControl> ("GameControl");
	static Transform Hole (int n) => Array.Find (Control.points, p => p.activeSelf).transform.children [n];
	static Color HoleColor (int n) => Hole (n).GetComponent<SpriteRenderer> ().color;
	static int Trap => PointsControl.trickPointNumber;

	// The sound the click played, or none.
	static string Click (string name) {
		var audio = Get<AudioSource> ("SEControl");
		// AudioSource.Play only sets isPlaying and nothing here clears it, so it is reset first;
		// otherwise a sound from an earlier click would count.
		audio.isPlaying = false;
		Do ("click " + name);
		return audio.isPlaying ? audio.clip.name : "none";
	}

	// A game on 3 holes, all in sight of the camera, once the first turn banner has gone.
	static void Play (int players = 2) {
		// SetButton1_3 picks the three-hole group; 2.5 s is 150 frames, past the first turn
		// banner, which the banner test finds gone by 2.6 s.
		Do ("click StartButton", "click SetButton1_3");
		// Counting starts at 2, the default number of players.
		for (int i = 2; i < players; i++) {
			Do ("click PlayersPlus");
		}
		Do ("click GameStartButton", "wait 2.5");
	}

	static Color Opaque (Color c) {
		// Color is a struct, so this changes only the copy; forcing alpha to 1 compares the hue
		// while the text fades.
		c.a = 1;
		return c;
	}

	[Fact]
	public void Job01_TitleScreen () {
		Assert.True (Control.startCanvas.enabled);
		Assert.False (Control.setCanvas.enabled || Control.gameCanvas.enabled || Control.restartCanvas.enabled);
		Assert.True (Get<AdBanner> ("AdControl").shown);
		Do ("wait 1");
		// 60 frames on the title screen turn the camera centre's yaw to 10–10.4 degrees.
		Assert.InRange (Find ("CameraCenter").transform.eulerAngles.y, 10f, 10.4f);
	}

	[Fact]
	public void Job02_OpenSettings () {
		Assert.Equal ("se0", Click ("StartButton"));
		Assert.True (Control.setCanvas.enabled);
		Assert.False (Control.startCanvas.enabled);
	}

	[Fact]
	public void Job03_BackToTitle () {
		Do ("click StartButton");
		Assert.Equal ("se0", Click ("BackButton"));
		Assert.True (Control.startCanvas.enabled);
		Assert.False (Control.setCanvas.enabled);
	}

	[Fact]
	public void Job04_RuleAndInfoWindow () {
		var list = Get<moveList> ("MoveList");
		Assert.Equal ("se2", Click ("RuleButton"));
		Assert.True (Control.ruleBackground.enabled && Find ("RuleMask").activeSelf && !Find ("InfoMask").activeSelf);
		Assert.False (Get<AdBanner> ("AdControl").shown);
		Do ("wait 1.5");
		Assert.InRange (list.transform.localPosition.y, -1f, 0f);
		Assert.All (list.listText, t => Assert.True (t.enabled && t.color.a > 0.99f));
		Assert.Equal ("se2", Click ("RuleCloseButton"));
		Assert.True (Get<AdBanner> ("AdControl").shown);
		Do ("wait 1.5");
		Assert.InRange (list.transform.localPosition.y, -1000f, -999f);
		Assert.All (list.listImages, i => Assert.False (i.enabled));
		Assert.Equal ("se2", Click ("InfoButton"));
		Assert.True (Find ("InfoMask").activeSelf && !Find ("RuleMask").activeSelf);
	}

	[Fact]
	public void Job05_ChooseSettings () {
		Do ("click StartButton");
		Assert.Equal ("se1", Click ("SetButton1_3"));
		// Only the chosen button turns white; the rest are grey.
		Assert.Equal (new[] { Color.gray, Color.gray, Color.gray, Color.white, Color.gray }, Control.setButton1.Select (i => i.color));
		Assert.Equal (3, SetData.setData1);
		Do ("click SetButton0_2");
		Assert.Equal (new[] { Color.gray, Color.gray, Color.white, Color.gray, Color.gray }, Control.setButton0.Select (i => i.color));
		Assert.Equal (2, SetData.setData0);
		Assert.Equal ("se1", Click ("PlayersPlus"));
		Assert.Equal ("3人", Control.setData2Text.text);
	}

	[Fact]
	public void Job06_StartGame () {
		Do ("click StartButton", "wait 1");
		Assert.Equal ("se0", Click ("GameStartButton"));
		Assert.True (Control.gameCanvas.enabled && !Control.setCanvas.enabled);
		Assert.False (AutoCamera.autoCameraState);
		Assert.Equal (0f, Find ("CameraCenter").transform.eulerAngles.y);
		// No group button is clicked, so the default setData1 of 1 picks the 12-hole group and the
		// trap falls in 0..11.
		Assert.InRange (Trap, 0, 11);
		Assert.Equal (new[] { Find ("Points12") }, Control.points.Where (p => p.activeSelf));
	}

	[Fact]
	public void Job07_TurnBanner () {
		Do ("click StartButton", "click SetButton1_3", "click GameStartButton");
		var text = Get<Text> ("PlayerText");
		Assert.Equal ("Player1's\nturn", text.text);
		Assert.InRange (text.color.a, 0.01f, 0.3f);
		Do ("wait 0.1");
		Assert.InRange (text.color.a, 0.3f, 0.9f);
		Do ("wait 0.5");
		Assert.InRange (text.color.a, 0.97f, 1f);
		Do ("wait 2");
		Assert.False (Find ("PlayersBackground").activeSelf);
		Assert.Equal ("Player1", Get<Text> ("NowPlayer").text);
		// With three holes, (Trap + 1) % 3 and (Trap + 2) % 3 are the two safe holes, e.g. trap 2
		// gives holes 0 and 1; a safe push and 6 s pass the turn.
		Do ($"tap {(Trap + 1) % 3}", "slide 1", "wait 6");
		Assert.Equal ("Player2", Get<Text> ("NowPlayer").text);
		Do ($"tap {(Trap + 2) % 3}", "slide 1", "wait 6");
		Assert.Equal ("Player1", Get<Text> ("NowPlayer").text);
	}

	[Fact]
	public void Job08_TurnTheView () {
		Play ();
		var center = Find ("CameraCenter").transform;
		var finger = Get<Image> ("FingerPos");
		// "drag 0 5 1" runs 60 frames with 59 moves of 5 pixels, so the finger rises 295 from y
		// 300 and the marker ends at 595.
		Do ("drag 1 0 0.1");
		Assert.Equal (75, center.eulerAngles.y, 0.01);
		Do ("drag 0 5 1");
		Assert.Equal (300, center.eulerAngles.x, 0.01);
		Assert.Equal (75, center.eulerAngles.y, 0.01);
		Assert.Equal (595f, finger.rectTransform.position.y);
		Assert.InRange (finger.color.a, 0.75f, 0.85f);
		Do ("wait 1");
		Assert.InRange (finger.color.a, 0f, 0.02f);
		// A mouse drag has no touch to read.
		Input.mouse = true;
		// The mouse drag of −1 over 5 moves takes the yaw back from 75 to 0.
		Do ("drag -1 0 0.1");
		Assert.Equal (0, center.eulerAngles.y, 0.01);
	}

	[Fact]
	public void Job09_PickAHole () {
		// A tap before the turn banner has gone leaves the hole white; the same tap after 2.5 s
		// turns it red.
		Do ("click StartButton", "click GameStartButton", "tap 0");
		Assert.Equal (Color.white, HoleColor (0));
		Do ("wait 2.5", "tap 0");
		Assert.Equal (Color.red, HoleColor (0));
		Assert.True (Hole (0).GetComponent<Point> ().sword.GetComponent<MeshRenderer> ().enabled);
		Assert.True (Find ("SwordRect").activeSelf);
	}

	[Fact]
	public void Job10_TakeTheSwordBack () {
		Play ();
		Do ("tap 0", "click SwordCloseButton");
		Assert.Equal (Color.white, HoleColor (0));
		Assert.False (Hole (0).GetComponent<Point> ().sword.GetComponent<MeshRenderer> ().enabled);
		Assert.False (Find ("SwordRect").activeSelf);
	}

	[Fact]
	public void Job11_PushTheSword () {
		Play ();
		Do ("tap 0", "slide 0.25");
		var point = Hole (0).GetComponent<Point> ();
		// At slider 0.25 the sword sits a quarter of the way from startPos to endPos; the squared
		// offset is checked to 3 decimals.
		var off = point.sword.transform.localPosition - (point.startPos * 0.75f + point.endPos * 0.25f);
		Assert.Equal (0, Vector3.Dot (off, off), 3);
	}

	[Fact]
	public void Job12_JudgmentSafe () {
		Play ();
		int safe = (Trap + 1) % 3;
		var text = Get<Text> ("Judgment");
		var state = Get<Animator> ("Pirate").parameters;
		// 1.9 s after the push the judgment reads "Safe" at alpha 0; it is blue and fading in by
		// 2.1 s and opaque by 2.6 s, and by 4.1 s the judgment is hidden and the pirate's state is
		// back to 0.
		Do ($"tap {safe}", "slide 1", "wait 1.9");
		Assert.Equal ("SafePoint", Hole (safe).tag);
		Assert.Equal (("Safe", 0f), (text.text, text.color.a));
		Assert.Equal (1, state ["State"]);
		Do ("wait 0.2");
		Assert.Equal (Color.blue, Opaque (text.color));
		Assert.InRange (text.color.a, 0.1f, 0.9f);
		Do ("wait 0.5");
		Assert.InRange (text.color.a, 0.97f, 1f);
		Do ("wait 1.5");
		Assert.False (Find ("Judgment").activeSelf);
		Assert.Equal (0, state ["State"]);
	}

	[Fact]
	public void Job13_LossAndGameOver () {
		Play ();
		var state = Get<Animator> ("Pirate").parameters;
		Do ($"tap {Trap}", "slide 1", "wait 2.5");
		Assert.Equal ("TrickPoint", Hole (Trap).tag);
		Assert.Equal (("Out!!", Color.red), (Get<Text> ("Judgment").text, Opaque (Get<Text> ("Judgment").color)));
		// The pirate's animator "time" parameter must keep rising while the loss plays.
		var time = (float)state ["time"];
		Do ("wait 0.5");
		Assert.True ((float)state ["time"] > time);
		Do ("wait 3");
		Assert.Equal ("Player1\nloses", Get<Text> ("PlayerText").text);
		Assert.True (PointsControl.gameOver);
		Assert.True (Get<Image> ("ReButton").color.a > 1 && Get<Button> ("ReButton").enabled && Get<Button> ("RestartButton").enabled);
	}

	[Fact]
	public void Job14_PlayAgainSameSettings () {
		Play (players: 3);
		int trap = Trap;
		// "Same settings" keeps group 3 and the three players, gives the old trap back its "Point"
		// tag and draws a new trap in 0..2.
		Do ($"tap {trap}", "slide 1", "wait 6", "click ReButton");
		Assert.True (Control.gameCanvas.enabled && !Control.startCanvas.enabled);
		Assert.Equal (new[] { Find ("Points3") }, Control.points.Where (p => p.activeSelf));
		Assert.Equal ("Point", Hole (trap).tag);
		Assert.InRange (Trap, 0, 2);
		Assert.Equal (3, SetData.setData2);
		Assert.False (PointsControl.gameOver);
		Do ("wait 2.5");
		Assert.Equal ("Player1", Get<Text> ("NowPlayer").text);
	}

	[Fact]
	public void Job15_PlayAgainNewSettings () {
		Play (players: 3);
		// "New settings" goes back to the title with the settings at their defaults.
		Do ($"tap {Trap}", "slide 1", "wait 6", "click RestartButton");
		Assert.True (Control.startCanvas.enabled && !Control.gameCanvas.enabled);
		Assert.Equal ((0, 1, 2), (SetData.setData0, SetData.setData1, SetData.setData2));
		Assert.False (PointsControl.gameOver);
	}

	[Fact]
	public void Job16_RedoDialog () {
		Play ();
		Assert.Equal ("se0", Click ("RedoButton"));
		Assert.True (Control.restartCanvas.enabled);
		// While the redo dialog is open, a tap leaves the hole white.
		Do ("tap 0");
		Assert.Equal (Color.white, HoleColor (0));
		Assert.Equal ("se0", Click ("RedoCloseButton"));
		Assert.False (Control.restartCanvas.enabled);
	}

	[Fact]
	public void Job17_ButtonPulse () {
		// StartButton carries ScaleButton and GameStartButton ScaleButtonArea; each grows within
		// 0.1 s, to a scale of 1.05–1.15 or a width of 105–115, and is back at 1 or 100 a second
		// later.
		var scale = Find ("StartButton").transform;
		Do ("click StartButton", "wait 0.1");
		Assert.InRange (scale.localScale.x, 1.05f, 1.15f);
		Do ("wait 1");
		Assert.Equal (1, scale.localScale.x, 0.01);
		var area = Get<RectTransform> ("GameStartButton");
		Do ("click GameStartButton", "wait 0.1");
		Assert.InRange (area.sizeDelta.x, 105f, 115f);
		Do ("wait 1");
		Assert.Equal (100, area.sizeDelta.x, 0.5);
	}

	[Fact]
	public void Job18_FlowingWater () {
		Do ("wait 1");
		// Time.time is static and only ever grows, so the expected offset is built from its
		// current value rather than from 1 s.
		Assert.Equal (new Vector2 (Time.time * 0.1f, Time.time * -0.1f), Get<Renderer> ("Sea").material.mainTextureOffset);
	}

	[Fact]
	public void Job19_SoundEffects () {
		// Assert.Same checks that the very clip objects in ses are played, not copies.
		var ses = Get<SEControl> ("SEControl").ses;
		var audio = Get<AudioSource> ("SEControl");
		Do ("click StartButton");
		Assert.Same (ses [0], audio.clip);
		Do ("click SetButton1_2");
		Assert.Same (ses [1], audio.clip);
		Do ("click BackButton", "click RuleButton");
		Assert.Same (ses [2], audio.clip);
		Assert.True (audio.isPlaying);
	}

	[Fact]
	public void PlayersClampFrom2To24 () {
		// Minus at 2 stays at 2; 23 plus clicks would reach 25 but stop at 24.
		Do ("click StartButton", "click PlayersMinus");
		Assert.Equal ((2, "2人"), (SetData.setData2, Control.setData2Text.text));
		for (int i = 0; i < 23; i++) {
			Do ("click PlayersPlus");
		}
		Assert.Equal ((24, "24人"), (SetData.setData2, Control.setData2Text.text));
	}

	[Fact]
	public void TrapIsDrawnBelowTheHoleCountOnStartAndOnReplay () {
		// The trap is random, so each of the five groups gets ten games; each also replays through
		// the redo dialog, and RedoRestartButton returns to the title for the next pass.
		for (int k = 0; k < 5; k++) {
			for (int draw = 0; draw < 10; draw++) {
				Do ("click StartButton", $"click SetButton1_{k}", "click GameStartButton");
				Assert.InRange (Trap, 0, Scene0.holeCounts [k] - 1);
				Assert.True (Control.points [k].activeSelf);
				Do ("wait 2.5", "click RedoButton", "click RedoReButton");
				Assert.InRange (Trap, 0, Scene0.holeCounts [k] - 1);
				Assert.True (Control.points [k].activeSelf);
				Do ("wait 2.5", "click RedoButton", "click RedoRestartButton");
			}
		}
	}

	[Fact]
	public void LoserAfterTheWrapIsTheLastPlayer () {
		Play ();
		// Player1 pushes safely, then Player2 hits the trap, so the banner names Player2 as the
		// loser.
		Do ($"tap {(Trap + 1) % 3}", "slide 1", "wait 6", $"tap {Trap}", "slide 1", "wait 6");
		Assert.Equal ("Player2\nloses", Get<Text> ("PlayerText").text);
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps () {
		// −400 wraps once by 360 to −40; −800 wraps once to −440, still below −360, so it is
		// clamped to −360; 75 is clamped to 60.
		Assert.Equal (-40f, CameraControl.ClampAngle (-400, -360, 360));
		Assert.Equal (40f, CameraControl.ClampAngle (400, -360, 360));
		Assert.Equal (-360f, CameraControl.ClampAngle (-800, -360, 360));
		Assert.Equal (60f, CameraControl.ClampAngle (75, -60, 60));
	}

	[Fact]
	public void RedoDialogStaysShutWhileATurnIsUnderway () {
		// The redo dialog must stay shut during the turn banner, after a tap, after a push and
		// after the game is lost.
		Do ("click StartButton", "click SetButton1_3", "click GameStartButton", "click RedoButton");
		Assert.False (Control.restartCanvas.enabled);
		Do ("wait 2.5", $"tap {(Trap + 1) % 3}", "click RedoButton");
		Assert.False (Control.restartCanvas.enabled);
		Do ("slide 1", "click RedoButton");
		Assert.False (Control.restartCanvas.enabled);
		Do ("wait 6", $"tap {Trap}", "slide 1", "wait 6", "click RedoButton");
		Assert.False (Control.restartCanvas.enabled);
	}

	[Fact]
	public void ReplayButtonsRefuseClicksUntilOpaque () {
		Play ();
		Do ($"tap {Trap}", "slide 1");
		// 0.016 s rounds to one frame, so the loop stops on the first frame of game over, when
		// both replay buttons still refuse clicks; 0.1 s (6 frames) later ReButton takes one.
		while (!PointsControl.gameOver) {
			Do ("wait 0.016");
		}
		Do ("click ReButton", "click RestartButton");
		Assert.True (PointsControl.gameOver);
		Do ("wait 0.1", "click ReButton");
		Assert.False (PointsControl.gameOver);
	}
}
