/*
 * Groups spawned objects under category container transforms so they can be destroyed together.
 * Push reparents an object under the container that matches its TrashType. Clear empties one
 * container, and ClearAll empties every container and also the enemy generator's Enemies list. All
 * these static calls go through sInstance, so the singleton must exist first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrashManager : EL_Singleton<TrashManager>
	{
	[SerializeField] Transform   Shell;
	[SerializeField] Transform   Score;
	[SerializeField] Transform   Debris;
	[SerializeField] Transform   Spark;
	[SerializeField] Transform   Dust;
	[SerializeField] Transform   Impact;
	[SerializeField] Transform   Projectile;
	[SerializeField] Transform   Enemy;
	[SerializeField] Transform   Explosion;


//=============================================
//
//	Public Methods
//
//=============================================
public static void Push(GameObject obj, TrashType type)
    {
    Push(obj.transform, type);
    }

public static void Push(Transform form, TrashType type)
    {
    // A type with no matching case leaves the object's parent unchanged.
    switch (type)
        {
        case TrashType.Shell:
            // Assigning parent keeps the object's world position, so it stays where it was in the
            // scene.
            form.parent = sInstance.Shell;
            break;

        case TrashType.Score:
            form.parent = sInstance.Score;
            break;

        case TrashType.Debris:
            form.parent = sInstance.Debris;
            break;

        case TrashType.Spark:
            form.parent = sInstance.Spark;
            break;

        case TrashType.Dust:
            form.parent = sInstance.Dust;
            break;

        case TrashType.Impact:
            form.parent = sInstance.Impact;
            break;

		case TrashType.Projectile:
            form.parent = sInstance.Projectile;
            break;

		case TrashType.Enemy:
            form.parent = sInstance.Enemy;
            break;
		case TrashType.Explosion:
            form.parent = sInstance.Explosion;
            break;
        }
    }

//=============================================
//
//	Public Methods
//
//=============================================

	public static void Clear(TrashType type)
		{
		switch (type)
			{
			case TrashType.Shell:
				ClearTransform(TrashManager.sInstance.Shell);
				break;
			case TrashType.Score:
				ClearTransform(TrashManager.sInstance.Score);
				break;
			case TrashType.Debris:
				ClearTransform(TrashManager.sInstance.Debris);
				break;
			case TrashType.Spark:
				ClearTransform(TrashManager.sInstance.Spark);
				break;
			case TrashType.Dust:
				ClearTransform(TrashManager.sInstance.Dust);
				break;
			case TrashType.Impact:
				ClearTransform(TrashManager.sInstance.Impact);
				break;
			case TrashType.Projectile:
				ClearTransform(TrashManager.sInstance.Projectile);
				break;
			case TrashType.Enemy:
				ClearTransform(TrashManager.sInstance.Enemy);
				break;
			case TrashType.Explosion:
				ClearTransform(TrashManager.sInstance.Explosion);
				break;
			}
		}



	static void ClearTransform(Transform forms)
		{
		// Children are copied into a list first, so no object is destroyed while the transform's
		// own child enumeration is running.
		List<Transform> childlen = new List<Transform>();

		foreach (Transform t in forms) { childlen.Add(t); }

		// Unity's Destroy takes effect at the end of the frame, so these objects still exist for
		// the rest of the current frame.
		foreach (Transform t in childlen) { GameObject.Destroy(t.gameObject); }
		}

	public static void ClearAll()
		{
		ClearTransform(TrashManager.sInstance.Shell);
		ClearTransform(TrashManager.sInstance.Score);
		ClearTransform(TrashManager.sInstance.Debris);
		ClearTransform(TrashManager.sInstance.Spark);
		ClearTransform(TrashManager.sInstance.Dust);
		ClearTransform(TrashManager.sInstance.Impact);
		ClearTransform(TrashManager.sInstance.Projectile);
		ClearTransform(TrashManager.sInstance.Enemy);
		ClearTransform(TrashManager.sInstance.Explosion);

		// Emptied along with the Enemy container so the generator drops references to the enemies
		// being destroyed.
		EnemyGenerator.GetInstance().Enemies.Clear();
		}
	}
