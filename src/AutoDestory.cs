/*
 * Polls each frame and destroys this GameObject once its required ParticleSystem reports
 * isStopped.
 */
using System;

/// <summary>
/// パーティクルが再生終了したら自動的に削除する
/// </summary>
[UnityEngine.RequireComponent(typeof(UnityEngine.ParticleSystem))]
public class AutoDestory : UnityEngine.MonoBehaviour
{
	private void Update()
	{
		if (this.particleSystem.isStopped == true)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
