// Stand-in helper for the outside services (Unibill, Facebook): their answers come from outside the game's call, so
// they are raised from the Update of a hidden object on a later frame, never inside the call that asked.
// Engine.Reset destroys the object and with it the answers still pending, as the end of the process would.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NextFrame : MonoBehaviour
{
	static NextFrame ms_instance;
	readonly List<Action> m_pending = new List<Action>();

	public static void Call(Action answer)
	{
		if (ms_instance == null)
		{
			GameObject holder = new GameObject("outside_services");
			DontDestroyOnLoad(holder);
			ms_instance = holder.AddComponent<NextFrame>();
		}
		ms_instance.m_pending.Add(answer);
	}

	void Update()
	{
		Action[] due = m_pending.ToArray();
		m_pending.Clear();
		foreach (Action answer in due)
		{
			answer();
		}
	}
}
