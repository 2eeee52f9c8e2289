/*
 * Sets up one enemy from its data row. Start looks up EnemyData by ID, scales damage and life by
 * the current scenario rates, hands them to the attached AIController and then calls Init.
 * OnDestroying spawns the death effect, destroys the AI's bullets and notifies EnemyGenerator.
 * IsRendering tests child renderers against the player's FPS camera frustum.
 */
using UnityEngine;

/// <summary>
/// コントローラー全般とAIを行う
/// </summary>
public class EnemyController : MonoBehaviour
{
	public string ID;					//!< オブジェクショントのIDから出現位置を決める
	public EnemyGenerator Generator;
	public AIController AI;
	public int MinimalDistanceRange; 	//!< どの距離区間にいるか
	public int SetFlag;					//!< 設置したかどうかのフラグ
	
	public float BirthSpeed = 0.01f;
	
	private bool isRendering;
	
	public Head Head;
	
	public int Score;

	public bool IgnorBirth;	
	public GameObject EffectPrefab;		//!< のちに敵の死亡エフェクトになる

	public EnemyType Type;
	
	public bool HasAlert;
	
	// のちに無くなる
	public Material[] Materials;
	public Renderer Render;

	void Start ()
	{
		Generator = EL_Singleton<EnemyGenerator>.GetInstance();
		AI = GetComponent<AIController>();
		AI.EnemyController = this;
		
		EnemyData dt = EL_Singleton<EnemyList>.GetInstance().GetEnemyDataByID( ID );
		AI.movingSpeed = dt.moveSpeed;
		
		// A zero in the data keeps the AI's own default distance.
		if( dt.minimalDistance != 0 ) AI.minimalDistance = dt.minimalDistance;
		if( dt.attackDistance != 0 ) AI.attakingDistance = dt.attackDistance;
		
		//Personality per Stage
		ScennarioData scene = EL_Singleton<ScennarioController>.GetInstance().GetCurrentRate();
		// The int cast truncates; e.g. minDamage 7 at rate 1.5 gives 10.5, stored as 10.
		AI.minDamage = (int)( dt.minDamage * scene.DamageRate );
		AI.maxDamage = (int)( dt.maxDamage * scene.DamageRate );
		AI.movingSpeed = dt.moveSpeed;
		AI.health = ( dt.life * scene.LifeRate );
		
		Score = dt.score;
		
		AI.Init();
	}
	
	public void ChangeColor( int index ){
		HasAlert = false;
		if( Render != null ){
			// HasAlert is true only when a renderer exists to take the new material.
			HasAlert = true;
			Render.material = Materials[index];
		}
	}
	
	public void OnDestroying(){
		if( EffectPrefab != null  ){
			TrashManager.Push( (GameObject)Instantiate(EffectPrefab, transform.position, Quaternion.identity), TrashType.Explosion );
		}
		for(int i=0;i<AI.Bullets.Count;i++){
			Destroy( AI.Bullets[i] );
		}
		EL_Singleton<EnemyGenerator>.GetInstance().OnEnemyDestroy( this );
	}
	
	/// <summary>
	/// 表示状態
	/// </summary>
	/// <value></value>
	public bool IsRendering
	{
		get
		{
			// Unity's overloaded equality treats a destroyed object as null, so this returns false
			// after destruction.
			if( this == null || gameObject == null ) return false;
			
			isRendering = false;
			isRendering = CheckRandering( transform, ref isRendering );
			return isRendering;
		}
	}
	
	private bool CheckRandering( Transform trainsforms, ref bool rander )
	{
		// Walks children depth-first, so a renderer on the root itself is never tested; the first
		// child whose bounds touch the frustum ends the walk.
		foreach(Transform child in trainsforms)
		{
			if( child.renderer != null ) {
				Plane[] planes = GeometryUtility.CalculateFrustumPlanes( EL_Singleton<PlayerController>.GetInstance().FPSCamera.FPSCamera );
				rander = rander || GeometryUtility.TestPlanesAABB(planes, child.renderer.bounds);
			}
			if( rander ) { return rander; }
			CheckRandering( child, ref rander );
		}
		
		return rander;
	}
}
