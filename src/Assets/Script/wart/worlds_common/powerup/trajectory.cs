using UnityEngine;
using System.Collections.Generic;
using com.ootii.Messages;

public class worlds_common_script_powerup_trajectory : MonoBehaviour
{
	// allows other scripts to check if the powerup is on (without using horrible find methods)
	public static bool sm_active = false;

	// public serialized properties
	public GameObject m_line_segment_base;

	private const float TRAJECTORY_POWERUP_TIME = 10.0f;

	// contains a parent object for each segment, all stored 'down the chain'
	private float m_trajectory_powerup_timer = TRAJECTORY_POWERUP_TIME;
	private List<Transform> m_line_segments = new List<Transform>();

	// reference vars
	private Transform m_transform;
	private worlds_common_player m_player;
	private Transform m_attached_cannon;

	// whether to draw instantly
	private bool m_draw_instantly;

	// timers
	private float m_segment_timer;
	private float m_collision_wait_timer;

	// custom constants
	private const float DISTANCE_BETWEEN_SEGMENTS = 48.0f;
	private const float TIME_BETWEEN_SEGMENT_DRAWING = 0.033333335f;
	private const float WAIT_TIME_AFTER_COLLISION = 0.15f;

	private const float MAX_SEGMENTS = 13.0f;

	private void Start()
	{
		// cache variables
		m_transform = transform;
		m_player = game_manager.current_level_manager.player_script;

		sm_active = true;
	}

	private void Update()
	{
		m_trajectory_powerup_timer -= Time.deltaTime;
		if (m_trajectory_powerup_timer <= 0.0f)
		{
			foreach (Transform t in m_line_segments)
			{
				if (null != t)
				{
					Destroy(t.gameObject);
				}
			}
			
			m_line_segments.Clear();
			
			sm_active = false;
			
			Destroy(gameObject);
			
			return;
		}
		
		// only draw while the player is on a cannon
		if (worlds_common_player.player_state.IN_CANNON == m_player.get_player_state())
		{
			// if this is the first frame, init the cannon pointer
			if(null == m_attached_cannon && null != m_player.attached_cannon)
			{
				m_attached_cannon = m_player.attached_cannon.transform.FindChild("pivot");
				m_transform.position = m_attached_cannon.position;
				m_transform.rotation = m_attached_cannon.rotation;
				
				// the line is drawn segment by segment when it is initialized
				m_draw_instantly = false;
				
				// update the first segment to be at the cannon innit
				draw_new_line_segment();
				m_segment_timer = TIME_BETWEEN_SEGMENT_DRAWING;
			}
			else
			{
				// update transform position
				m_transform.position = m_attached_cannon.position;
				m_transform.rotation = m_attached_cannon.rotation;

				if (m_collision_wait_timer > 0.0f)
				{
					m_collision_wait_timer -= Time.deltaTime;
				}
				else
				{
					// tick segment delay timer
					m_segment_timer -= Time.deltaTime;
					if(m_segment_timer <= 0.0f)
					{
						draw_new_line_segment();
						
						// need to check here as well so instantly draw doesn't require 33ms * 13 to draw
						if (m_draw_instantly)
						{
							m_segment_timer = 0.0f;
						}
						else
						{
							m_segment_timer = TIME_BETWEEN_SEGMENT_DRAWING;
						}
					}
				}

				// always update the rotation
				update_line_rotations();
			}
		}
		else
		{
			if(null != m_attached_cannon)
			{
				hide_line();
			}
		}
	}

	private void draw_new_line_segment()
	{
		// prechecks
		if(m_line_segments.Count >= MAX_SEGMENTS)
		{
			m_draw_instantly = true;
			return;
		}
		
		// cache variables
		Vector3 child_spawn_point = new Vector3(0.0f, m_line_segment_base.transform.localPosition.y, 0.0f);
		if (m_line_segments.Count > 0)
		{
			child_spawn_point = new Vector3(0.0f, m_line_segments[m_line_segments.Count - 1].localPosition.y, 0.0f);
		}
		
		// instantiate object
		GameObject new_segment = (GameObject)Instantiate(m_line_segment_base);
		new_segment.renderer.enabled = true;
		Transform r_transform = new_segment.transform;
		
		// set parent
		r_transform.parent = m_transform;
		r_transform.rotation = m_line_segment_base.transform.rotation;
		r_transform.localPosition = child_spawn_point;

		// set alpha of sprite
		new_segment.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, (1.0f - m_line_segments.Count / MAX_SEGMENTS));

		// move to spawn position
		r_transform.Translate(Vector3.up * DISTANCE_BETWEEN_SEGMENTS);
		
		// add to segment collection
		m_line_segments.Add(r_transform);
	}

	private void update_line_rotations()
	{
		// get current rotation of parent
		float r = m_transform.rotation.eulerAngles.z;

		// get correct values
		if(r > 180.0f)
		{
			r -= 360.0f;
		}
		
		// cache variables
		Vector3 segment_cumulative_position_calculator = new Vector3(0.0f, m_line_segment_base.transform.localPosition.y, 0.0f);
		Vector3 last_position = segment_cumulative_position_calculator;
		int index_multiplier = 1;
		
		// update the position of each segment based on the parent's rotation
		for(int i = 0; i < m_line_segments.Count; i++)
		{
			// get next transform
			Transform t = m_line_segments[i];
			t.rotation = m_line_segment_base.transform.rotation;
			
			// rotate around parent in reverse
			if(i >= 0 && r != 0.0f && r != 180.0f)
			{
				float to_spin = 0.0f;
				
				if(r < 40.0f && r > -40.0f)
				{
					to_spin = (float)index_multiplier * (r / MAX_SEGMENTS);
				}
				else if(r < 80.0f && r > -80.0f)
				{
					to_spin = (float)index_multiplier * (r / 20.0f);
				}
				else
				{
					to_spin = (float)index_multiplier * (r / 40.0f);
				}
				
				t.Rotate(Vector3.forward * to_spin);
				
				if(i % 2 == 0)
				{
					index_multiplier++;
				}
			}
			
			// move distance of child travel until we catch up to the end
			t.localPosition = last_position;
			t.Translate(Vector3.up * DISTANCE_BETWEEN_SEGMENTS);
			
			last_position = t.localPosition;
		}
	}

	private void hide_line()
	{
		// set unused
		m_attached_cannon = null;
		
		// destroy objects
		foreach(Transform t in m_line_segments)
		{
			Destroy(t.gameObject);
		}

		// delete from collection
		m_line_segments.Clear();
	}

	public void clear_segments_after_this(Transform colliding_segment)
	{
		// find index
		int index = m_line_segments.IndexOf(colliding_segment);
		if(index == -1) return;

		// iterate the collection, only gettin to the current segment
		for(int i = m_line_segments.Count - 1; i > index; i--)
		{
			// get transform
			Transform t = m_line_segments[i];

			// remove, destroy
			if(t != null)
			{
				m_line_segments.Remove(t);
				Destroy(t.gameObject);
			}
		}

		m_draw_instantly = true;
		m_collision_wait_timer = WAIT_TIME_AFTER_COLLISION;
	}
}
