// Stand-in for the vp_ FPS kit plug-in: delayed calls on scaled game time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// vp_Timer.In(delay, callback, iterations) calls back after delay seconds of scaled time,
/// iterations times in all, one delay apart. The calls are run by a hidden GameObject made on
/// first use (again after the scene is cleared).
/// </summary>
public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	private class Event
	{
		public float Due;
		public float Delay;
		public int Left;
		public Callback Call;
	}

	private static vp_Timer sRunner;
	private readonly List<Event> m_Events = new List<Event>();

	public static void In(float delay, Callback callback, int iterations = 1)
	{
		if (sRunner == null)
			sRunner = new GameObject("vp_Timer").AddComponent<vp_Timer>();
		sRunner.m_Events.Add(new Event { Due = Time.time + delay, Delay = delay, Left = iterations, Call = callback });
	}

	void Update()
	{
		foreach (Event e in m_Events.ToArray())
		{
			if (Time.time < e.Due)
				continue;
			if (--e.Left > 0)
				e.Due += e.Delay;
			else
				m_Events.Remove(e);
			e.Call();
		}
	}
}
