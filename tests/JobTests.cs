// One test a part of the game, each played through the host's scene with the player's own taps, aims and shots.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its save state first, with Play.Start for a new player or Play.Veteran with
/// extra saved fields in JSON form, and then drives the game through taps, aims, shots and waits
/// before checking screens, item counts and scores. A null return from Player's aim, fire, tap or
/// answer counts as the action going through; the tests expect non-null only where a popup covers
/// the button.
/// </summary>
public class JobTests
{
	static EnemyController Enemy(string id)
	{
		// Several live enemies can share an ID, so this returns the first match in list order, or
		// null when none is alive.
		return Player.Enemies().FirstOrDefault(e => e.ID == id);
	}

	/// <summary>
	/// Aims at the enemy (at its head or body) and fires until it is gone.
	/// </summary>
	static void Kill(EnemyController enemy, bool head)
	{
		// Aim takes the enemy's index in the current list, read again every round because the list
		// shrinks as others die. The loop stops after 40 rounds or once the enemy is gone, and the
		// assertion after it fails if 40 rounds were not enough.
		for (int i = 0; i < 40 && Player.Enemies().Contains(enemy); i++)
		{
			Assert.Null(Player.Aim(Player.Enemies().IndexOf(enemy).ToString(), head));
			Assert.Null(Player.Fire(0.2f));
		}
		Assert.DoesNotContain(enemy, Player.Enemies());
	}

	[Fact]
	public void TitleStartOpensStageSelect()
	{
		// A new player starts on the title screen with the game stopped.
		Play.Start();
		Assert.True(Play.IsOpen<Menu_Title>());
		Assert.Equal(GameStatus.Stop, GameManager.Status);
		Play.Tap("ButtonStart");
		Assert.False(Play.IsOpen<Menu_Title>());
		// The common frame and the stage select open together, with stage 0 selected and five
		// stage tabs built.
		Assert.True(Play.IsOpen<Menu_Common>() && Play.IsOpen<Menu_StageSelect>());
		Assert.Equal(0, Menu_StageSelect.SelectedStageID);
		Assert.Equal(5, GUIManager.GetMenu<Menu_StageSelect>().GetComponentsInChildren<StagePageContents>().Length);
	}

	[Fact]
	public void LoginBonusIsGivenOnceADay()
	{
		// The first launch in Korean, the next in English (the shop checks the day's present too).
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Culture is set per launch and restored at the end, so both launches fall on the same
		// local day.
		CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
		Play.Start();
		Play.Tap("ButtonStart");
		// The bonus popup opens on the first start, and the bomb it grants is already counted.
		Assert.True(Play.IsOpen<Popup_LoginBonus>());
		Assert.Equal(1, Play.Items("Bomb"));
		Play.Tap("ButtonOK");
		Assert.True(Play.IsOpen<Popup_LoginBonusConfirm>());
		Play.Tap("ButtonOK");
		Assert.False(Play.IsOpen<Popup_LoginBonusConfirm>());

		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Play.Restart();
		Play.Tap("ButtonStart");
		// On the second launch no popup opens, the bomb count stays at 1 and only one login is
		// recorded.
		Assert.False(Play.IsOpen<Popup_LoginBonus>());
		Assert.Equal(1, Play.Items("Bomb"));
		Assert.Equal(1, PrefsAccessor.GetLoginCount());
		Play.Tap("ButtonShop", 2f);
		Assert.True(Play.IsOpen<Menu_Shop>());
		CultureInfo.CurrentCulture = culture;
	}

	[Fact]
	public void StageSelectLocksByClearedStagesAndDifficulty()
	{
		// Stage index 0 of difficulty 1 cleared (flat ID 8): index 1 of difficulty 1 (flat ID 9) is next.
		Play.Veteran("\"LatestClearedStage\":8");
		Play.ToStageSelect();
		Menu_StageSelect select = GUIManager.GetMenu<Menu_StageSelect>();
		// The selection jumps to the next uncleared stage, flat ID 9, which is stage 1 on
		// difficulty 1.
		Assert.Equal(new[] { 1, 1 }, new[] { Menu_StageSelect.SelectedStageID, Menu_StageSelect.SelectedDifficultID });
		// Difficulties 0 and 1 are open and 2 to 4 are locked, since the highest cleared ID only
		// reaches difficulty 1.
		Assert.Equal(new[] { false, false, true, true, true }, select.DifButtons.Buttons.Select(b => b.GetComponent<SelectDifficultButton>().Lock.enabled));
		// A tab is locked when its flat ID, StageNum plus difficulty times 8, is past 9. On
		// difficulty 1, stage 1 is 1 + 8 = 9 and open, while stage 2 is 10 and locked.
		Func<bool> locksRight = () => select.GetComponentsInChildren<StagePageContents>().All(t => t.Lock.enabled == (t.StageNum + Menu_StageSelect.SelectedDifficultID * 8 > 9));
		Assert.True(locksRight());
		Assert.Contains(select.GetComponentsInChildren<StagePageContents>(), t => t.Lock.enabled);

		// Tapping a locked difficulty leaves the selection on difficulty 1.
		Play.Tap("Mode2");
		Assert.Equal(1, Menu_StageSelect.SelectedDifficultID);
		Play.Tap("Mode0");
		Assert.Equal(0, Menu_StageSelect.SelectedDifficultID);
		Assert.True(locksRight());
		// On difficulty 0 every tab stays at flat ID 9 or below, so none is locked.
		Assert.DoesNotContain(select.GetComponentsInChildren<StagePageContents>(), t => t.Lock.enabled);

		Play.Tap("Mode1");
		// Next moves to a locked stage, so OK opens no confirm; Prev goes back to the open one,
		// where OK does.
		Play.Tap("ButtonNext");
		Play.Tap("ButtonOK");
		Assert.False(Play.IsOpen<Menu_StageConfirm>());
		Play.Tap("ButtonPrev");
		Play.Tap("ButtonOK", 1.5f);
		Assert.True(Play.IsOpen<Menu_StageConfirm>());
	}

	[Fact]
	public void StageConfirmSpendsALifeOrOpensTheLowLivesPrompt()
	{
		// Two lives and one boost, so each one spent shows as a change of one.
		Play.Veteran("\"ItemCountDataLife\":2,\"ItemCountDataPowerBoost\":1");
		Play.ToStageSelect();
		Play.Tap("ButtonOK", 1.5f);
		Play.Tap("ButtonBoost");
		Play.Tap("ButtonYES");
		// A quick second tap on OK starts nothing more.
		Play.Tap("ButtonOK", 0f);
		Play.Tap("ButtonOK", 0.1f);
		Assert.True(Play.Until(() => GameManager.Status == GameStatus.Playing, 10f));
		// The double OK tap spent one life and not two, and the boost was used up.
		Assert.Equal(new[] { 1, 0 }, new[] { Play.Items("Life"), Play.Items("PowerBoost") });
		Assert.True(Play.IsOpen<Menu_GameFace>());
		Assert.Equal(0, Play.Stage.CurrentStageIndex);
		// A boosted hit takes twice the shot's damage (each bullet casts two rays, each may hit).
		Assert.True(Play.Until(() => Player.Enemies().Count > 0, 3f));
		Player.Wait(1f);
		AIController enemy = Player.Enemies()[0].GetComponent<AIController>();
		// A high health keeps the enemy alive, so the damage taken can be read back exactly.
		enemy.health = 1000f;
		Assert.Null(Player.Aim("0"));
		Assert.Null(Player.Fire(0.1f));
		Player.Wait(0.3f);
		Assert.True(Play.Score.Hit > 0);
		// With a shot damage of 10 and 3 hits, for example, health drops to 1000 - 2 * 10 * 3 =
		// 940.
		Assert.Equal(1000f - 2 * PlayerController.GetInstance().CurrentShooter.Damage * Play.Score.Hit, enemy.health);

		// Here only lives are seeded, and the boost count is zero.
		Play.Veteran("\"ItemCountDataLife\":0");
		Play.ToStageSelect();
		Play.Tap("ButtonOK", 1.5f);
		// The no-boost popup covers the confirm until it is closed.
		Play.Tap("ButtonBoost");
		Assert.True(Play.IsOpen<Menu_OnNoBoost>());
		// A non-null return shows that the tap was refused while the popup covers the screen.
		Assert.NotNull(Player.Tap("ButtonOK"));
		Play.Tap("ButtonNO");
		Play.Tap("ButtonOK");
		// With no lives the OK opens the low-lives prompt instead of starting, and the game stays
		// stopped.
		Assert.True(Play.IsOpen<Menu_LowGuts>());
		Assert.Equal(GameStatus.Stop, GameManager.Status);
		Play.Tap("ButtonGetGuts");
		Assert.True(Play.IsOpen<Menu_Shop>());
	}

	[Fact]
	public void StagePlaysToClear()
	{
		// Stage index 1 on difficulty 1 (score rate 1.5): A0 Normal00 after 1 s and A2 Normal01 after 2 s end on flags 1&2,
		// then the walk along Path0; Chibi00 (flag 3) pops B0 Normal00 (flag 4), and 3&4 clear the stage.
		Play.Veteran("\"LatestClearedStage\":8");
		Play.ToStageSelect();
		Play.StartStage();
		Assert.Equal(new[] { 1, 1 }, new[] { Play.Stage.CurrentStageIndex, Play.Stage.SenarioIndex });
		// Together with the next two waits, this checks that the first enemy appears between 0.9
		// and 1.1 s and the second by 2.1 s.
		Player.Wait(0.9f);
		Assert.Empty(Player.Enemies());
		Player.Wait(0.2f);
		Assert.Equal(new[] { "Normal00" }, Player.Enemies().Select(e => e.ID));
		Player.Wait(1f);
		Assert.Equal(2, Player.Enemies().Count);

		Kill(Enemy("Normal00"), false);
		// The body kill gives 150 points and the head kill adds 337, for 487 in total; the two
		// kills in a row make a combo of 2.
		Assert.Equal(150, Play.Score.Score);
		Kill(Enemy("Normal01"), true);
		Assert.Equal(150 + 337, Play.Score.Score);
		Assert.Equal(2, Play.Score.Combo);

		// The sequence ends at once: the next one starts and the player walks Path0 (3 s after 1.5 s).
		Assert.Equal(1, Play.Stage.CurrentSequenceIndex);
		// The walk moves the player's parent object, so its z position shows how far the walk has
		// got.
		Transform rig = PlayerController.GetInstance().transform.parent;
		// The 6 s budget covers the 1.5 s delay and the 3 s walk; the state must also have
		// returned to Shoot.
		Assert.True(Play.Until(() => rig.position.z > 9.9f && PlayerController.GetInstance().State == PlayState.Shoot, 6f));

		Assert.True(Play.Until(() => Enemy("Chibi00") != null, 2f));
		Player.Wait(0.5f);
		// The second Normal00 only spawns after Chibi00 dies, so none is alive before that kill.
		Assert.Null(Enemy("Normal00"));
		Kill(Enemy("Chibi00"), false);
		Assert.True(Play.Until(() => Enemy("Normal00") != null, 1.5f));
		Kill(Enemy("Normal00"), false);

		Player.Wait(6.5f);
		// The last kill does not end play at once, since the status is still Playing 6.5 s later.
		Assert.Equal(GameStatus.Playing, GameManager.Status);
		// The result screen takes input once its score and stars have shown.
		Assert.True(Play.Until(() => Play.IsOpen<Menu_Result>(), 10f));
		// The count covers both first-sequence kills, Chibi00 and the second Normal00.
		Assert.Equal(4, Play.Score.Kill);
		// The saved cleared ID becomes 9, the flat ID of stage 1 on difficulty 1.
		Assert.Equal(9, StageSave.GetInstance().GetClearedStageID());
	}

	[Fact]
	public void WeaponsSwitchByUnlocksAndTheBombClearsTheField()
	{
		Play.Veteran("\"WeaponUnlockRocket\":1,\"ItemCountDataBomb\":1");
		Play.ToStageSelect();
		Play.StartStage();
		PlayerController player = PlayerController.GetInstance();
		WeaponSelector selector = GUIManager.GetMenu<Menu_GameFace>().Selector;
		// Icon2 starts disabled even though the rocket is unlocked.
		Assert.False(selector.Icon2.enabled);
		Play.Tap("ButtonWeapon1", 0.1f);
		Assert.Same(player.FPSCamera.Weapons[1], player.CurrentWeapon);
		Play.Tap("ButtonWeapon2", 0.1f);
		// The Weapon2 tap leaves Weapons[1] selected but enables Icon2.
		Assert.Same(player.FPSCamera.Weapons[1], player.CurrentWeapon);
		Assert.True(selector.Icon2.enabled);
		Play.Tap("ButtonWeapon0", 0.1f);
		Assert.Same(player.FPSCamera.Weapons[0], player.CurrentWeapon);

		Assert.True(Play.Until(() => Player.Enemies().Count > 0, 3f));
		// ButtonWeapon6 throws a bomb: it uses the one bomb, kills the single enemy on the field
		// and moves the stage to sequence 1.
		Play.Tap("ButtonWeapon6", 0.1f);
		Assert.Equal(0, Play.Items("Bomb"));
		Assert.True(Play.Until(() => Play.Score.Kill == 1, 2f));
		Assert.Empty(Player.Enemies());
		Assert.Equal(1, Play.Stage.CurrentSequenceIndex);

		// With no bomb left a tap changes nothing.
		Assert.True(Play.Until(() => Player.Enemies().Count > 0, 5f));
		Play.Tap("ButtonWeapon6", 2f);
		// With no bombs left, the tap kills nothing and the count stays at zero.
		Assert.Equal(new[] { 1, 0 }, new[] { Play.Score.Kill, Play.Items("Bomb") });
		Assert.NotEmpty(Player.Enemies());
	}

	[Fact]
	public void PauseContinuesAndRetires()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.StartStage();
		// Held over many frames, the back key acts once.
		Input.SetKey(KeyCode.Escape, true);
		Player.Wait(1f);
		Input.SetKey(KeyCode.Escape, false);
		Assert.True(Play.IsOpen<Popup_GamePause>());
		Assert.Equal(GameStatus.Pause, GameManager.Status);
		Player.Wait(3f);
		// No enemies spawn during 3 s of pause.
		Assert.Empty(Player.Enemies());
		Play.Tap("ButtonBack");
		Assert.Equal(GameStatus.Playing, GameManager.Status);
		// Resuming sets the time scale back to normal.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Until(() => Player.Enemies().Count > 0, 2f));

		Play.Tap("ButtonPause");
		Play.Tap("ButtonRetire");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_StageSelect>(), 5f));
		Assert.Equal(GameStatus.Stop, GameManager.Status);
		// Retiring hides the game contents and clears the enemies.
		Assert.False(GameManager.GetInstance().GameContents.activeSelf);
		Assert.Empty(Player.Enemies());
		// A veteran starts with 5 lives (see the shop test); the stage took one, and retiring does
		// not give it back.
		Assert.Equal(4, Play.Items("Life"));
	}

	[Fact]
	public void GameOverHealsWithALifeOrRetires()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.StartStage();
		PlayerController player = PlayerController.GetInstance();
		// The player never shoots, so the test waits up to 300 s for enemy damage to end the run.
		Assert.True(Play.Until(() => Play.IsOpen<Menu_GameOver>(), 300f));
		Assert.True(player.Health <= 0f);
		Play.Tap("ButtonHeal");
		// Healing spends a life, from 4 to 3, and restores full health so play goes on.
		Assert.Equal(3, Play.Items("Life"));
		Assert.Equal(player.MaxHealth, player.Health);
		Assert.Equal(GameStatus.Playing, GameManager.Status);
		Assert.True(Play.IsOpen<Menu_GameFace>());

		Assert.True(Play.Until(() => Play.IsOpen<Menu_GameOver>(), 300f));
		Play.Tap("ButtonRetire");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_StageSelect>(), 5f));
		Assert.Equal(GameStatus.Stop, GameManager.Status);
		// Retiring from game over spends no further life.
		Assert.Equal(3, Play.Items("Life"));
	}

	// 4900 points so far: rank 1 (0 to 5000), and this clear passes it; 24900: rank 3 (20000 to 50000), 4900 into it.
	[Theory]
	[InlineData(4900, 2)]
	[InlineData(24900, 3)]
	public void ResultSavesHighScoreStarsAndRank(int world, int rank)
	{
		// The seeded world total sets the rank the clear starts from.
		Play.Veteran("\"WorldTotalScoreData\":" + world);
		Play.ToStageSelect();
		Play.StartStage();
		Play.ClearStage();
		int score = Play.Score.Score;
		int stars = Play.Score.Star;
		Assert.True(score > 100 && stars > 0);
		Assert.Equal(score.ToString(), GUIManager.GetMenu<Menu_Result>().ScoreTotal.text);
		Play.Tap("ButtonNext", 3f);
		Menu_ResultAchieve achieve = GUIManager.GetMenu<Menu_ResultAchieve>();
		Assert.True(Play.IsOpen<Menu_ResultAchieve>());
		// lastScore is 4900 in both cases, since it counts from the start of the current rank.
		Assert.Equal(4900, achieve.lastScore);
		// Next is tapped up to ten times to pass the achievement screens; the rank is checked once
		// they are done.
		for (int i = 0; i < 10 && !Play.IsOpen<Menu_StageSelect>(); i++) Play.Tap("ButtonNext", 1.5f);
		// With 4900 points, any clear above 100 points passes 5000 and reaches rank 2; with 24900
		// the total stays in rank 3 as long as the clear stays under 25100.
		Assert.Equal(string.Format(GameString.GetString("ACHIEVE_RANK_FORMAT"), rank), achieve.RankCount.text);
		Assert.True(Play.IsOpen<Menu_StageSelect>());

		Assert.Equal(score, PrefsAccessor.GetTotalScore(0));
		Assert.Equal(world + score, PrefsAccessor.GetWorldTotalScore());
		StagePageContents tab = GUIManager.GetMenu<Menu_StageSelect>().GetComponentsInChildren<StagePageContents>().Single(t => t.StageNum == 0);
		Assert.Equal(score.ToString(), tab.HighScore.text);
		Assert.Equal(new[] { stars >= 1, stars >= 2, stars >= 3 }, new[] { tab.Star1.enabled, tab.Star2.enabled, tab.Star3.enabled });
		// After stage 0 is cleared, the selection moves on to stage 1.
		Assert.Equal(1, Menu_StageSelect.SelectedStageID);
	}

	[Fact]
	public void LastStageLeadsToTheEndingAndUnlocksItsWeapon()
	{
		Play.Veteran("\"LatestClearedStage\":6,\"ItemCountDataBomb\":9");
		Play.ToStageSelect();
		// With flat ID 6 cleared, stage 7 is selected, the last one on difficulty 0.
		Assert.Equal(7, Menu_StageSelect.SelectedStageID);
		Play.StartStage();
		// Up to six rounds, each throws a bomb whenever enemies appear, until the result opens.
		for (int i = 0; i < 6 && !Play.IsOpen<Menu_Result>(); i++)
		{
			Assert.True(Play.Until(() => Player.Enemies().Count > 0 || Play.IsOpen<Menu_Result>(), 15f));
			if (Player.Enemies().Count > 0) Play.Tap("ButtonWeapon6", 3f);
		}
		Assert.True(Play.Until(() => Play.IsOpen<Menu_Result>(), 15f));
		Assert.True(PlayerSave.GetInstance().IsWeaponUnlockRocket());
		// Clearing this stage unlocks the rocket but not the laser.
		Assert.False(PlayerSave.GetInstance().IsWeaponUnlockLaser());
		Play.Tap("ButtonNext", 3f);
		for (int i = 0; i < 10 && !Play.IsOpen<Popup_Ending>(); i++) Play.Tap("ButtonNext", 1.5f);
		Assert.True(Play.IsOpen<Popup_Ending>());
		// The ending popup opens in place of the stage select.
		Assert.False(Play.IsOpen<Menu_StageSelect>());
		Play.Tap("ButtonOK");
		Assert.Equal(GameString.GetString("UNLOCK_ROCKETLAUNCHER"), GUIManager.GetMenu<Popup_Ending>().WeaponUnlockText.text);
		Play.Tap("ButtonOK");
		Assert.True(Play.IsOpen<Menu_StageSelect>());
	}

	[Fact]
	public void SentScoreReachesTheRankingLists()
	{
		using (var server = new RankingServer())
		{
			// The second argument points the game at the local ranking server.
			Play.Veteran("", server.Url);
			Play.ToStageSelect();
			Play.StartStage();
			Play.ClearStage();
			int score = Play.Score.Score;
			Play.Tap("ButtonRanking");
			// The answer is the name typed into the name prompt.
			Assert.Null(Player.Answer("Ace"));
			// The sent score closes the door on its own; a Next then does not close it again.
			Door door = Door.GetInstance();
			Assert.True(Play.Server(() => door.Top.transform.localPosition.y == Door.ClosePosition));
			Play.Tap("ButtonNext", 0f);
			Assert.Equal(Door.ClosePosition, door.Top.transform.localPosition.y);
			Assert.True(Play.Server(() => Play.IsOpen<Menu_ResultAchieve>()));
			// The name entered is saved.
			Assert.Equal("Ace", PlayerSave.GetInstance().GetUserName());
			for (int i = 0; i < 10 && !Play.IsOpen<Menu_StageSelect>(); i++) Play.Tap("ButtonNext", 1.5f);

			Play.Tap("ButtonRanking");
			Menu_Ranking ranking = GUIManager.GetMenu<Menu_Ranking>();
			Assert.True(Play.Server(() => ranking.MyRank.Name.text == "Ace"));
			Assert.Equal(score.ToString(), ranking.MyRank.Score.text);
			// The first filled row other than the player's own shows rank 1, the name and the
			// score.
			RankingContents first = ranking.GetComponentsInChildren<RankingContents>().First(r => r != ranking.MyRank && r.Name.text != "");
			Assert.Equal(new[] { "1", "Ace", score.ToString() }, new[] { first.Rank.text, first.Name.text, first.Score.text });
			// The menu's own send carries what was scored since the last one; the daily list comes again.
			Assert.Equal(score, PlayerSave.GetInstance().GetRankingScore());
			// Blanking the row first means only a fresh server answer can fill it again.
			ranking.MyRank.Clean();
			Play.Tap("ButtonSendScore", 0.1f);
			Assert.Null(Player.Answer("yes"));
			Assert.True(Play.Server(() => ranking.MyRank.Name.text == "Ace"));
			// Sending clears the unsent total to 0, while the row still shows the score.
			Assert.Equal(new[] { score, 0 }, new[] { int.Parse(ranking.MyRank.Score.text), PlayerSave.GetInstance().GetRankingScore() });
			// Blanked here so that only the weekly answer can fill it again.
			ranking.MyRank.Clean();
			Play.Tap("ButtonWeekly", 0.1f);
			Assert.True(Play.Server(() => ranking.MyRank.Name.text == "Ace"));
			Assert.Equal(score.ToString(), ranking.MyRank.Score.text);
			// A server that never answers: the request times out, and the list is cleared with a network error.
			using var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			silent.Start();
			RankingController controller = RankingController.GetInstance();
			// Both URLs point to the listener, whichever one the controller uses.
			controller.ProductionApiUrl = controller.DevelopmentApiUrl = "http://" + silent.LocalEndpoint + "/";
			// The short timeout makes the failure arrive within the server wait.
			controller.ConnectionTimeout = 1f;
			Play.Tap("ButtonDaily", 0.1f);
			Assert.True(Play.Server(() => ranking.MyRank.Name.text == ""));
			Assert.Contains("NETWORK_ERROR", AndroidSide.NativeDialogs.Pending);
		}
	}

	[Fact]
	public void PurchaseStaysUnpaidUntilBuyItemGrants()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.Tap("ButtonShop");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_Shop>(), 2f));
		Play.Tap("ButtonGuts1");
		Play.Tap("ButtonBomb2");
		// Tapping the buy buttons grants nothing by itself: lives stay at 5 and bombs at 0.
		Assert.Equal(new[] { 5, 0 }, new[] { Play.Items("Life"), Play.Items("Bomb") });

		ItemShop shop = new GameObject("ItemShop").AddComponent<ItemShop>();
		// The product ID is the bundle identifier plus the item's suffix.
		shop.buyItem(Property.BundleIdentifier + ".guts1");
		shop.buyItem(Property.BundleIdentifier + ".bomb2");
		// The grants raise lives from 5 to 9 and bombs from 0 to 26, and the shop's label shows
		// the new life count.
		Assert.Equal(new[] { 9, 26 }, new[] { Play.Items("Life"), Play.Items("Bomb") });
		Assert.Equal("9", GUIManager.GetMenu<Menu_Shop>().GutsNumText.text);
	}

	[Fact]
	public void OptionsPersistAndGateTheSound()
	{
		Play.Veteran();
		AudioSource bgm = SoundController.GetInstance().BGMPlayer;
		Assert.True(bgm.isPlaying);
		Play.ToStageSelect();
		Play.Tap("ButtonOther");
		Play.Tap("ButtonOption");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_Option>(), 2f));
		Play.Tap("ButtonBGM");
		// The BGM toggle stops the music at once.
		Assert.False(bgm.isPlaying);
		Play.Tap("ButtonHand");
		Play.Tap("ButtonSensiUp");

		// What the engine writes at quit is what the next start reads.
		PlayerPrefs.Save();
		Play.Restart();
		Assert.False(SoundController.GetInstance().BGMPlayer.isPlaying);
		// The hand toggle switched to the left hand, and one step up took the sensitivity to 6.
		Assert.False(PrefsAccessor.GetUseRightHand());
		Assert.Equal(6, PrefsAccessor.GetSensitivity());
		Play.ToStageSelect();
		Play.StartStage();
		// Music stays off after the restart, also once a stage is running.
		Assert.False(SoundController.GetInstance().BGMPlayer.isPlaying);
		// The weapon selector sits at the position for the saved options.
		Assert.Equal(new Vector3(165f, 230f, -10f), GUIManager.GetMenu<Menu_GameFace>().Selector.transform.localPosition);
	}

	[Fact]
	public void HelpPagesTurnAfterLeavingMidSlide()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.Tap("ButtonOther", 2f);
		Play.Tap("ButtonHelp", 2f);
		// The first swipe is left mid-slide by going back.
		Player.Swipe(true);
		Play.Tap("ButtonBack", 2f);
		Play.Tap("ButtonHelp", 2f);
		Player.Swipe(true);
		Player.Wait(1f);
		// After reopening, a single swipe puts Help2 in slot 1.
		Assert.Equal("Help2(Clone)", GUIManager.GetMenu<Menu_Help>().ContentLocator[1].transform.GetChild(0).name);
	}

	[Fact]
	public void FriendInvitesRewardItems()
	{
		Play.Veteran();
		Play.ToStageSelect();
		Play.Tap("ButtonOther");
		Play.Tap("ButtonFriend");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_Friend>(), 2f));
		// Opening asks the server how many friends used this player's code.
		Assert.Null(Player.Answer("2"));
		// Two friends give two bombs and two boosts.
		Assert.Equal(new[] { 2, 2 }, new[] { Play.Items("Bomb"), Play.Items("PowerBoost") });
		// The reward dialog covers the menu until its OK.
		Assert.NotNull(Player.Tap("ButtonInputCode"));
		// OK closes the reward dialog that covered the menu.
		Play.Tap("ButtonOK");
		Play.Tap("ButtonInputCode");
		Assert.Null(Player.Answer("FRIEND01"));
		// One valid code adds one bomb and one boost and marks the code as used.
		Assert.Equal(new[] { 3, 3 }, new[] { Play.Items("Bomb"), Play.Items("PowerBoost") });
		Assert.True(PrefsAccessor.GetFriendCodeUsed());
		Play.Tap("ButtonOK");
		Play.Tap("ButtonInputCode");
		Assert.Null(Player.Answer("FRIEND02"));
		// A second code grants nothing once the first has been used.
		Assert.Equal(3, Play.Items("Bomb"));
	}

	[Fact]
	public void LivesRecoverOverTime()
	{
		// Two full 15-minute spans since the last heal, with no lives left.
		Play.Start("{\"ItemCountDataLife\":0,\"IntervalHealDate\":\"" + DateTime.Now.AddMinutes(-31) + "\"}");
		// 31 minutes hold two 15-minute spans, so 0 lives become 2.
		Assert.Equal(2, Play.Items("Life"));
		Play.ToStageSelect();
		Menu_Common common = GUIManager.GetMenu<Menu_Common>();
		Assert.Equal("2", common.Guts.Value.text);
		// The minute past the two spans counts toward the next life.
		Assert.StartsWith("13:", common.HealTimeText.text);
		Play.Restart();
		// Restarting does not count the same time again.
		Assert.Equal(2, Play.Items("Life"));
		// Full for an hour: the life a stage takes comes back only 15 minutes on.
		Play.Start("{\"IntervalHealDate\":\"" + DateTime.Now.AddMinutes(-60) + "\"}");
		Play.ToStageSelect();
		Play.StartStage();
		// Time spent at full lives is not banked, so the stage still takes one life and leaves 4.
		Assert.Equal(4, Play.Items("Life"));
	}

	[Fact]
	public void TutorialRunsOnTheFirstPlayOfStageOneOnly()
	{
		Play.Start();
		Play.ToStageSelect();
		Play.StartStage();
		// The first play of the tutorial stage still takes a life.
		Assert.Equal(4, Play.Items("Life"));
		Assert.True(Tutorial.IsRunning);
		Assert.True(Play.Until(() => Tutorial.GetInstance().Steps[0].gameObject.activeSelf, 4f));
		Play.Tap("Next", 4f);
		Assert.Null(Player.Fire(0.1f));
		Assert.Null(Player.Fire(0.1f));
		Player.Wait(0.5f);
		// Two shots move the tutorial to step 3.
		Assert.Equal(3, Tutorial.GetInstance().CurrentStep);
		Play.Tap("Next", 5f);
		for (int i = 0; i < 4; i++) Play.Tap("Next");
		Assert.False(Tutorial.IsRunning);
		// Finishing the tutorial stores a flag, so it does not run again.
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		// Play goes on: the trigger fires again.
		Assert.Equal(GameStatus.Playing, GameManager.Status);
		int ammo = PlayerController.GetInstance().CurrentShooter.AmmoCount;
		Assert.Null(Player.Fire(0.5f));
		// After the tutorial the trigger uses ammo again.
		Assert.True(PlayerController.GetInstance().CurrentShooter.AmmoCount < ammo);

		Play.Tap("ButtonPause");
		Play.Tap("ButtonRetire");
		Assert.True(Play.Until(() => Play.IsOpen<Menu_StageSelect>(), 5f));
		Play.StartStage();
		Assert.False(Tutorial.IsRunning);
		// On the second play no tutorial runs and no Tutorial object is created.
		Assert.Empty(GUIManager.GetInstance().TutorialParent.GetComponentsInChildren<Tutorial>());
	}
}
