// Stand-in for the tk2d button, with this game's enable()/disable(). Pressed as a touch would: in Update, a mouse-button-0
// press whose ray from viewCamera (else Camera.main) through Input.mousePosition hits this button's object first raises
// ButtonDownEvent; a coroutine then follows the touch, and the release over the same button raises ButtonPressedEvent and
// sends messageName to targetObject from there, after the frame's Updates.
// A disabled button (enabled false, disable(), or an inactive object) ignores presses.
using System.Collections;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;

	public GameObject targetObject;
	public string messageName = "";
	public Camera viewCamera;

	private bool m_disabled;
	private bool m_down;

	public void enable()
	{
		m_disabled = false;
	}

	public void disable()
	{
		m_disabled = true;
		m_down = false;
	}

	private bool is_under_pointer()
	{
		Camera cam = viewCamera != null ? viewCamera : Camera.main;
		if (cam == null)
			return false;
		RaycastHit hit;
		return Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider != null
			&& hit.collider.gameObject == gameObject;
	}

	private void Update()
	{
		if (m_disabled)
			return;
		if (Input.GetMouseButtonDown(0))
		{
			m_down = is_under_pointer();
			if (m_down && ButtonDownEvent != null)
				ButtonDownEvent(this);
			if (m_down)
				StartCoroutine(follow_touch());
		}
	}

	private IEnumerator follow_touch()
	{
		while (m_down && !Input.GetMouseButtonUp(0))
			yield return null;
		bool pressed = m_down && !m_disabled && enabled;
		m_down = false;
		if (!pressed || !is_under_pointer())
			yield break;
		if (ButtonPressedEvent != null)
			ButtonPressedEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}
}
