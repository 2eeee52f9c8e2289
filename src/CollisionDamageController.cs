/*
 * Turns collisions into damage by the other object's tag. Each Damage entry whose tag matches
 * sends its own ApplyDamage message to this object. Duplicate entries therefore each apply their
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionDamageController : MonoBehaviour {

	public List<Damage> CollisionDamages;
	
	protected void OnCollisionEnter(Collision collision)
	{
		string tag = collision.gameObject.tag;
		foreach (Damage dt in CollisionDamages)
		{
			if (dt.tag == tag)
			{
				// With the integer Random.Range the max is left out, so the default 10 and 20 give
				// 10 to 19.
				int damage = Random.Range(dt.minDamage, dt.maxDamage);
				
				gameObject.SendMessage("ApplyDamage", damage);
			}
		}
	}
}

[System.Serializable]
public class Damage
{
	public string tag = string.Empty;
	public int minDamage = 10;
	public int maxDamage = 20;
}
