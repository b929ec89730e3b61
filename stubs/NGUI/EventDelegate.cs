// Replaces NGUI's EventDelegate: one handler of an NGUI event (a button's onClick...), either a delegate or
// a method named on a target behaviour (found by name, private ones too, as Unity's messages are).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback mCallback;
	[SerializeField] private MonoBehaviour mTarget;
	[SerializeField] private string mMethodName;

	// as NGUI: a method of a behaviour is kept as its target and name (so Instantiate points it at the copy),
	// any other delegate as it is
	public EventDelegate(Callback call)
	{
		mTarget = call.Target as MonoBehaviour;
		if (mTarget != null) mMethodName = call.Method.Name;
		else mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null) return false;
		MethodInfo m = FindMethod();
		if (m == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		m.Invoke(mTarget, null);
		return true;
	}

	private MethodInfo FindMethod()
	{
		for (System.Type t = mTarget.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null) return m;
		}
		return null;
	}

	// runs each handler of the list in order
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}
}
