// Drives the host's scene the way a player does (Scene.Build, Player.Tap / Aim / Fire / Wait / Answer).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string Prefs;
	static string sUrl;

	/// <summary>
	/// A fresh scene on a new temporary prefs file holding the given JSON (a saved game).
	/// </summary>
	public static void Start(string prefsJson = "{}", string rankingUrl = "http://127.0.0.1:9/")
	{
		if (Prefs != null) File.Delete(Prefs);
		Prefs = Path.GetTempFileName();
		File.WriteAllText(Prefs, prefsJson);
		sUrl = rankingUrl;
		Restart();
	}

	/// <summary>
	/// A saved game past the tutorial and today's login bonus, with five lives and the given prefs added.
	/// </summary>
	public static void Veteran(string prefs = "", string rankingUrl = "http://127.0.0.1:9/")
	{
		Start("{\"SystemInitialized\":1,\"SystemUseBGM\":1,\"SystemUseSE\":1,\"Tutorial\":1,\"ItemCountDataLife\":5,\"LastLoginDate\":\""
			+ DateTime.Now.ToString("yyyy-MM-dd") + "\"" + (prefs.Length > 0 ? "," + prefs : "") + "}", rankingUrl);
	}

	/// <summary>
	/// The game started again on the same prefs file (what it saved is what it finds).
	/// </summary>
	public static void Restart()
	{
		Scene.Build(Path.Combine(AppContext.BaseDirectory, "data"), Prefs, sUrl);
	}

	/// <summary>
	/// Taps the button once it is on screen (within 3 s), then waits.
	/// </summary>
	public static void Tap(string button, float wait = 1f)
	{
		string error = Player.Tap(button);
		for (int i = 0; i < 30 && error != null; i++)
		{
			Player.Wait(0.1f);
			error = Player.Tap(button);
		}
		Assert.Null(error);
		Player.Wait(wait);
	}

	public static bool IsOpen<T>() where T : EX2D_GUIController
	{
		return GUIManager.GetMenu<T>().ControllerEnabled;
	}

	public static int Items(string name)
	{
		return ItemController.GetInstance().GetItemCount(name);
	}

	public static StageController Stage { get { return StageController.sInstance; } }

	public static ScoreData Score { get { return ScoreController.GetInstance().StageScore; } }

	/// <summary>
	/// Title, past the day's login bonus when it shows, to stage select.
	/// </summary>
	public static void ToStageSelect()
	{
		Tap("ButtonStart");
		if (IsOpen<Popup_LoginBonus>())
		{
			Tap("ButtonOK");
			Tap("ButtonOK");
		}
		Assert.True(IsOpen<Menu_StageSelect>());
	}

	/// <summary>
	/// Runs frames until the condition holds or the seconds are up; tells whether it holds.
	/// </summary>
	public static bool Until(Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds && !condition(); t += 1f / 30f) Player.Wait(1f / 30f);
		return condition();
	}

	/// <summary>
	/// Waits on the ranking server stand-in: short frames (the game's request timeout runs on simulated time)
	/// until the condition holds, for at most 5 s of real time.
	/// </summary>
	public static bool Server(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		Input.SetTouches();
		while (!condition() && watch.ElapsedMilliseconds < 5000) Engine.Frame(0.005f);
		return condition();
	}

	/// <summary>
	/// From stage select: the stage tab's OK and the confirm's OK, then on until the door has opened and play begins.
	/// </summary>
	public static void StartStage()
	{
		Tap("ButtonOK", 1.5f);
		Assert.True(IsOpen<Menu_StageConfirm>());
		Tap("ButtonOK", 0.1f);
		Assert.True(Until(() => GameManager.Status == GameStatus.Playing, 10f));
	}

	/// <summary>
	/// Shoots every enemy until the stage is cleared and the result screen opens.
	/// </summary>
	public static void ClearStage()
	{
		for (int i = 0; i < 200 && !IsOpen<Menu_Result>(); i++)
			if (KillAll(1f)) Player.Wait(0.5f);
		Assert.True(IsOpen<Menu_Result>());
	}

	/// <summary>
	/// Aims at each enemy in turn and fires until none is left or the time is up; true when none is left.
	/// </summary>
	public static bool KillAll(float seconds, bool head = false)
	{
		for (float t = 0f; t < seconds; t += 0.5f)
		{
			if (Player.Enemies().Count == 0) return true;
			if (Player.Aim("0", head) == null) Assert.Null(Player.Fire(0.3f));
			Player.Wait(0.2f);
		}
		return Player.Enemies().Count == 0;
	}
}
