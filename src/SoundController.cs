/*
 * Plays music and sound effects through three sources on the single SoundController: this object's
 * own source for one-shot effects, BGMPlayer for tracks loaded from Resources by enum name, and
 * LoopSEPlayer for a looping effect. Effects come from SEList by enum position. Static flags gate
 * playback, and Adjust3DSoundSetting moves the AudioListenerController object away when effects
 * are off. A coroutine can end the loop after a given time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundController : EL_Singleton<SoundController> {
	public enum BGMClips
	{
		LastBGM,
		Normal,
		Start
	}
	public enum SEClips
	{
		BitAttack,
		BossDamaged,
		BossIdel,
		ChibiBomb,
		Clear,
		Complete,
		DestroyEnemy,
		Failure,
		GaugeA,
		GaugeB,
		Laser,
		Launcher,
		Lazer,
		Rankup,
		Reboot,
		Rocket,
		Rotor,
		Spawn,
		cannon,
		charge,
		door_close,
		door_open,
		hit_enemy,
		input_button,
		shutdown,
		warnning,
	}

	public AudioSource BGMPlayer;		//BGM用AudioSource
	/// <summary>
	/// Kept so PlayBGM can unload the previous clip before loading the next one.
	/// </summary>
	public AudioClip BGMClip;			//BGM用AudioClip
	public AudioSource LoopSEPlayer;	//ループSE用

	/// <summary>
	/// Indexed by the integer value of SEClips, so the clip order must follow the enum's
	/// declaration order.
	/// </summary>
	public List<AudioClip> SEList = new List<AudioClip>();	//SE用のList
	public List<string> BGMList = new List<string>();			//BGMList.

	/// <summary>
	/// Only the pitch overload of PlaySE checks this, and only against a repeat of the same clip.
	/// </summary>
	public float SEPlayDeltaTime = 0.5f;					//SEを再生するためにどれくらい間をおかなきゃいけないか

	/// <summary>
	/// Static, like previousSE, so the repeat check spans all callers.
	/// </summary>
	private static float mLastPlayedTime = 0.0f;
	private static SEClips previousSE;
	private bool mBgmPlayingAtPause;	//whether the BGM was playing when the native side paused it

	/// <summary>
	/// Holds the Time.time of the last vibration. It starts at 0, so Vibe does nothing in the first
	/// 0.3 s of play.
	/// </summary>
	public static float mVibeTime = 0;

	public static bool sIsSEEnabled = true;
	public static bool sIsBGMEnabled = true;
	//-------------------------------------------------
	// 各クラス用初期化メソッド担当(ver0132)
	//-------------------------------------------------
	protected override void Initialize()
	{
	}

	//-------------------------------------------------
	// Use this for initialization
	//-------------------------------------------------
	void Start()
	{
		// With Fixed, the source's Doppler velocity is updated in the fixed-timestep loop.
		audio.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
		Adjust3DSoundSetting();
	}

	public static void SetAudioConfig(bool iSEEnabled, bool iBGMEnabled)
	{
		sIsSEEnabled = iSEEnabled;
		sIsBGMEnabled = iBGMEnabled;

		Adjust3DSoundSetting();
	}

	/// <summary>
	/// 振動
	/// </summary>
	public static void Vibe()
	{
		if (Time.time - mVibeTime > 0.3f)
		{
			Handheld.Vibrate();
			mVibeTime = Time.time;
		}
	}

	public static void Adjust3DSoundSetting()
	{
		if (!sIsSEEnabled)
		{
			Debug.LogError("Disable 3D AudioListener");
			// Needs AudioListenerController to have woken, since GetInstance is null otherwise.
			// Moving the listener 50000 units down puts it far from every 3D source, so distance
			// attenuation can quiet them.
			AudioListenerController.GetInstance().transform.localPosition = Vector3.up * -50000.0f;
		}
		else
		{
			AudioListenerController.GetInstance().transform.localPosition = Vector3.zero;
		}
	}

	//-------------------------------------------------
	// BackGraundのRunnningサウンド再生
	//-------------------------------------------------
	public static void PlayBGM(BGMClips clipIndex)
	{
		// Returns before stopping anything, so a track already playing keeps going.
		if (!sIsBGMEnabled)
		{
			return;
		}

		if (!PrefsAccessor.GetUseBGM())
		{
			return;
		}

		//すべて止める
		GetInstance().BGMPlayer.Stop();
		//古いクリップを開放
		if (GetInstance().BGMClip != null) Resources.UnloadAsset(GetInstance().BGMClip);
		//新しいクリップを取得
		GetInstance().BGMClip = (AudioClip)Resources.Load("BGM/" + clipIndex);
		// The clip is loaded by enum name, so BGMClips.Normal loads "BGM/Normal".
		GetInstance().BGMPlayer.clip = GetInstance().BGMClip;
		//再生。
		GetInstance().BGMPlayer.Play();
	}
	public static void StopBGM()
	{
		//停止のみ
		GetInstance().BGMPlayer.Stop();
	}
	//-------------------------------------------------
	// Soundの再生
	//-------------------------------------------------
	public static void PlaySE(SEClips index)
	{
		if (!sIsSEEnabled)
		{
			return;
		}

		if(!PrefsAccessor.GetUseSE())
		{
			return;
		}

		// Resets any pitch the pitch overload left on this source.
		GetInstance().audio.pitch = 1.0f;
		// Feeds the repeat check in the pitch overload.
		mLastPlayedTime = Time.time;

		previousSE = index;
		//再生
		GetInstance().audio.PlayOneShot(GetInstance().SEList[(int)index]);
	}

	public static void PlayLoopSE(SEClips index, int amount)
	{		
		// The loop length is the clip length times amount. For example, a 1.5 s clip with amount 4
		// stops after 6 s.
		PlayLoopSE(index, GetInstance().SEList[(int)index].length * amount);
	}

	public static void PlayLoopSE(SEClips index)
	{
		// -1 means no timer, so the loop runs until StopLoopSE.
		PlayLoopSE(index,-1f);
	}

	public static void PlayLoopSE(SEClips index, float time)
	{
		// Unlike PlaySE, this does not consult the stored SE preference.
		if (!sIsSEEnabled)
		{
			return;
		}

		//エンジン音再生開始

		GetInstance().LoopSEPlayer.pitch = 1.0f;
		GetInstance().LoopSEPlayer.loop = true;
		GetInstance().LoopSEPlayer.clip = GetInstance().SEList[(int)index];
		GetInstance().LoopSEPlayer.Play();	
		// An earlier loop's stop timer is cancelled, so it cannot stop this loop.
		GetInstance().StopAllCoroutines();
		// Any time of -1 or below leaves the loop running.
		if (time> -1)
		GetInstance().StartCoroutine(GetInstance().StopLoopSE(time));
	}
	/// <summary>
	/// Runs on this instance, so StopAllCoroutines in PlayLoopSE cancels it. When the wait ends, it
	/// stops whatever clip LoopSEPlayer then holds.
	/// </summary>
	IEnumerator StopLoopSE(float time)
	{
		yield return new WaitForSeconds(time);
		LoopSEPlayer.Stop();
	}
	public static void StopLoopSE()
	{
		//停止のみ
		GetInstance().LoopSEPlayer.Stop();
	}

	public static void PlaySE(SEClips index, float Pitch)
	{
		if (!sIsSEEnabled)
		{
			return;
		}
		//早すぎるやつはキャンセル
		if (previousSE == index && Time.time - mLastPlayedTime < GetInstance().SEPlayDeltaTime)
		{
			// Drops a repeat of the same effect within SEPlayDeltaTime. With 0.5 s, the same clip
			// 0.3 s later is ignored, but a different clip is not.
			return;
		}

		GetInstance().audio.pitch = Pitch;
		mLastPlayedTime = Time.time;

		previousSE = index;
	}

	public void PauseBgmFromNative()
	{
		// Stop rather than Pause, so restoring starts the clip from the beginning; only music
		// that was playing comes back.
		mBgmPlayingAtPause = BGMPlayer.isPlaying;
		BGMPlayer.Stop();
	}

	public void RestoreBgmFromNative()
	{
		// The flag is false until a pause is recorded, so nothing plays without a prior
		// PauseBgmFromNative.
		if (mBgmPlayingAtPause) BGMPlayer.Play();
	}
}
