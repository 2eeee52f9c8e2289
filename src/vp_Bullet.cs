using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////
// description:	lets the bullet go straight until it hits an object, then plays a
// sound and spawns impact, dust, spark and debris objects on impact.
// shoots a single ray straight ahead.
/////////////////////////////////////////////////////////////////////////////////
[RequireComponent (typeof(AudioSource))]
public class vp_Bullet : vp_BulletDual
{
    // will shoot only one bullet
    /// <summary>
    /// MonoBehaviour.Start() override
    /// </summary>
    protected override void Start()
    {
        // Unlike the base Start, the roll is not reset and only one ray is cast, straight along
        // forward.
        Ray ray = new Ray(transform.position, transform.forward);
        RayCastOneBullet (ray);
    }
    private void TryDestroy ()
    {
        // Destroys the bullet only once its impact sound has stopped; otherwise vp_Timer calls
        // this again after a second.
        if (!audio.isPlaying)
            Destroy (this.gameObject);
        else
            vp_Timer.In (1f, TryDestroy, 1);
    }
}
