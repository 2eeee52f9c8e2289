// Stand-in for the vp_ FPS kit plug-in: the first-person camera and its weapons.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The FPS camera, a child of the player's body. During play a touch drag turns the view: the
/// horizontal move turns the body (this transform's parent), the vertical move tilts the camera.
/// Touches that begin on a GUI button are left to the button; a drag of the fire trigger turns
/// the view while it fires.
/// </summary>
public class vp_FPSCamera : vp_Component
{
	public List<vp_FPSWeapon> Weapons = new List<vp_FPSWeapon>();
	public Camera FPSCamera;
	public float DegreesPerPixel = 0.1f;	// turn per pixel of drag at move speed 1
	public float PitchLimit = 60f;

	protected float m_MoveSpeed = 1f;
	private HashSet<int> m_ButtonFingers = new HashSet<int>();

	void Awake()
	{
		if (FPSCamera == null)
			FPSCamera = GetComponent<Camera>();
	}

	void Update()
	{
		if (GameManager.Status != GameStatus.Playing)
			return;
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began)
			{
				RaycastHit hit;
				Ray ray = EL_Singleton<GUIManager>.GetInstance().GUICamera.ScreenPointToRay(touch.position);
				if (Physics.Raycast(ray, out hit, float.MaxValue) && hit.collider.GetComponent<EX2D_Button>() != null)
					m_ButtonFingers.Add(touch.fingerId);
				else
					m_ButtonFingers.Remove(touch.fingerId);
			}
			else if (touch.phase == TouchPhase.Moved && !m_ButtonFingers.Contains(touch.fingerId))
			{
				Look(touch.deltaPosition);
			}
		}
	}

	private void Look(Vector2 delta)
	{
		float degrees = DegreesPerPixel * m_MoveSpeed;
		transform.parent.Rotate(0f, delta.x * degrees, 0f);
		Vector3 euler = transform.localEulerAngles;
		float pitch = (euler.x > 180f ? euler.x - 360f : euler.x) - delta.y * degrees;
		transform.localEulerAngles = new Vector3(Mathf.Clamp(pitch, -PitchLimit, PitchLimit), euler.y, euler.z);
	}

	/// <summary>
	/// Look sensitivity: a multiplier of DegreesPerPixel.
	/// </summary>
	public void SetMoveSpeed(float speed)
	{
		m_MoveSpeed = speed;
	}

	/// <summary>
	/// Recentres the view: the camera and the body face straight ahead of the rig.
	/// </summary>
	public void Reset()
	{
		transform.localRotation = Quaternion.identity;
		transform.parent.localRotation = Quaternion.identity;
	}
}
