/*
 * Nested serializable tables: each stage holds sequences, each sequence holds spawn points, and
 * each spawn point holds enemies.
 */
using System;

[Serializable]
public class StageTable
	{
	public	SequenceTable	[]	Sequences;
	}

[Serializable]
public class SequenceTable
	{
	public	SpawnPointTable	[]	SpawnPoints;
	}

[Serializable]
public class SpawnPointTable
	{
	public	EnemyTable	[]	Enemies;
	}

[Serializable]
public class EnemyTable
	{
	public	UnityEngine.Vector3	BornPoint;
	public	string				PrefabName;

	/// <summary>
	/// Runtime-only marker that the serializer skips.
	/// </summary>
	[NonSerialized]
	public	bool				Created;
	}
