using UnityEngine;
using System.Collections.Generic;

/////////////////////////////////////////////////////////////////////////////////
// description:	lets the bullet go straight until it hits an object, then plays a
// sound and spawns impact, dust, spark and debris objects on impact.
//
//  this script will shoot out two rays at a small angle to each side of the
// forward direction, which should help with the collision.
//
//  on a hit the method named in DamageMethodName is sent to the hit collider
// with the Damage and the Weapon as arguments.
/////////////////////////////////////////////////////////////////////////////////
[RequireComponent (typeof(AudioSource))]
public class vp_BulletDual : MonoBehaviour
{
    public Weapons Weapon; // prefab weapon

    public float Range = 100f; // From the editor
    public float Force = 100f; // From the editor
    public float Damage = 1f; // From the editor
    public string DamageMethodName = "ApplyDamage"; // From the editor

    /// <summary>
    /// Must be nonzero. With 10, each ray leans by a tenth of transform.right, about 5.7 degrees to
    /// each side of forward.
    /// </summary>
    public float IntervalDelta = 10f; // Divisor of the sideways offset of the two rays

    // From the editor; impact sounds, one of them is played at random
    // when the bullet hits an object
    public List<AudioClip> m_ImpactSounds = new List<AudioClip>();

    // the corresponding decal prefab
    public GameObject m_ImpactPrefab;

    // the corresponding dust prefab
    public GameObject m_DustPrefab;

    public float m_SparkFactor = 0.5f;
    /// <summary>
    /// x is the lowest and y the highest impact pitch, picked at random per hit.
    /// </summary>
    public Vector2 SoundImpactPitch = new Vector2(1.0f, 1.5f);

    // the corresponding spark prefab
    public GameObject m_SparkPrefab;

    // the corresponding debris prefab
    public GameObject m_DebrisPrefab;
    /// <summary>
    /// MonoBehaviour.Start() override
    /// </summary>
    protected virtual void Start()
    {
        Vector3 euler = transform.eulerAngles;
        // Zero roll keeps transform.right horizontal, so the two rays spread left and right, not
        // tilted up or down.
        transform.eulerAngles = new Vector3(euler.x, euler.y, 0f);

        // Both rays are built before either cast, because a hit moves and reparents this
        // transform. Ray normalizes the direction.
        Ray ray1 = new Ray(transform.position, transform.forward + (transform.right/IntervalDelta));
        Ray ray2 = new Ray(transform.position, transform.forward - (transform.right/IntervalDelta));

        RayCastOneBullet (ray1);
        RayCastOneBullet (ray2);
    }

    protected void RayCastOneBullet (Ray ray)
    {
        RaycastHit hit;

        // send a raycast, and see if there's something shootable
        // (all layers except 2, 29 and 30)
        if (Physics.Raycast (ray, out hit, Range, -1610612741))
        {
            // Kept so the non-unit-scale branch below can put the scale back.
            Vector3 oldscale = transform.localScale;
            transform.parent = hit.transform;
            // Places the bullet at the hit point in the hit object's local space, so it stays on
            // the surface as that object moves.
            transform.localPosition = hit.transform.InverseTransformPoint (hit.point);
            // rotate the "hole" in the hit point normal direction
            transform.rotation = Quaternion.LookRotation (hit.normal);

            // our renderer may be a child, so we have to rotate this "look down -Z" thing to "look down Z again", or symmetric alternatives
            // BUT ONLY IF we're using uniform scale throughout, or else the pop will be visible as we change scale temporarily
            if (hit.transform.lossyScale == Vector3.one)
                transform.Rotate (Vector3.forward, Random.Range (0, 360), Space.Self);
            else // have to restore proper, unlossy scale manually in this case
            {
                // With no parent, localScale is world scale; reparenting then works out the local
                // scale against the hit object's scale.
                transform.parent = null;
                transform.localScale = oldscale;
                transform.parent = hit.transform;
            }

            // Static colliders have no rigidbody, and kinematic bodies ignore forces.
            Rigidbody rigidBody = hit.collider.attachedRigidbody;
            if (rigidBody != null && !rigidBody.isKinematic)
            {
                // The direction is unit length, so the push equals Force, 100 by default.
                Vector3 forceDir = ray.direction * Force;
                rigidBody.AddForceAtPosition (forceDir, hit.point);
            }

            // Impact prefab
            if (m_ImpactPrefab != null)
                TrashManager.Push ((GameObject)Instantiate (m_ImpactPrefab,
                                                            transform.position,
                                                            transform.rotation), TrashType.Impact);

            // Dust prefab
            if (m_DustPrefab != null)
                TrashManager.Push ((GameObject)Instantiate (m_DustPrefab,
                                                            transform.position,
                                                            transform.rotation), TrashType.Dust);

            // Spark prefab
            if (m_SparkPrefab != null)
            {
                GameObject spark = (GameObject)Instantiate (m_SparkPrefab,
                                                transform.position,
                                                transform.rotation);
                // the sparks are also destroyed after two seconds
                TrashManager.Push (spark, TrashType.Spark);
                Destroy (spark, 2.0f);
            }

            // Debris prefab
            if (m_DebrisPrefab != null)
                TrashManager.Push ((GameObject)Instantiate (m_DebrisPrefab,
                                                            transform.position,
                                                            transform.rotation), TrashType.Debris);
            // Create a random sound effect and pitch shift it
            if (m_ImpactSounds.Count > 0)
            {
                // These settings are applied to the bullet's own AudioSource on every hit.
                audio.playOnAwake = false;
                audio.minDistance = 3.0f;
                audio.maxDistance = 50.0f;
                audio.dopplerLevel = 0.0f;
                audio.pitch = Random.Range(SoundImpactPitch.x, SoundImpactPitch.y);
                // Give us a different sound each time!
                audio.PlayOneShot(m_ImpactSounds[Random.Range(0,m_ImpactSounds.Count)]);
            }

            // The receiver gets one parameter, an object array of Damage and Weapon. No error is
            // raised if the collider has no such method.
            hit.collider.SendMessage (this.DamageMethodName, new object[]{(object)this.Damage, this.Weapon}, SendMessageOptions.DontRequireReceiver);
        }
        // Runs on hit or miss; while an impact sound plays, destruction waits for it to end.
        // Destruction waits until the end of the frame, so the second ray still gets cast.
        TryDestroy ();
    }

    protected void TryDestroy ()
    {
        if (!audio.isPlaying)
            Destroy (this.gameObject);
        else
            vp_Timer.In (1f, TryDestroy, 1);
    }
}
