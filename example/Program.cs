// Plays the engine's part around the scripts: it loads scene 0, runs frames at 60 a second, turns
// typed commands into a player's finger and button presses, and prints what the screen shows.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {
	const string Help = "commands: wait S | click NAME | tap N | drag DX DY S | slide V | show NAME\n";

	/// <summary>
	/// GameObject.Find skips inactive objects and LoadLevel clears the scene and builds new ones,
	/// so the control is looked up on every use rather than kept from an earlier load.
	/// </summary>
	static ButtonControl Control => GameObject.Find ("GameControl").GetComponent<ButtonControl> ();

	public static void Main () {
		Console.Write (Boot ());
		// Reading stops at end of input; a bad line (missing word, unparsable number, index out of
		// range) prints its message and the help but keeps the loop going.
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Console.Write (Do (line));
			} catch (Exception e) {
				Console.Write ("error: " + e.Message + "\n" + Help);
			}
		}
	}

	public static string Boot () {
		// The builder must be set before LoadLevel, which clears Engine.scene and then calls it;
		// the single frame lets every behaviour run Start before the first screen is printed.
		Engine.loadScene = Scene0.Build;
		Application.LoadLevel (0);
		Run (1);
		return Screen ();
	}

	public static string Do (string line) {
		// Empty entries are dropped, so repeated spaces still give the right word indexes; F reads
		// with the invariant culture so "0.5" parses the same on any machine.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float F (int i) => float.Parse (w [i], CultureInfo.InvariantCulture);
		string note = "";
		switch (w.FirstOrDefault ()) {
		// Seconds become whole frames at 60 a second with Math.Round (midpoint to even): "wait
		// 2.5" runs 150 frames, "wait 0.016" gives 0.96 and runs 1.
		case "wait": Run ((int)Math.Round (F (1) * 60)); break;
		case "click": note = Click (w [1]); break;
		case "tap": note = Tap (int.Parse (w [1])); break;
		case "drag": Drag (F (1), F (2), F (3)); break;
		case "slide": note = Slide (F (1)); break;
		// An empty line gives a null first word and falls to the help, like an unknown command;
		// show prints only the object, without the screen.
		case "show": return Show (w [1]);
		default: return Help;
		}
		return note + Screen ();
	}

	static void Run (int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame (1f / 60);
		}
	}

	// A button is pressed only where its object is active and its canvas shown; the press goes to
	// its pointer-down handlers, and the click counts only while the button is enabled.
	static string Click (string name) {
		// The Button test comes first, so a name that is not found never reaches the canvas check;
		// t climbs to the nearest ancestor holding a Canvas.
		var g = GameObject.Find (name);
		var button = g?.GetComponent<Button> ();
		var t = g?.transform;
		while (t != null && t.GetComponent<Canvas> () == null) {
			t = t.parent;
		}
		if (button == null || !t.GetComponent<Canvas> ().enabled) {
			return $"no button {name} on the screen\n";
		}
		// Pointer-down handlers get the press whether or not the button is enabled, so extra
		// components on the button react even to a refused click.
		foreach (var h in g.components.OfType<IPointerDownHandler> ()) {
			h.OnPointerDown (new PointerEventData ());
		}
		bool taken = button.enabled;
		if (taken) {
			button.onClick ();
		}
		// One frame runs so what the click changed has updated before the screen is printed.
		Run (1);
		return taken ? "" : $"{name} takes no click yet\n";
	}

	// A finger taps where hole n of the shown group is seen; the ray decides what it hits.
	static string Tap (int n) {
		var group = Array.Find (Control.points, p => p.activeSelf);
		if (group == null) {
			return "no holes on the screen\n";
		}
		// Hole n's world position is projected to screen pixels; an n beyond the group's size
		// throws, and Main prints the error.
		var p = Camera.main.WorldToScreenPoint (group.transform.children [n].position);
		Input.mousePosition = new Vector3 (p.x, p.y);
		// Down for one frame gives a fresh press (touching while not held); lifting for the next
		// frame makes the following tap a new press again.
		Input.touching = true;
		Run (1);
		Input.touching = false;
		Run (1);
		return "";
	}

	// The finger goes down near the bottom of the screen, clear of the barrel.
	static void Drag (float dx, float dy, float seconds) {
		Input.mousePosition = new Vector3 (540, 300);
		Input.touching = true;
		// seconds × 60 frames: "drag 1 0 0.1" runs 6; the first is the press with no move, the
		// next 5 each read one dx, dy step, and the step added after the last frame is never read
		// because the finger is lifted.
		for (int i = (int)Math.Round (seconds * 60); i > 0; i--) {
			Run (1);
			Input.mousePosition += new Vector3 (dx, dy);
		}
		Input.touching = false;
		Run (1);
	}

	static string Slide (float value) {
		var bar = GameObject.Find ("SwordScrollbar");
		if (bar == null) {
			return "no sword slider on the screen\n";
		}
		// The value is clamped into 0..1; the bar is only found while its object is active.
		bar.GetComponent<Scrollbar> ().value = Mathf.Clamp (value, 0, 1);
		Run (1);
		return "";
	}

	static string Show (string name) {
		// Searching Engine.scene directly, unlike GameObject.Find, also reports inactive objects.
		var g = Engine.scene.Find (o => o.name == name);
		if (g == null) {
			return $"no object {name}\n";
		}
		var s = $"{name}: active {g.activeInHierarchy}, tag {g.tag}, position {g.transform.position}, angles {g.transform.eulerAngles}\n";
		foreach (var c in g.components) {
			// Public instance fields only; Component's own gameObject field is left out, while
			// Behaviour's enabled is kept.
			var fields = c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.DeclaringType != typeof(Component));
			s += "  " + c.GetType ().Name + string.Concat (fields.Select (f => $" {f.Name}={Value (f.GetValue (c))}")) + "\n";
		}
		return s;
	}

	static string Value (object v) {
		// Material is tested before UnityEngine.Object, which would print only its name; a string
		// is an IEnumerable of chars and so is excluded from the list case; null prints "none".
		if (v is Material m) {
			return "offset " + m.mainTextureOffset;
		}
		if (v is UnityEngine.Object o) {
			return o.name;
		}
		if (v is IEnumerable e && !(v is string)) {
			return "[" + string.Join (", ", e.Cast<object> ().Select (Value)) + "]";
		}
		return v is Color c ? ColorName (c) : v?.ToString ().Replace ("\n", "\\n") ?? "none";
	}

	static string ColorName (Color c) {
		// Color equality compares all four channels, so a faded white (alpha below 1) prints as
		// RGBA numbers.
		return c.Equals (Color.white) ? "white" : c.Equals (Color.gray) ? "grey" : c.Equals (Color.red) ? "red" : c.ToString ();
	}

	static string Label (Text t) {
		return $"\"{t.text.Replace ("\n", "\\n")}\" {ColorName (t.color)}";
	}

	static string Hole (Transform t) {
		var p = t.GetComponent<Point> ();
		var sword = p.sword.GetComponent<MeshRenderer> ().enabled ? " sword at " + p.sword.transform.localPosition : "";
		return $"{p.number} {t.tag} {ColorName (t.GetComponent<SpriteRenderer> ().color)}{sword}";
	}

	public static string Screen () {
		var bc = Control;
		var audio = GameObject.Find ("SEControl").GetComponent<AudioSource> ();
		// The canvases are listed start, set, game, restart, keeping only enabled ones, and
		// reversed so the later one reads first, as in "RestartCanvas over GameCanvas".
		var canvases = new[] { bc.startCanvas, bc.setCanvas, bc.gameCanvas, bc.restartCanvas }.Where (c => c.enabled).Select (c => c.name);
		var ad = GameObject.Find ("AdControl").GetComponent<AdBanner> ().shown ? "shown" : "hidden";
		var s = $"canvas: {string.Join (" over ", canvases.Reverse ())} | ad banner: {ad} | sound: {(audio.isPlaying ? audio.clip.name : "none")} | camera centre: {GameObject.Find ("CameraCenter").transform.eulerAngles}\n";
		if (bc.startCanvas.enabled) {
			var list = GameObject.Find ("MoveList").GetComponent<moveList> ();
			// A disabled rule background means closed; otherwise the active rule mask tells the
			// rule page from the info page.
			var page = !bc.ruleBackground.enabled ? "closed" : bc.ruleMask.activeSelf ? "rule page" : "info page";
			s += $"window: {page}, list at {(Vector2)list.transform.localPosition} alpha {list.listText [0].color.a:F2}\n";
		}
		if (bc.setCanvas.enabled) {
			s += $"settings: row 0 {string.Join (" ", bc.setButton0.Select (i => ColorName (i.color)))} | row 1 {string.Join (" ", bc.setButton1.Select (i => ColorName (i.color)))} | players {bc.setData2Text.text}\n";
		}
		if (bc.gameCanvas.enabled) {
			var banner = bc.PlayersBackground.activeSelf ? "shown" : "hidden";
			var judgment = bc.judgment.activeSelf ? "shown" : "hidden";
			s += $"turn banner: {banner} {Label (bc.PlayersBackground.transform.children [0].GetComponent<Text> ())} | player: {GameObject.Find ("NowPlayer").GetComponent<Text> ().text}\n";
			s += $"judgment: {judgment} {Label (bc.judgment.GetComponent<Text> ())}\n";
			var group = Array.Find (bc.points, p => p.activeSelf);
			if (group != null) {
				s += "holes: " + string.Join (" | ", group.transform.children.Select (Hole)) + "\n";
			}
			var rc = GameObject.Find ("RestartControl").GetComponent<RestartControl> ();
			// Either shows the replay image's alpha and whether its button takes clicks, or
			// "hidden" while the image is disabled.
			var replay = rc.reButtonImage.enabled ? $"alpha {rc.reButtonImage.color.a:F2}, take clicks: {(rc.reButton.enabled ? "yes" : "no")}" : "hidden";
			s += $"game over: {(PointsControl.gameOver ? "yes" : "no")} | replay buttons: {replay}\n";
		}
		return s;
	}
}
