/// <summary>
/// コライダーの形
/// </summary>
public enum ColliderType
{
	Box,
	Sphere,
	Capsule,
	Mesh
}
