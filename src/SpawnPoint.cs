using UnityEngine;

/// <summary>
/// Marks where enemies appear: EnemyGenerator finds it by name in Stage.SpawnPoints and reads its
/// position and local rotation.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
}
