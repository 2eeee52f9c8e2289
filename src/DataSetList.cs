using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The static instance is per closed generic type, so each K,V pair has its own singleton.
/// </summary>
public class DataSetList<K, V> : EL_Singleton<DataSetList<K, V>>
	where V : IData
{
	[SerializeField]
	List<V> datas = null;
	Dictionary<K, V> mDatasTable = new Dictionary<K, V>();

	protected override void Initialize()
	{
		foreach (var data in datas)
		{
			// Throws on a duplicate key, or when GetKey's result is not a K.
			mDatasTable.Add((K)data.GetKey(), data);
		}
	}

	/// <summary>
	/// Append the elements of the specified collection to the end of the <see cref="DataSetList{K, V}"/>.
	/// </summary>
	public void AddRange(IEnumerable<V> datas)
	{
		// Only the list changes; key lookups still reflect the list as it was built in Initialize.
		this.datas.AddRange(datas);
	}

	/// <summary>
	/// Clear the content of the data set collection
	/// </summary>
	public void Clear()
	{
		datas.Clear();
	}

	/// <summary>
	/// Returns a value of the data set collection at the specified index.
	/// </summary>
	public V this[int index]
	{
		get
		{
			return datas[index];
		}
	}

	/// <summary>
	///	Returns a value indicating whether the specified value is a key in the <see cref="DataSetList{K, V}"/> dictionary.
	/// </summary>
	public bool ContainsKey(K key)
	{
		return mDatasTable.ContainsKey(key);
	}

	/// <summary>
	/// Return a element the specified key
	/// </summary>
	public V FindByKey(K key)
	{
		// Throws KeyNotFoundException for an unknown key, so check ContainsKey first.
		return mDatasTable[key];
	}

	/// <summary>
	/// Searches for a element that match conditions defined by the specified
	/// predicate, and return the a element.
	/// </summary>
	public V Find(System.Predicate<V> match)
	{
		return datas.Find(match);
	}

	/// <summary>
	/// Searches for all elements that match conditions defined by the specified
	/// predicate, and return them.
	/// </summary>
	public List<V> FindAll(System.Predicate<V> match)
	{
		return datas.FindAll(match);
	}

	public bool Contains(V aData)
	{
		return datas.Contains(aData);
	}

	/// <summary>
	/// Return The number of elements of the data set collection.
	/// </summary>
	public int Count
	{
		get
		{
			return datas.Count;
		}
	}

	/// <summary>
	/// Returns an enumerator object for the internal data set collection.
	/// </summary>
	public IEnumerable<V> GetEnumerator()
	{
		// Returns the live list, not a copy or an enumerator.
		return this.datas;
	}
}
