/*
 * Spins a wheel about local Z every frame while its linked ski-lift vehicle runs. The link comes
 * from the inspector or, in Start, from a world_3_common_script_ski_lift_reference on the parent
 * or grandparent. Update needs that link to do anything.
 */
using UnityEngine;

public class world_3_common_script_cable_wheel : MonoBehaviour
{
	private const float WHEEL_ROTATION_SPEED = 8.0f;
	public worlds_common_script_vehicle m_connected_ski_lift;
	public constants.DIRECTION m_rotation_direction;
	private Transform m_transform;
	
	public world_3_common_script_cable_wheel()
	{
	}
	
	private void Start()
	{
		this.m_transform = base.transform;
		// Only the parent and grandparent are searched; if neither holds a reference, the field
		// stays null and the wheel never turns.
		if (this.m_connected_ski_lift == null && this.m_transform.parent != null)
		{
			world_3_common_script_ski_lift_reference world_3_common_script_ski_lift_reference = this.m_transform.parent.GetComponent<world_3_common_script_ski_lift_reference>();
			if (world_3_common_script_ski_lift_reference != null)
			{
				this.m_connected_ski_lift = world_3_common_script_ski_lift_reference.m_connected_ski_lift;
			}
			else if (this.m_transform.parent.parent != null)
			{
				Transform parent = this.m_transform.parent.parent;
				world_3_common_script_ski_lift_reference = parent.GetComponent<world_3_common_script_ski_lift_reference>();
				if (world_3_common_script_ski_lift_reference != null)
				{
					this.m_connected_ski_lift = world_3_common_script_ski_lift_reference.m_connected_ski_lift;
				}
			}
		}
	}
	
	private void Update()
	{
		if (this.m_connected_ski_lift != null)
		{
			// While the vehicle waits for the player, the wheel turns only if ski_lift_moving is
			// set; otherwise it always turns.
			if (this.m_connected_ski_lift.m_waiting_for_player)
			{
				if (this.m_connected_ski_lift.ski_lift_moving)
				{
					// The step is 8 degrees per frame, not scaled by Time.deltaTime; LEFT gives
					// +8, any other direction gives -8.
					this.m_transform.Rotate(new Vector3(0.0f, 0.0f, (this.m_rotation_direction != constants.DIRECTION.LEFT) ? -8f : 8f));
				}
			}
			else
			{
				this.m_transform.Rotate(new Vector3(0.0f, 0.0f, (this.m_rotation_direction != constants.DIRECTION.LEFT) ? -8f : 8f));
			}
		}
	}
	
	public void OnPauseGame()
	{
		// Disabling the component stops Update until OnResumeGame.
		base.enabled = false;
	}
	
	public void OnResumeGame()
	{
		base.enabled = true;
	}
}
