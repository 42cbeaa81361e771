using UnityEngine;

public class worlds_common_coin_sync : MonoBehaviour
{
	private tk2dAnimatedSprite m_sprite;

	// Use this for initialization
	private void Start ()
	{
		m_sprite = GetComponent<tk2dAnimatedSprite>();
		if (m_sprite == null)
		{
			debug_velvevio.log("Coin sync script cannot find a tk2dAnimated Sprite component on this object!",
				true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_COIN);
		}
		
		// Init this to disabled. This script will disable/enable the animation of the m_sprite
		enabled = false;
		if (m_sprite != null)
		{
			m_sprite.enabled = false;
		}
	}

	/// <summary>
	/// OnTriggerEnter.
	/// Anything that is in the foreground (or made an 'obj_act' section) and enters this coins trigger collider
	/// will cause the coin to begin animation (cuz the user can see the coin.. whee).
	/// </summary>
	/// <param name="collider_event"></param>
	private void OnTriggerEnter(Collider collider_event)
	{
		if (!enabled && collider_event.CompareTag("obj_act"))
		{
			// Starts the animation if it isn't already running
			enabled = true;
			if (m_sprite != null)
			{
				m_sprite.enabled = true;
				m_sprite.Play("coin_spin", Time.timeSinceLevelLoad);
			}
		}
	}

	/// <summary>
	/// OnTriggerExit.
	/// Anything that is in the foreground (or made an 'obj_act' section) and exits this coins trigger collider
	/// will cause the coin to stop animating IF this coin is not still in view of the camera.
	/// 
	/// In some of the more exteme cases where the coin is underneath a mountain in view of the camera, the coin will still
	/// keep animating.
	/// </summary>
	/// <param name="collider_event"></param>
	private void OnTriggerExit(Collider collider_event)
	{
		if (enabled && collider_event.CompareTag("obj_act") && !gameObject.renderer.isVisible)
		{
			// disables until the next time a 'obj_act' tagged item comes in contact with this coins trigger collider
			enabled = false;
			if (m_sprite != null)
			{
				m_sprite.enabled = false;
			}
		}
	}
}
