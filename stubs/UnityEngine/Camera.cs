// Stand-in for the game engine's UnityEngine API (Camera): no drawing; screen/world conversions for orthographic
// (orthographicSize = half the view height) and perspective (vertical fieldOfView) cameras from the camera's
// position and rotation, aspect Screen.width / Screen.height.
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public static Camera[] allCameras
		{
			get { return Engine.Objects.Where(g => g.mLive).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
		}

		/// <summary>
		/// Read-only and always the screen ratio here, as this camera has no viewport rect; in
		/// Unity aspect can be set, and it and pixelWidth/pixelHeight follow the camera's rect.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// Point in camera space (x right, y up, z forward) at depth z for a screen point.
		Vector3 ViewPoint(Vector3 s, float z)
		{
			float nx = s.x / Screen.width * 2f - 1f, ny = s.y / Screen.height * 2f - 1f;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
			float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * th * aspect * z, ny * th * z, z);
		}

		Vector3 ToWorld(Vector3 v) { return transform.position + transform.rotation * v; }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ToWorld(ViewPoint(position, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ToWorld(ViewPoint(position, position.z)); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hx, hy;
			if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
			else
			{
				float th = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				hy = th * v.z; hx = hy * aspect;
			}
			return new Vector3((v.x / hx + 1f) * 0.5f * Screen.width, (v.y / hy + 1f) * 0.5f * Screen.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, 0f));
		}
	}
}
