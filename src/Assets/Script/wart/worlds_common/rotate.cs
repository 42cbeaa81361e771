using UnityEngine;
using com.ootii.Messages;

public class worlds_common_script_rotate : MonoBehaviour
{
	#region constants
	
	// base values
	private readonly Vector3 BOB_AMOUNT = new Vector3(0.0f, 32.0f, 0.0f);
	private readonly Vector3 ROTATION_AMOUNT = new Vector3(0.0f, 0.0f, 1080.0f);
	
	// tween times
	private const float ROTATION_DURATION = 2.0f;
	private const float BOBBING_DURATION = 2.0f;

	private const float DELAY_BEFORE_NEXT_ROTATION = 2.3f;
	
	#endregion

	#region member variables

	private GoTweenConfig m_rotation_config;
	private GoTweenConfig m_bobbing_config;

	// transform
	private Transform m_transform;

	// pos
	private Vector3 m_starting_position;
	
	// rot
	private Vector3 m_starting_rotation;

	// currently tweening
	private bool m_is_tweening;

	#endregion
	
	private void Awake()
	{
		// cache transform
		m_transform = transform;

		// start values
		m_starting_position = m_transform.localPosition;
		m_starting_rotation = m_transform.localEulerAngles;

		// tween configs
		m_rotation_config = new GoTweenConfig().localRotation(ROTATION_AMOUNT, true).setDelay(DELAY_BEFORE_NEXT_ROTATION).setEaseType(GoEaseType.SineInOut).onComplete(c =>
		{
			Go.to(m_transform, ROTATION_DURATION, m_rotation_config);
		});
		
		m_bobbing_config = new GoTweenConfig().localPosition(BOB_AMOUNT, true).setEaseType(GoEaseType.Linear).setIterations(-1, GoLoopType.PingPong);
	}
	
	private void OnTriggerEnter(Collider object_collider)
	{
		// make sure this object is being triggered by the player or the player's shadow
		if (!m_is_tweening && object_collider.CompareTag("obj_act"))
		{
			// start tweens
			Go.to(m_transform, ROTATION_DURATION, m_rotation_config);
			Go.to(m_transform, BOBBING_DURATION, m_bobbing_config);
			
			m_is_tweening = true;
		}
	}
	
	private void OnTriggerExit(Collider object_collider)
	{
		// make sure this object is being triggered by the player or the player's shadow
		if (m_is_tweening && object_collider.CompareTag("obj_act"))
		{
			// stop tweens animations
			Go.killAllTweensWithTarget(m_transform);
			
			// reset the position and rotation
			m_transform.localEulerAngles = m_starting_rotation;
			m_transform.localPosition = m_starting_position;
			
			m_is_tweening = false;
		}
	}
}
