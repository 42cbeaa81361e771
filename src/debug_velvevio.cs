/*
 * Static helpers for diagnostics: log sends a message and the current stack trace as an Apsalar
 * event, but only when send_to_server is set. assert throws a UnityException when its condition is
 * false.
 */
using UnityEngine;

public class debug_velvevio : MonoBehaviour
{
	public enum VELVEVIO_ERROR_TYPE
	{
		E_UNDEFINED = 0,
		E_ENEMY = 1,
		E_PLAYER = 2,
		E_IAP = 3,
		E_PW = 4,
		E_FB = 5,
		E_MELNETRO_SERVER = 6,
		E_CANNON = 7,
		E_COIN = 8,
		E_LAYER = 9
	}
	public static void log(string error_msg, bool debug_log_as_error = false, bool send_to_server = false, debug_velvevio.VELVEVIO_ERROR_TYPE error_type = debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED)
	{
		if (send_to_server)
		{
			System.Collections.Generic.Dictionary<string, System.Object> dictionary = new System.Collections.Generic.Dictionary<string, System.Object>();
			// The message is the dictionary key and the stack trace is its value, so each event
			// carries exactly one entry.
			dictionary.Add(error_msg, StackTraceUtility.ExtractStackTrace());
			Apsalar.SendEvent(dictionary, error_type.ToString());
			return;
		}
		return;
	}
	public static void assert(bool condition, string message)
	{
		if (!condition)
		{
			throw new UnityException(message);
		}
	}
	public debug_velvevio()
	{
		return;
	}

}
