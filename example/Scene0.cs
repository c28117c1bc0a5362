// Scene 0 as the engine would load it: the objects, their names, tags and components, and the
// scripts' inspector fields wired. Art and sounds are blank placeholders. Lengths are in pixels.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene0 {
	/// <summary>
	/// Index k is the group built as Points{count}; the tests pick group k with SetButton1_k, so
	/// index 3 gives 3 holes and index 1 gives 12.
	/// </summary>
	public static readonly int[] holeCounts = { 24, 12, 6, 3, 2 };

	/// <summary>
	/// The GameObject constructor has already added the object to Engine.scene; a null parent
	/// leaves it at the root.
	/// </summary>
	static GameObject Make (string name, GameObject parent, params Type[] types) {
		var g = new GameObject (name, types);
		g.transform.SetParent (parent?.transform);
		return g;
	}

	/// <summary>
	/// Returns the first component assignable to T, or null when none of the given types is one.
	/// </summary>
	static T Make<T> (string name, GameObject parent, params Type[] types) {
		return Make (name, parent, types).GetComponent<T> ();
	}

	static Button MakeButton (string name, GameObject parent, Action onClick, params Type[] pulse) {
		// The extra pulse components come before Image and Button in the list, so they come first
		// in Host.Click's pointer-down loop and in each frame's Update order; RectTransform is
		// taken by the constructor as the transform.
		var b = Make<Button> (name, parent, pulse.Concat (new[] { typeof(RectTransform), typeof(Image), typeof(Button) }).ToArray ());
		b.onClick = onClick;
		return b;
	}

	static Text MakeText (string name, GameObject parent, string text) {
		var t = Make<Text> (name, parent, typeof(RectTransform), typeof(Text));
		t.text = text;
		return t;
	}

	/// <summary>
	/// The index is ignored; every LoadLevel clears the scene and builds all-new objects, so any
	/// reference held from before the load no longer belongs to the scene.
	/// </summary>
	public static void Build (int index) {
		Make ("AdControl", null, typeof(AdBanner));
		var se = Make<SEControl> ("SEControl", null, typeof(AudioSource), typeof(SEControl));
		se.ses = new[] { new AudioClip { name = "se0" }, new AudioClip { name = "se1" }, new AudioClip { name = "se2" } };
		var center = Make<CameraControl> ("CameraCenter", null, typeof(AutoCamera), typeof(CameraControl));
		var camera = Make ("Main Camera", center.gameObject, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3 (0, 0, -1000);
		var barrel = Make ("Barrel", null, typeof(SphereCollider));
		barrel.GetComponent<SphereCollider> ().radius = 250;
		Make ("Sea", null, typeof(MeshRenderer), typeof(WaterFlow));

		var bc = Make<ButtonControl> ("GameControl", null, typeof(ButtonControl), typeof(PointsControl));
		var pc = bc.GetComponent<PointsControl> ();
		var start = Make<Canvas> ("StartCanvas", null, typeof(RectTransform), typeof(Canvas));
		var set = Make<Canvas> ("SetCanvas", null, typeof(RectTransform), typeof(Canvas));
		var game = Make<Canvas> ("GameCanvas", null, typeof(RectTransform), typeof(Canvas));
		var restart = Make<Canvas> ("RestartCanvas", null, typeof(RectTransform), typeof(Canvas));
		restart.enabled = false;
		bc.startCanvas = start;
		bc.setCanvas = set;
		// One canvas object is shared by the fields of three scripts through chained assignment.
		bc.gameCanvas = center.gameCanvas = pc.gameCanvas = game;
		bc.restartCanvas = pc.restartCanvas = restart;

		// タイトルとルールのウィンドウ
		MakeButton ("StartButton", start.gameObject, bc.StartClick, typeof(ScaleButton));
		MakeButton ("RuleButton", start.gameObject, bc.RuleOpenClick);
		MakeButton ("InfoButton", start.gameObject, bc.InfoOpenClick);
		bc.ruleBackground = Make<Image> ("RuleBackground", start.gameObject, typeof(RectTransform), typeof(Image));
		var list = Make<moveList> ("MoveList", start.gameObject, typeof(RectTransform), typeof(moveList));
		list.background = bc.ruleBackground;
		// The closed position and the starting position are one point, (0, −1000); the rule test
		// expects the list back near y −1000 after closing.
		list.closePos = list.transform.localPosition = new Vector2 (0, -1000);
		bc.ruleMask = MakeText ("RuleMask", list.gameObject, "rules").gameObject;
		bc.infoMask = MakeText ("InfoMask", list.gameObject, "info").gameObject;
		MakeButton ("RuleCloseButton", list.gameObject, bc.RuleCloseClick);

		// 設定
		MakeButton ("BackButton", set.gameObject, bc.ReClick);
		bc.setButton0 = new Image[5];
		bc.setButton1 = new Image[5];
		for (int i = 0; i < 5; i++) {
			// A fresh n for each pass gives every lambda its own index; capturing i would leave
			// all ten handlers reading 5 once the loop ends.
			int n = i;
			bc.setButton0 [i] = MakeButton ("SetButton0_" + i, set.gameObject, () => bc.SetButton0Click (n)).GetComponent<Image> ();
			bc.setButton1 [i] = MakeButton ("SetButton1_" + i, set.gameObject, () => bc.SetButton1Click (n)).GetComponent<Image> ();
		}
		// Both buttons share one handler and differ only in the step, −1 or +1.
		MakeButton ("PlayersMinus", set.gameObject, () => bc.SetButton2Click (-1));
		MakeButton ("PlayersPlus", set.gameObject, () => bc.SetButton2Click (1));
		bc.setData2Text = MakeText ("PlayersText", set.gameObject, "2人");
		MakeButton ("GameStartButton", set.gameObject, bc.GameStartClick, typeof(ScaleButtonArea));

		// ゲーム画面
		var banner = Make ("PlayersBackground", game.gameObject, typeof(RectTransform), typeof(Image));
		var turn = Make<PlayerTextMove> ("PlayerText", banner, typeof(RectTransform), typeof(Text), typeof(PlayerTextMove));
		turn.transform.localPosition = new Vector2 (0, -500);
		turn.nowPlayer = MakeText ("NowPlayer", game.gameObject, "");
		// One banner object fills five fields across four scripts, two of them on ButtonControl;
		// it starts hidden.
		turn.PlayersBackground = bc.PlayersBackground = bc.playersBackground = center.PlayersBackground = pc.PlayersBackground = banner;
		banner.SetActive (false);
		center.fingerPos = Make<Image> ("FingerPos", game.gameObject, typeof(RectTransform), typeof(Image));
		// The finger marker starts white with alpha 0.
		center.fingerPos.color = new Color (1, 1, 1, 0);
		var swordRect = Make ("SwordRect", game.gameObject, typeof(RectTransform));
		var scrollbar = Make<Scrollbar> ("SwordScrollbar", swordRect, typeof(RectTransform), typeof(Scrollbar));
		MakeButton ("SwordCloseButton", swordRect, bc.SwordRectClose);
		bc.swordRect = center.swordRect = pc.swordRect = swordRect;
		pc.swordScrollbar = scrollbar;
		var judgment = Make<TextMove> ("Judgment", game.gameObject, typeof(RectTransform), typeof(Text), typeof(TextMove));
		judgment.transform.localPosition = new Vector2 (0, -500);
		judgment.judgment = bc.judgment = center.judgment = pc.judgment = judgment.gameObject;
		var rc = Make<RestartControl> ("RestartControl", game.gameObject, typeof(RectTransform), typeof(RestartControl));
		rc.reButton = MakeButton ("ReButton", rc.gameObject, bc.ReButtonClick);
		rc.restartButton = MakeButton ("RestartButton", rc.gameObject, bc.RestartButtonClick);
		// The replay button's Image is both RestartControl's reButtonImage and ButtonControl's
		// restartControl.
		rc.reButtonImage = bc.restartControl = rc.reButton.GetComponent<Image> ();
		rc.restartButtonImage = rc.restartButton.GetComponent<Image> ();
		rc.reButtonText = MakeText ("ReButtonText", rc.reButton.gameObject, "Same settings");
		rc.restartButtonText = MakeText ("RestartButtonText", rc.restartButton.gameObject, "New settings");
		MakeButton ("RedoButton", game.gameObject, bc.RestartCanvasOpen);
		MakeButton ("RedoCloseButton", restart.gameObject, bc.RestartCanvasClose);
		MakeButton ("RedoReButton", restart.gameObject, bc.ReButtonClick);
		MakeButton ("RedoRestartButton", restart.gameObject, bc.RestartButtonClick);
		// Pirate has no parent, so it stays active whichever canvas is shown.
		Make<AnimationPlay> ("Pirate", null, typeof(Animator), typeof(AnimationPlay)).judgment = judgment.gameObject;

		// 樽の穴: each group on a ring around the barrel, hole 0 facing the camera
		bc.points = new GameObject[holeCounts.Length];
		for (int k = 0; k < holeCounts.Length; k++) {
			bc.points [k] = Make ("Points" + holeCounts [k], barrel);
			for (int i = 0; i < holeCounts [k]; i++) {
				// Hole i sits at angle 2πi/n with outward (sin, 0, −cos); for 12 holes hole 0 is
				// at (0, 0, −300) toward the camera at z −1000, and hole 3 is at (300, 0, 0).
				double angle = 2 * Math.PI * i / holeCounts [k];
				var outward = new Vector3 ((float)Math.Sin (angle), 0, -(float)Math.Cos (angle));
				var point = Make<Point> ("Point" + i, bc.points [k], typeof(SpriteRenderer), typeof(SphereCollider), typeof(Point));
				point.tag = "Point";
				point.transform.localPosition = outward * 300;
				// A radius-40 sphere 300 out reaches z −340 for hole 0, nearer than the barrel's
				// −250, so a ray hits it first; hole 6 of 12, at z +300, is behind the barrel and
				// the ray stops on the barrel.
				point.GetComponent<SphereCollider> ().radius = 40;
				point.number = i;
				point.sword = Make ("Sword", point.gameObject, typeof(MeshRenderer));
				point.swordValue = scrollbar;
				// The sword's local position runs from startPos (100 outward) to endPos (the
				// hole's centre); the push test expects the lerp by the slider value.
				point.startPos = outward * 100;
				point.endPos = Vector3.zero;
			}
			// Every group starts hidden.
			bc.points [k].SetActive (false);
		}
		// Execution order: PointsControl judges after the holes have moved their swords this frame.
		Engine.scene.Remove (bc.gameObject);
		Engine.scene.Add (bc.gameObject);
	}
}
