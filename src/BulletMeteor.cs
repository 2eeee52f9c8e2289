/*
 * Drops a meteor onto the player and clears the enemies when it lands. It parents itself to the
 * player and falls for one second via iTween. On landing it vibrates if enabled, shakes the player
 * camera, swaps the core for the bomb, damages enemies named LastBoss and kills the rest.
 */
using UnityEngine;

public class BulletMeteor : MonoBehaviour {
    public SphereCollider MeteorCollider;
	public GameObject MeteorHitEffect;
	public GameObject Bomb;
	public GameObject Core;

	/// <summary>
	/// Damage dealt to each enemy whose name starts with LastBoss, in place of the instant kill the
	/// others get.
	/// </summary>
	public float LastBossDamage = 100000;
    void Awake() {
    }
    void Update() {
    }
    void FixedUpdate() {
    }
    void Start() {
        MeteorCollider.gameObject.SetActive(false);
        MeteorCollider.tag = "Lightning";
        
        gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.right);
        gameObject.transform.parent = EL_Singleton<PlayerController>.GetInstance().transform;
        gameObject.transform.localPosition = new Vector3(0f, 20f, 10f);
        TrashManager.Push(gameObject, TrashType.Explosion);
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFinishFallMeteor"));
    }
    public void OnFinishFallMeteor() {
        if (PrefsAccessor.GetUseVIBE()) {
            Handheld.Vibrate();
        }

        iTween.ShakePosition(EL_Singleton<PlayerController>.GetInstance().Player.Camera.gameObject, iTween.Hash(
          "amount", Vector3.one * 0.5f,
            "time", 0.5f,
            "ignoretimescale", true));        
        Bomb.SetActive(true);
		Core.SetActive(false);
        for (int i = 0; i < EL_Singleton<EnemyGenerator>.GetInstance().Enemies.Count; ++i) {
			if(EL_Singleton<EnemyGenerator>.GetInstance().Enemies[i].name.StartsWith("LastBoss")){
				EL_Singleton<EnemyGenerator>.GetInstance().Enemies[i].AI.ApplyDamage(LastBossDamage, Weapons.EXPLOSION_KILL);
			}else{
            	EL_Singleton<EnemyGenerator>.GetInstance().Enemies[i].AI.BombToDie();
            	// Stepping i back re-reads the same slot, so the loop only moves on if BombToDie
            	// takes that enemy out of Enemies.
            	i--;
			}
        }

		Destroy(gameObject, 1.0f);
    }
    public void OnColliderBurstFinished() {
    }
}
