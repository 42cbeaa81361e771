// Stand-in for UnityEngine.MonoBehaviour: Invoke/InvokeRepeating/CancelInvoke/IsInvoking and coroutines, methods found
// by name on the runtime type and its bases at any access level.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, this stub has no StopCoroutine or StopAllCoroutines; coroutines stop on
	/// finishing, throwing, deactivation, destruction or Engine.Reset.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour() { }

		public void Invoke(string methodName, float time) { Scheduler.invoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scheduler.cancel(this, null); }
		public void CancelInvoke(string methodName) { Scheduler.cancel(this, methodName); }
		public bool IsInvoking(string methodName) { return Scheduler.is_invoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.start(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.pick(GetType(), methodName, null, false);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.start(this, Engine.invoke(this, m, null) as IEnumerator);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
