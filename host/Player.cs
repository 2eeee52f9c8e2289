// The start: the player's commands (tap, drag, aim, fire, back, wait, answer, show), each going where a finger would:
// touches through Input into the game's own GUI and trigger code. Program's command loop and the tests use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	const float Frame = 1f / 30f;

	static Touch At(Vector2 position, TouchPhase phase, Vector2 delta = default(Vector2))
	{
		return new Touch { position = position, deltaPosition = delta, phase = phase, fingerId = 0 };
	}

	static void Step(params Touch[] touches)
	{
		Input.SetTouches(touches);
		Engine.Frame(Frame);
	}

	/// <summary>
	/// Open menus (and the tutorial): the GUI controllers that take input now.
	/// </summary>
	static IEnumerable<EX2D_GUIController> OpenMenus()
	{
		return Engine.Objects.SelectMany(o => o.GetComponents<EX2D_GUIController>())
			.Where(c => c.gameObject.activeInHierarchy && c.ControllerEnabled);
	}

	/// <summary>
	/// The screen point of a button the GUI ray reaches first, or null.
	/// </summary>
	static Vector2? ScreenPoint(GameObject target)
	{
		Vector3 p = Scene.GUICamera.WorldToScreenPoint(target.transform.position);
		RaycastHit hit;
		if (Physics.Raycast(Scene.GUICamera.ScreenPointToRay(p), out hit, 4000f, 1 << Scene.GUI_LAYER) && hit.collider.gameObject == target)
			return new Vector2(p.x, p.y);
		return null;
	}

	/// <summary>
	/// Taps the named button of an open menu: a touch begins on it, a frame, ends, a frame, then no touch.
	/// Returns null, or the error when no such button is on screen.
	/// </summary>
	public static string Tap(string buttonName)
	{
		var menus = new HashSet<string>(OpenMenus().Select(m => m.gameObject.name));
		foreach (GameObject o in Engine.Objects.ToList())
		{
			var button = o.GetComponent<EX2D_Button>();
			if (o.name != buttonName || button == null || !o.activeInHierarchy || button.CallBackClass == null || !menus.Contains(button.CallBackClass.name))
				continue;
			Vector2? p = ScreenPoint(o);
			if (p == null) continue;
			Step(At(p.Value, TouchPhase.Began));
			Step(At(p.Value, TouchPhase.Ended));
			Step();
			return null;
		}
		return "no button " + buttonName + " on screen";
	}

	/// <summary>
	/// A finger drag between two screen points (swipes, looking around), in the given number of moves.
	/// </summary>
	public static void Drag(Vector2 from, Vector2 to, int moves = 6)
	{
		Step(At(from, TouchPhase.Began));
		Vector2 last = from;
		for (int i = 1; i <= moves; i++)
		{
			Vector2 p = Vector2.Lerp(from, to, (float)i / moves);
			Step(At(p, TouchPhase.Moved, p - last));
			last = p;
		}
		Step(At(to, TouchPhase.Ended));
		Step();
	}

	/// <summary>
	/// A swipe across the middle of the lower screen, where the page swipe detectors lie ("left" or "right").
	/// </summary>
	public static void Swipe(bool left)
	{
		float y = Screen.height / 2f - 250f;
		float x = Screen.width / 2f + 100f;
		Drag(new Vector2(left ? x + 200f : x, y), new Vector2(left ? x : x + 200f, y));
	}

	public static List<EnemyController> Enemies()
	{
		var generator = EnemyGenerator.GetInstance();
		return generator == null ? new List<EnemyController>() : generator.Enemies.Where(e => e != null).ToList();
	}

	/// <summary>
	/// Turns the FPS camera to look at an enemy (index in the list Show prints, or a name prefix), at its head or body.
	/// </summary>
	public static string Aim(string which, bool head = false)
	{
		List<EnemyController> enemies = Enemies();
		int index;
		EnemyController enemy = int.TryParse(which, out index)
			? (index >= 0 && index < enemies.Count ? enemies[index] : null)
			: enemies.FirstOrDefault(e => e.ID.StartsWith(which, StringComparison.OrdinalIgnoreCase));
		if (enemy == null) return "no enemy " + which;
		Vector3 target = head ? enemy.Head.transform.position : ((BoxCollider)enemy.collider).bounds.center;
		// As a look drag does: the body turns (yaw), the camera tilts (pitch).
		Transform camera = PlayerController.GetInstance().FPSCamera.transform;
		Vector3 d = target - camera.position;
		camera.parent.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
		float pitch = (float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / Math.PI);
		camera.localRotation = Quaternion.Euler(-pitch, 0f, 0f);
		return null;
	}

	/// <summary>
	/// Holds the fire trigger for the given seconds: a touch on the collider tagged "Trigger", as PlayerController reads it.
	/// </summary>
	public static string Fire(float seconds)
	{
		Collider trigger = GUIManager.GetMenu<Menu_GameFace>().GetComponentsInChildren<Collider>().FirstOrDefault(c => c.tag == "Trigger");
		Vector2? at = trigger == null ? null : ScreenPoint(trigger.gameObject);
		if (at == null) return "no trigger on screen";
		Vector2 p = at.Value;
		Step(At(p, TouchPhase.Began));
		for (float t = Frame; t < seconds; t += Frame) Step(At(p, TouchPhase.Stationary));
		Step(At(p, TouchPhase.Ended));
		Step();
		return null;
	}

	/// <summary>
	/// The phone's back key: Escape down for one frame, then up.
	/// </summary>
	public static void Back()
	{
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Input.SetKey(KeyCode.Escape, false);
		Step();
	}

	public static void Wait(float seconds)
	{
		Input.SetTouches();
		Engine.Run(seconds, Frame);
	}

	/// <summary>
	/// Answers the pending native dialog.
	/// </summary>
	public static string Answer(string text)
	{
		if (AndroidSide.NativeDialogs.Pending == null) return "no native dialog is open";
		AndroidSide.NativeDialogs.Answer(text);
		Engine.Frame(Frame);
		return null;
	}

	/// <summary>
	/// The screen as text: open menus with their texts and buttons, game status, items, score, health, ammo, enemies
	/// and any native prompt.
	/// </summary>
	public static string Show()
	{
		var text = new StringBuilder();
		foreach (EX2D_GUIController menu in OpenMenus())
		{
			text.AppendLine("[" + menu.gameObject.name + "]");
			var fonts = menu.GetComponentsInChildren<exSpriteFont>().Where(f => !string.IsNullOrEmpty(f.text) && f.enabled);
			foreach (exSpriteFont font in fonts)
				text.AppendLine("  " + font.gameObject.name + ": " + font.text.Replace("\n", " / "));
			// Sprites that show a part's state on their own (locks, stars, on/off, stamps, reticle, result stars), as they are lit.
			var marks = menu.GetComponentsInChildren<exSprite>().Where(m => m.enabled && (m.GetComponents<Component>().Length == 2 || m.GetComponent<ResultScaleAnimator>() != null));
			if (marks.Any()) text.AppendLine("  shown: " + string.Join(" ", marks.Select(m => m.transform.parent.name + "." + m.name)));
			var buttons = menu.GetComponentsInChildren<EX2D_Button>().Where(b => b.CallBackClass == menu.gameObject && ScreenPoint(b.gameObject) != null);
			text.AppendLine("  buttons: " + string.Join(" ", buttons.Select(b => b.name).Distinct()));
		}
		var items = ItemController.GetInstance();
		text.AppendLine(string.Format("status: {0}  lives: {1}  bombs: {2}  boosts: {3}", GameManager.Status,
			items.GetItemCount("Life"), items.GetItemCount("Bomb"), items.GetItemCount("PowerBoost")));
		if (GameManager.Status != GameStatus.Stop)
		{
			PlayerController player = PlayerController.GetInstance();
			StageController stage = StageController.sInstance;
			vp_FPSShooter shooter = player.CurrentShooter;
			text.AppendLine(string.Format("stage: {0}  difficulty: {1}  sequence: {2}  score: {3}  health: {4}/{5}  ammo: {6}",
				stage.CurrentStageIndex, stage.SenarioIndex, stage.CurrentSequenceIndex, ScoreController.GetInstance().StageScore.Score,
				player.Health, player.MaxHealth, shooter == null ? "-" : shooter.AmmoCount.ToString()));
			List<EnemyController> enemies = Enemies();
			for (int i = 0; i < enemies.Count; i++)
			{
				Vector3 p = enemies[i].transform.position;
				text.AppendLine(string.Format("  enemy {0}: {1} health {2} at ({3:0.0}, {4:0.0}, {5:0.0})", i, enemies[i].ID, enemies[i].GetComponent<AIController>().health, p.x, p.y, p.z));
			}
		}
		if (AndroidSide.NativeDialogs.Pending != null)
			text.AppendLine("native dialog: " + AndroidSide.NativeDialogs.Pending);
		return text.ToString().TrimEnd();
	}
}
