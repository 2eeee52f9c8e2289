using UnityEngine;

/// <summary>
/// Edge arrows of the play overlay: Left or Right lights while an enemy out of view stands on that
/// side of the player's view.
/// </summary>
public class EnemyPointer : MonoBehaviour {
	public exSprite Left;
	public exSprite Right;

	public void Init() {
		Left.enabled = false;
		Right.enabled = false;
	}

	public void UpdatePointer() {
		bool left = false;
		bool right = false;
		if( GameManager.Status == GameStatus.Playing ) {
			Transform view = EL_Singleton<PlayerController>.GetInstance().FPSCamera.transform;
			foreach( GameObject enemy in EL_Singleton<EnemyGenerator>.GetInstance().OutOfViewEnemies ) {
				if( view.InverseTransformPoint( enemy.transform.position ).x < 0f ) {
					left = true;
				}
				else {
					right = true;
				}
			}
		}
		Left.enabled = left;
		Right.enabled = right;
	}
}
