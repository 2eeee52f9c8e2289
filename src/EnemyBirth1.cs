/*
 * Spawns an enemy by scaling it up from zero over two seconds, without the base class's offset or
 * reparenting.
 */
using UnityEngine;
using System.Collections;


[RequireComponent( typeof( EnemyController ) )]
public class EnemyBirth1 : EnemyBirth {

	EnemyController Enemy;

	void Awake() {
		Enemy = GetComponent<EnemyController>();
	}

	void Start() {
    iTween.ScaleFrom( gameObject, Vector3.zero, 2.0f );
	}

	IEnumerator End() {
		yield return new WaitForSeconds( 0.5f );
    Enemy.BirthSpeed = BirthSpeed;
	}
}
