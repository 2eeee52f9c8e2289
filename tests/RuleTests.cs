// The rules that play rests on: flag parsing, spawn and sequence-end checks, AI loops, strings, prefs, healing,
// best scores and stars, the login bonus days and the friend rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
	static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static List<int> Ids(string ids)
	{
		return ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
	}

	// "&" needs every flag, "|" any one, and a lone ID is a one-flag OR; the IDs come out sorted.
	[Theory]
	[InlineData("3", "OR", "3")]
	[InlineData("2&1", "AND", "1,2")]
	[InlineData("4|2|9", "OR", "2,4,9")]
	[InlineData("1&2&3", "AND", "1,2,3")]
	public void PopAndEndFlagsParse(string flags, string condition, string ids)
	{
		var spawner = new SpawnerData { popFlag = flags };
		spawner.parsePopFlag();
		Assert.Equal(condition, spawner.GetPopFlagCondition().ToString());
		Assert.Equal(Ids(ids), spawner.GetPopFlagIDs());

		var stage = new StagePropertyData { endFlag = new List<string> { "7", flags } };
		stage.parseEndFlag();
		ParsedEndFlag parsed = stage.GetParsedEndFlag(1);
		Assert.Equal(condition, parsed.condition.ToString());
		Assert.Equal(Ids(ids), parsed.endFlags);
	}

	[Fact]
	public void EmptyPopFlagHasNoFlagsAndEndFlagPastTheSequencesIsNull()
	{
		var spawner = new SpawnerData();
		spawner.parsePopFlag();
		Assert.Empty(spawner.GetPopFlagIDs());
		Assert.Equal(PopFlagCondition.AND, spawner.GetPopFlagCondition());

		var stage = new StagePropertyData { endFlag = new List<string> { "1" } };
		stage.parseEndFlag();
		Assert.Null(stage.GetParsedEndFlag(1));
	}

	// A spawner pops once: with no flags at once, under OR on any set flag, under AND when all are set (a repeat counts once).
	[Theory]
	[InlineData("", "", "", true)]
	[InlineData("1|2", "2", "", true)]
	[InlineData("1|2", "3", "", false)]
	[InlineData("1&2", "1", "", false)]
	[InlineData("1&2", "2,1", "", true)]
	[InlineData("1&2", "1,1", "", false)]
	[InlineData("", "", "0", false)]
	[InlineData("1|2", "1", "0", false)]
	public void SpawnerPopsByItsFlags(string popFlag, string setFlags, string created, bool pops)
	{
		Play.Start();
		EnemyGenerator generator = EnemyGenerator.GetInstance();
		var spawner = new SpawnerData { popFlag = popFlag };
		spawner.parsePopFlag();
		SetField(generator, "SetFlagList", Ids(setFlags));
		generator.CreatedSpawnerIDList = Ids(created);
		Assert.Equal(pops, (bool)Call(generator, "checkPopFlag", new List<SpawnerData> { spawner }, 0));
	}

	// Stage data: stage 0 ends sequence 0 on flag 1 and sequence 1 on "2&3"; stage 2 sequence 1 on "4".
	[Theory]
	[InlineData(0, 0, "1", true)]
	[InlineData(0, 0, "2", false)]
	[InlineData(0, 1, "2", false)]
	[InlineData(0, 1, "3,2", true)]
	[InlineData(0, 1, "2,2", false)]
	[InlineData(2, 1, "1,4", true)]
	public void SequenceEndsByTheStageEndFlags(int stage, int sequence, string setFlags, bool ends)
	{
		Play.Start();
		EnemyGenerator generator = EnemyGenerator.GetInstance();
		SetField(generator, "SetFlagList", Ids(setFlags));
		Assert.Equal(ends, (bool)Call(generator, "CheckSequenceEnd", stage, sequence));
	}

	// The last sequence's end clears the stage once, 7 s on, though another kill follows and play resumes after the clear.
	[Fact]
	public void LastSequenceEndClearsOnce()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.StartStage();
		EnemyGenerator generator = EnemyGenerator.GetInstance();
		Play.Stage.CurrentSequenceIndex = 1;
		generator.CreatedSpawnerIDList = Ids("0,1");
		SetField(generator, "SetFlagList", Ids("2,3"));
		generator.PopNext();
		Player.Wait(3f);
		generator.PopNext();
		Assert.True(Play.Until(() => GameManager.Status == GameStatus.Stop, 5f));
		Play.Tap("ButtonPause");
		Play.Tap("ButtonBack", 4f);
		Assert.Equal(GameStatus.Playing, GameManager.Status);
	}

	class Step : AIOperationBase
	{
		public string Name;
		public List<string> Log;
		public override void Operate()
		{
			base.Operate();
			Log.Add(Name);
		}
		public override void Update() { }
		public override AIStatus Type { get { return AIStatus.Idle; } }
	}

	// After the last operation, Loop starts over, PingPong runs the list backwards, Once idles.
	[Theory]
	[InlineData(OperationLoopType.Loop, "a b c a b")]
	[InlineData(OperationLoopType.PingPong, "a b c c b")]
	[InlineData(OperationLoopType.Once, "a b c")]
	public void OperationsRunByLoopType(OperationLoopType loop, string expected)
	{
		var log = new List<string>();
		var controller = new AIOperationController(null) { LoopType = loop };
		controller.AIStatusTable.Clear();
		foreach (string name in new[] { "a", "b", "c" })
			controller.AddOperation(new Step { Name = name, Log = log });
		for (int i = 0; i < 5; i++) controller.Next();
		Assert.Equal(expected, string.Join(" ", log));
		if (loop == OperationLoopType.Once) Assert.IsType<AIOperationNothing>(controller.CurrentOperation);
	}

	[Theory]
	[InlineData("a<CM>b", "a,b")]
	[InlineData("one\\ntwo<BR>three", "one\ntwo\nthree")]
	[InlineData("say <DQ>hi<DQ>", "say \"hi\"")]
	public void GameStringUnescapes(string stored, string shown)
	{
		Engine.Reset();
		var go = new GameObject("GameString");
		go.SetActive(false);
		var strings = go.AddComponent<GameString>();
		strings.Strings = new[] { new GameString.LocalStrings { ID = "KEY", Strings = new[] { "", stored, "", "" } } };
		go.SetActive(true);
		Assert.Equal(shown, GameString.GetString("KEY"));
		Assert.Equal(string.Empty, GameString.GetString("NO_SUCH_KEY"));
	}

	[Fact]
	public void PrefsDefaultOnceAndHandIsStoredInverted()
	{
		Play.Start();
		Assert.True(PrefsAccessor.GetUseBGM() && PrefsAccessor.GetUseSE() && PrefsAccessor.GetUseVIBE() && PrefsAccessor.GetUseEffect());
		Assert.True(PrefsAccessor.GetUseRightHand());
		Assert.Equal(5, PrefsAccessor.GetSensitivity());
		Assert.Equal(-1, PrefsAccessor.GetLatestClearedStage());
		Assert.True(PrefsAccessor.GetTotalContinued(3));
		Assert.Equal(5, PrefsAccessor.GetItem("Life"));
		Assert.Equal(0, PrefsAccessor.GetItem("Bomb"));

		PrefsAccessor.SetUseRightHand(false);
		Assert.Equal(1, PlayerPrefs.GetInt("SystemUseRightHand"));
		PrefsAccessor.SetUseBGM(false);
		PrefsAccessor.InitializeSaveData();
		Assert.False(PrefsAccessor.GetUseBGM());
		Assert.False(PrefsAccessor.GetUseRightHand());
	}

	// One life per full 15 minutes since the last heal, never above 5; a full stock does not heal.
	[Theory]
	[InlineData(0, 14, 0)]
	[InlineData(0, 16, 1)]
	[InlineData(1, 46, 4)]
	[InlineData(3, 120, 5)]
	[InlineData(5, 120, 5)]
	public void LivesHealOneEveryFifteenMinutesUpToFive(int lives, int minutesAgo, int expected)
	{
		Play.Start("{\"ItemCountDataLife\":" + lives + ",\"IntervalHealDate\":\"" + DateTime.Now.AddMinutes(-minutesAgo) + "\"}");
		Assert.Equal(expected, Play.Items("Life"));
		Assert.Equal(expected, PrefsAccessor.GetItem("Life"));
	}

	// No score, no star; 3 above 75 % health, 2 above 50 %, else 1; a continue costs one (never below 1).
	[Theory]
	[InlineData(0, 100, false, 0)]
	[InlineData(10, 100, false, 3)]
	[InlineData(10, 100, true, 2)]
	[InlineData(10, 75, false, 2)]
	[InlineData(10, 60, true, 1)]
	[InlineData(10, 50, false, 1)]
	[InlineData(10, 20, true, 1)]
	public void StarsByHealthLeftAndContinue(int score, float health, bool continued, int stars)
	{
		var data = new ScoreData { Score = score, Health = health, MaxHealth = 100f, Continued = continued };
		Assert.Equal(stars, data.Star);
	}

	[Fact]
	public void StageKeepsBestOfEachRunWhileTheWorldTotalAndRankingScoreAddUp()
	{
		Play.Start();
		TotalScoreSave save = TotalScoreSave.GetInstance();
		save.SetTotalScore(3, new ScoreData { Score = 500, Kill = 4, Combo = 2, Health = 40f, MaxHealth = 100f, Continued = true });
		save.SetTotalScore(3, new ScoreData { Score = 300, Kill = 6, Combo = 1, Health = 90f, MaxHealth = 100f, Continued = false });
		ScoreData best = ScoreController.GetInstance().Get(3);
		Assert.Equal(500, best.Score);
		Assert.Equal(6, best.Kill);
		Assert.Equal(2, best.Combo);
		Assert.False(best.Continued);
		Assert.Equal(3, best.Star);
		Assert.Equal(800, TotalScoreSave.TotalScore.Score);
		Assert.Equal(800, PlayerSave.GetInstance().GetRankingScore());
		Assert.Equal(0, ScoreController.GetInstance().Get(4).Score);
	}

	// The saved login count is the day (0-6): its reward is given and the next day saved, day 7 wrapping to day 1.
	[Theory]
	[InlineData(0, 1, 0, 0, 1)]
	[InlineData(1, 0, 1, 0, 2)]
	[InlineData(2, 0, 0, 3, 3)]
	[InlineData(5, 0, 0, 3, 6)]
	[InlineData(6, 1, 1, 0, 0)]
	public void LoginBonusDayGivesItsItemsAndWrapsAfterSeven(int day, int bombs, int boosts, int lives, int nextDay)
	{
		Play.Start("{\"ItemCountDataLife\":0,\"LoginCount\":" + day + "}");
		GUIManager.OpenPopup<Popup_LoginBonus>();
		Assert.Equal(new[] { bombs, boosts, lives }, new[] { Play.Items("Bomb"), Play.Items("PowerBoost"), Play.Items("Life") });
		Assert.Equal(nextDay, PrefsAccessor.GetLoginCount());
		Assert.Equal("Day " + (day + 1) + " bonus", GUIManager.GetMenu<Popup_LoginBonus>().HeaderText.text);
	}

	// Each friend who used the code and was not yet paid for gives a bomb and a boost; counts above 5 are ignored.
	[Theory]
	[InlineData(0, "2", 2, 2)]
	[InlineData(3, "5", 2, 5)]
	[InlineData(5, "5", 0, 5)]
	[InlineData(0, "6", 0, 0)]
	public void OwnerCountRewardsOnlyNewInvites(int received, string count, int reward, int receivedAfter)
	{
		Play.Start("{\"FriendInviteAlreadyReceived\":" + received + "}");
		GUIManager.GetMenu<Menu_Friend>().InvitationOwnerSucceed(count);
		Assert.Equal(reward, Play.Items("Bomb"));
		Assert.Equal(reward, Play.Items("PowerBoost"));
		Assert.Equal(receivedAfter, PrefsAccessor.GetFriendAlreadyReceived());
		Assert.Equal(reward > 0, GUIManager.GetMenu<Common_Dialog>().ControllerEnabled);
	}
}
