/*
 * Spawns the last boss: it leaves its emitter as the base class does, then rises to BirthHeight
 * over BirthTime before the emitter and this component are destroyed.
 */
using UnityEngine;

[RequireComponent( typeof( EnemyController ) )]
public class LastBossBirth : EnemyBirth {
	void Start() {
		transform.localPosition = Vector3.up * BirthOffsetY;
		GameObject emitter = transform.parent.gameObject;
		transform.parent = transform.parent.parent;
		iTween.MoveTo( gameObject, iTween.Hash(
				"y", BirthHeight,
				"islocal", true,
				"time", BirthTime,
				"easetype", iTween.EaseType.linear
		) );
		Destroy( emitter, BirthTime );
		Destroy( this, BirthTime );
	}
}
