/*
 * Holds the player's health and weapons and turns touches on trigger colliders into shots. The
 * Health and MaxHealth setters push every change to the stage score and the HUD, so assigning them
 * is how damage, refills and game start reach the screen. Initialize picks weapon stats for the
 * unlocked level from the total score, and GameStart calls it before refilling health. Damage
 * applies only while GameManager.Status is Playing and outside the invulnerability window set by
 * UseItemLife.
 */
using UnityEngine;

public class PlayerController : EL_Singleton<PlayerController>, IGameController
{
    public float health;
    public float maxHealth;
    
    public int Level;
    public int Weapon;
    
    public float NoDamageInterval;
    /// <summary>
    /// Time.time before which ApplyDamage ignores hits; UseItemLife sets it NoDamageInterval
    /// seconds ahead.
    /// </summary>
    private float NoDamageTime;
    
    public PlayState State = PlayState.Shoot;
    
    public vp_FPSPlayer Player;
    public vp_FPSCamera FPSCamera;

    public Camera WeaponCamera;
    
    public float Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
            EL_Singleton<ScoreController>.GetInstance().StageScore.Health = value;
            GUIManager.GetMenu<Menu_GameFace>().SetCurrentLife(value);
        }
    }
    
    public float MaxHealth
    {
        get
        {
            return maxHealth;
        }
        set
        {
            maxHealth = value;
            EL_Singleton<ScoreController>.GetInstance().StageScore.MaxHealth = maxHealth;
        }
    }
    
    public float MoveSpeed;
    public Collider Trigger;
    
    public vp_FPSWeapon CurrentWeapon
    {
        get
        {
            return Player.CurrentWeapon;
        }
    }
    
    public vp_FPSShooter CurrentShooter
    {
        get
        {
            return Player.CurrentShooter;
        }
    }

    public Transform BombPoint;
    public bool PowerBoost;
    public GameObject BombPrefab;

    void Start()
    {
        // The player starts from a default LevelData's health until GameStart refills it.
        MaxHealth = Health = new LevelData().Health;
    }

    void Update()
    {
        // Cleared every frame, so Trigger holds only this frame's touched trigger collider.
        Trigger = null;
        if (GameManager.Status == GameStatus.Playing)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                TouchPhase touchPhase = TouchPhase.Stationary;
                Vector2 touchPosition = Vector2.zero;
                
                touchPhase = Input.GetTouch(i).phase;
                touchPosition = Input.GetTouch(i).position;
                
                RaycastHit hit;
                // Touches are cast from the GUI camera, so trigger colliders are tested as
                // on-screen controls.
                var ray = EL_Singleton<GUIManager>.GetInstance().GUICamera.ScreenPointToRay(touchPosition);
                if (Physics.Raycast(ray, out hit, float.MaxValue) && hit.collider.tag == "Trigger")
                {
                    Trigger = hit.collider;
                    // For one-shot weapons only the Began phase counts, so holding a finger fires
                    // once rather than every frame.
                    if (EL_Singleton<PlayerController>.GetInstance().Player.CurrentWeapon != null)
                        if (EL_Singleton<PlayerController>.GetInstance().Player.CurrentWeapon.IsOneShoot)
                            if (touchPhase != TouchPhase.Began)
                                Trigger = null;
                }
                
                if (Trigger != null && Player.CurrentShooter != null)
                {
                    Player.CurrentShooter.Fire();
                    // Returning after the first shot fires at most once per frame, however many
                    // fingers touch.
                    return;
                }
            }
        }
    }
    
    public void OnApplicationQuit()
    {
        // GamePause here only sends analytics page views; it does not stop the game.
        GamePause();
    }
    
    public void OnApplicationPause(bool iPaused)
    {
        if (iPaused)
        {
            GamePause();
        }
        else
        {
            GameResume();
        }
    }
    
    public void ApplyDamage(int damage)
    {
        if (GameManager.Status == GameStatus.Playing && Time.time > NoDamageTime)
        {
	
			iTween.ShakePosition(
				Player.Camera.gameObject, 
				iTween.Hash("amount", Vector3.one * .5f, "time", .5f, "ignoretimescale", true));
            // The Health setter already updates the HUD and the score. With 10 health and 15
            // damage, Health becomes -5 and the HUD is set to 0 before GameOver.
            Health -= damage;
            GUIManager.GetMenu<Menu_GameFace>().SetCurrentLife(Health);
            if (Health <= 0)
            {
                GUIManager.GetMenu<Menu_GameFace>().SetCurrentLife(0);
                EL_Singleton<GameManager>.GetInstance().GameOver();
                Debug.Log("Player died.");
            }
        }
    }
    
    public int GetAmmonCount(int index)
    {
        return FPSCamera.Weapons[index].Shooter.AmmoCount;
    }
    
    public void Initialize()
    {
        int i = 0;
        // Each level whose Score threshold is within the total score overwrites the previous
        // stats, so Level and the weapons end at the last qualifying entry in enumeration order.
        // If no level qualifies, nothing changes.
        foreach (LevelData ld in EL_Singleton<DataSetList<int, LevelData>>.GetInstance().GetEnumerator())
        {
            
            if (ld.Score <= TotalScoreSave.TotalScore.Score)
            {
                
                for (int j = 0; j < 3; j++)
                {
                    // weaponList is stored weapon by weapon: with 5 levels, level 2 of weapon 1 is
                    // entry 2 + 5 × 1 = 7.
                    FPSCamera.Weapons[j].Shooter.SetAmmoReloadTime(EL_Singleton<WeaponList>.GetInstance().weaponList[i + EL_Singleton<DataSetList<int, LevelData>>.GetInstance().Count * j].reloadTime);

                    FPSCamera.Weapons[j].Shooter.SetProjectileFiringRate(EL_Singleton<WeaponList>.GetInstance().weaponList[i + EL_Singleton<DataSetList<int, LevelData>>.GetInstance().Count * j].interval);
                    FPSCamera.Weapons[j].Shooter.SetAmmoMaxCount(EL_Singleton<WeaponList>.GetInstance().weaponList[i + EL_Singleton<DataSetList<int, LevelData>>.GetInstance().Count * j].bullets);
                    FPSCamera.Weapons[j].Shooter.SetShooterDamage(EL_Singleton<WeaponList>.GetInstance().weaponList[i + EL_Singleton<DataSetList<int, LevelData>>.GetInstance().Count * j].damage);

                }

                Level = i;
            }
            ++i;
        }
    }
    
    public void GameStart()
    {
        // Initialize変わるやつは↓に書いていく
        Initialize();
        Player.Camera.SetMoveSpeed(PrefsAccessor.GetSensitivity() / 5.0f);
        // Assigning through the setter copies maxHealth into StageScore, which
        // ScoreData.Initialize does not reset.
        MaxHealth = maxHealth;
        Weapon = 99;
        
        PowerBoost = false;
        // Health is refilled and shown only after Initialize has applied the weapon stats.
        Health = MaxHealth;
        GUIManager.GetMenu<Menu_GameFace>().SetMaxLife(MaxHealth);
        GUIManager.GetMenu<Menu_GameFace>().SetCurrentLife(Health);
        Player.AllReload();
        Player.Camera.Reset();
    }
    
    public void GamePause()
    {
		int completedAchievements = EL_Singleton<AchievementController>.GetInstance().CompletedAchievements().Length;
		Native.TrackPageView("/totalAchieved/" + completedAchievements);
		Native.TrackPageView("/rank/" + Level);
    }
    
    public void GameResume()
    {
    }
    
    public void GameClear()
    {
    }
    
    public void GameOver()
    {
    }
    
    public void GameStop()
    {
    }
    
    public void UseItemBomb()
    {
        EL_Singleton<ItemController>.GetInstance().RemoveItem("Bomb");
        GameObject.Instantiate(BombPrefab, transform.position, Quaternion.identity);
    }
    public void UseItemPowerBoost()
    {
        EL_Singleton<ItemController>.GetInstance().RemoveItem("PowerBoost");
        PowerBoost = true;
    }
    public void UseItemLife()
    {
        EL_Singleton<ItemController>.GetInstance().RemoveItem("Life");
        // Marking the run as continued lowers the rating that ScoreData.Star gives.
        EL_Singleton<ScoreController>.GetInstance().StageScore.Continued = true;
        
        Health = MaxHealth;
        GUIManager.GetMenu<Menu_GameFace>().SetMaxLife(MaxHealth);
        GUIManager.GetMenu<Menu_GameFace>().SetCurrentLife(Health);
        NoDamageTime = Time.time + NoDamageInterval;
    }
}
