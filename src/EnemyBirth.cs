/*
 * Plays an enemy's spawn effect. Start moves the enemy up by BirthOffsetY, takes it out from under
 * its spawn emitter and attaches it to the emitter's parent, then schedules the emitter's removal.
 * Bomb enemies grow in and destroy the emitter after 3 seconds. Other enemies set their birth
 * speed after half a second.
 */
using UnityEngine;
using System.Collections;


[RequireComponent( typeof( EnemyController ) )]
public class EnemyBirth : MonoBehaviour {
	public float BirthOffsetY = 1;
	public float BirthSpeed = 0.1f;
	public float BirthHeight = 1.6f;
	public GameObject BirthPointEffectPrefab;

  public float BirthTime;

  EnemyController Enemy;

	void Awake() {
		Enemy = GetComponent<EnemyController>();
	}

	void Start() {
		if( Enemy.Type == EnemyType.Bomb ) {
			transform.localPosition = Vector3.up * BirthOffsetY;
			// The emitter must be read before reparenting, because afterwards transform.parent is
			// the grandparent.
			GameObject emitter = transform.parent.gameObject;
			transform.parent = transform.parent.parent;
			// 自身の大きさアニメーション
			Enemy.transform.localScale = Vector3.one * 0.1f;
			iTween.ScaleTo(
				Enemy.gameObject,
				iTween.Hash(
					"scale", Vector3.one,
					"delay", 0.5,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear
				)
			);
			// エミッターの大きさアニメーション
			emitter.transform.localScale = Vector3.one;
			// The emitter grows from zero over 0.5 seconds, shrinks again after a 2-second delay,
			// and is destroyed at 3 seconds.
			iTween.ScaleFrom(
				emitter,
				iTween.Hash(
					"scale", Vector3.zero,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear
				)
			);
			iTween.ScaleTo(
				emitter,
				iTween.Hash(
					"scale", Vector3.zero,
					"delay", 2,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear
				)
			);
			Destroy( emitter, 3 );
		} else {
			transform.localPosition = Vector3.up * BirthOffsetY;
			GameObject emitter = transform.parent.gameObject;
			transform.parent = transform.parent.parent;
			Destroy( emitter, BirthTime );
			// If BirthTime is below 0.5, this component is destroyed before End resumes, and
			// BirthSpeed is then never set.
			Destroy( this, BirthTime );
			StartCoroutine( End() );
		}
	}

	IEnumerator End() {
		yield return new WaitForSeconds( 0.5f );
    Enemy.BirthSpeed = BirthSpeed;
	}
}
