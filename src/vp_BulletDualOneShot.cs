using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////
// description:	shoots a single ray straight ahead and keeps the current
// angle on the bullet.
/////////////////////////////////////////////////////////////////////////////////
[RequireComponent (typeof(AudioSource))]
public class vp_BulletDualOneShot : vp_BulletDual
{
    public bool switchSide;
    // will shoot only one bullet
    /// <summary>
    /// MonoBehaviour.Start() override
    /// </summary>
    void Start()
    {
        // Casts one ray along forward without resetting the roll, so the bullet keeps its current
        // angle.
        Ray ray1 = new Ray(transform.position, transform.forward);
        RayCastOneBullet (ray1);
    }
}
