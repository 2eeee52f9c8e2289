/*
 * Spins the object about local Z at rollSpeed degrees per second.
 */
using UnityEngine;

public class VfxRoll : MonoBehaviour {
		public float rollSpeed=360;
			void Update()
			{
				float eulerZ = Time.time*rollSpeed;
				transform.localRotation=Quaternion.Euler(0f, 0f, eulerZ);
			}

}
