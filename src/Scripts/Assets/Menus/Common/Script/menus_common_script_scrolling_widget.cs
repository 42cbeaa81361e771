/*
 * Drives a vertically scrolling menu of panel prefabs that subclasses fill in. Start finds the
 * scroll background and places the widget, parenting it to the camera for PAUSE. It then calls the
 * virtual create_scrolling_list, where a subclass draws panels with draw_scrolling_list and starts
 * a scroll_list_* method; that method sets list_drawn, and its end clears starting_animation so
 * Update begins running update_scrolling. Each frame, a drag moves the panels, a release either
 * starts a decaying fling that ends in snap_into_place or, for a short tap, raycasts and calls
 * panel_selected. One set of material clones is built from the first panel and reassigned, by
 * child order, to every panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class menus_common_script_scrolling_widget : MonoBehaviour
{
	/// <summary>
	/// Start uses the type to choose camera-parented placement for PAUSE, destroy_scrolling_menu
	/// only tears down non-PAUSE widgets, and draw_scrolling_list enables title auto-layout only
	/// for PROFILE_LEADERBOARD.
	/// </summary>
	public enum scrolling_widget_type
	{
		MAP_STORE,
		PROFILE_LEADERBOARD,
		PROFILE_BEAT_ME,
		SETTINGS,
		PAUSE,
		INVALID
	}

	public scrolling_widget_type m_widget_type = scrolling_widget_type.INVALID;

	public GameObject m_scrolling_panel_prefab;
	public Transform m_scroll_parent;
	public GameObject m_mask_top;
	public GameObject m_mask_bottom;
	public GameObject m_scroll_bg;

	/// <summary>
	/// Kept in creation order, so index 0 is the top panel; its y is the reference for snapping and
	/// for the upper scroll limit, while m_last_panel tracks the final entry.
	/// </summary>
	protected List<Transform> m_scrolling_list = new List<Transform>();	//full list of panel GAMEOBJECTS
	
	protected Transform m_transform;
	protected Transform m_mask_top_transform;
	protected Transform m_mask_bottom_transform;

	protected bool list_drawn = false;
	protected bool starting_animation = false;
	protected bool m_submenu_open = false;

	/// <summary>
	/// Measured against Time.realtimeSinceStartup, so a fling lasts 0.65 s of real time regardless
	/// of Time.timeScale.
	/// </summary>
	private const float FLING_DURATION = 0.65f;
	private Transform m_last_panel = null;
	private Vector3 m_touch_start_pos = new Vector3();
	private Vector3 m_touch_last_pos = new Vector3();

	private float m_scroll_velocity = 0;
	private float m_distance_moved = 0.0f;
	private float m_scroll_start_time = 0;
	private float m_start_position;

	/// <summary>
	/// Index of the panel to show first; it is multiplied by LIST_ITEM_SIZE, so a value of 3 shifts
	/// the list 408 units up.
	/// </summary>
	private int m_scroll_to_place = 0;

	private static readonly Vector3 VIEWPORT_CENTER = new Vector3(0.5f, 0.5f, 0);
	private static readonly Vector3 SCALE_FULL_SIZE = new Vector3(1, 1, 1);

	private static readonly int SCROLL_ITEM_LIMIT = 10;
	private static readonly float SPEED_SCROLL = 1500.0f;
	private static readonly float LIST_ITEM_SIZE = 136.0f;
	/// <summary>
	/// Compared with the total screen-pixel drag between press and release, not with a speed: under
	/// 11 pixels the release counts as a tap.
	/// </summary>
	private static readonly float MINIMUM_FLING_VELOCITY = 11.0f;
	private const float FLING_DISTANCE_TO_SCROLL_DIVISOR = 2.0f;

	/// <summary>
	/// Only y is used, and Start replaces it with the scroll background's y scale;
	/// draw_scrolling_list places panels that far above the parent and scroll_list_into_place moves
	/// them back down by it.
	/// </summary>
	private Vector3 m_length_of_touch_area = new Vector3(0.0f, -410.0f, 0.0f);
	private const float FLING_BOUNCE_DIVISOR = 30.0f;

	private const float m_y_offset_scroll_bg_to_first_panel = 5f;

	protected common_script_dialog_box_base m_box_base_script;

	/// <summary>
	/// Points at the most recently started widget; final_destroy nulls it, which makes hide_dialog
	/// and reveal_dialog do nothing.
	/// </summary>
	private static Transform ms_scrolling_widget = null;

	/// <summary>
	/// Write-only, and read by the scroll_list_* methods and done_scrolling_into_place, so it must
	/// be set before those run.
	/// </summary>
	public int scroll_to_place
	{
		set{ m_scroll_to_place = value;}
	}

	// must FIRST draw all scrolling panels.
	// will remove panels that it knows should not be rendered since they will appear out of the mask window
	public virtual void create_scrolling_list()
	{}

	// child class should set up panel. For example settings panel will put values depending on which index panel it is
	public virtual void initialize_scrolling_panel(GameObject panel_object, int which_panel)
	{}

	public virtual void panel_selected(GameObject panel_object)
	{}

	/// <summary>
	/// Shifts the widget by -500 in z, and reveal_dialog applies the opposite shift; calls must be
	/// paired or the offsets accumulate.
	/// </summary>
	public static void hide_dialog()
	{
		if ( ms_scrolling_widget != null )
		{
			ms_scrolling_widget.position += new Vector3(0,0,-500.0f);
		}
	}

	public static void reveal_dialog()
	{
		if ( ms_scrolling_widget != null )
		{
			ms_scrolling_widget.position -= new Vector3(0,0,-500.0f);
		}
	}

	// Use this for initialization
	protected void Start()
	{
		ms_scrolling_widget = this.transform;

		// Replaces any inspector value, so the widget needs a direct child named scroll_bg.
		m_scroll_bg = this.transform.FindChild ( "scroll_bg" ).gameObject;
		// The background's y scale is used as its height here and in every hit and limit test
		// below.
		m_length_of_touch_area = new Vector3( 0.0f, m_scroll_bg.transform.localScale.y, 0.0f );
	
		m_transform = this.transform;
		m_mask_top_transform = m_mask_top.transform;
		m_mask_bottom_transform = m_mask_bottom.transform;

		m_box_base_script = this.GetComponent<common_script_dialog_box_base>();

		if ( Application.loadedLevelName.Equals("world_select_map") )
		{
			common_script_skrim.instance.activate();
		}

		Vector3 pos = common_script_camera.instance.camera.ViewportToWorldPoint(VIEWPORT_CENTER);

		if ( m_widget_type != scrolling_widget_type.PAUSE )
		{
			pos = new Vector3(pos.x,pos.y,-120.0f);

			create_scrolling_list();
		}
		else
		{
			// Parenting to the camera makes the pause menu follow the camera; it is centred in the
			// viewport at z -120 and raised 64 units before panels are drawn.
			this.transform.parent = common_script_camera.instance.transform;

			pos = new Vector3(pos.x,pos.y,-120.0f);
			pos+= new Vector3(0,64,0);

			m_transform.position = pos;
			m_transform.localScale = SCALE_FULL_SIZE;

			create_scrolling_list();
		}

	}
	
	protected void Update()
	{
		// Input is ignored until a list has been placed, while an entry animation or teardown is
		// running, and while a submenu is open.
		if ( list_drawn && !starting_animation && !m_submenu_open )
		{
			update_scrolling();
		}
	}

	// Destroy Scrolling List
	protected void destroy_scrolling_menu(bool dont_fade = false)
	{
		// Zeroing the velocity stops an active fling; the skrim is deactivated and gameplay
		// resumed for every widget type, but only non-PAUSE widgets are destroyed.
		m_scroll_velocity = 0;

		common_script_skrim.instance.deactivate();

		game_manager.resume_game_play();

		if ( m_widget_type != scrolling_widget_type.PAUSE )
		{

			// Inner edges of the masks: the top face of the bottom mask and the bottom face of the
			// top mask.
			float mask_bottom = m_mask_bottom_transform.position.y + m_mask_bottom_transform.localScale.y/2;
			float mask_top = m_mask_top_transform.position.y - m_mask_top_transform.localScale.y/2;

			foreach (Transform panel in m_scrolling_list)
			{
				if ( panel.position.y < mask_bottom || panel.position.y > mask_top )
				{
					panel.gameObject.SetActive(false);
				}
			}

			// Setting this flag stops Update from scrolling a list that is being torn down.
			starting_animation = true;

			final_destroy();

		}
	}

	protected void final_destroy()
	{
		// Destroys the panels, both masks and the widget itself; Go tweens are unpaused only on
		// the world_select_map scene.
		foreach ( Transform panel in m_scrolling_list )
		{
			Destroy ( panel.gameObject );
		}

		m_scrolling_list.Clear();

		if ( Application.loadedLevelName.Equals("world_select_map") )
		{
			Go.unpauseAllTweens();
		}

		Destroy ( m_mask_top );
		Destroy ( m_mask_bottom );
		Destroy ( this.gameObject );

		ms_scrolling_widget = null;

	}

	// Given total number of panels and an index to start with this will draw the needed panel prefabs
	// Also will make sure they are touching when done
	protected int draw_scrolling_list( int number_of_objects, int first_slot = 0 )
	{
		// Returns the slot after the last drawn one: drawing 5 panels from slot 2 fills slots 2
		// through 6, each 136 units below the previous, and returns 7.
		int current_slot = first_slot;

		Vector3 local_offset = m_scroll_parent.position + m_length_of_touch_area;

		for ( int i = 0; i < number_of_objects; ++i )
		{
			Vector3 offset = new Vector3(0, current_slot * -LIST_ITEM_SIZE,0);

			GameObject panel_object = Instantiate(m_scrolling_panel_prefab, local_offset + offset, Quaternion.identity) as GameObject;

			m_scrolling_list.Add( panel_object.transform );

			// Called before reparenting with the absolute index i + first_slot, so a subclass sees
			// each panel's place in the whole list.
			initialize_scrolling_panel(panel_object, i + first_slot);

			// The parent is assigned after instantiation and keeps the world position computed
			// above, so moving m_scroll_parent later moves every panel.
			panel_object.transform.parent = m_scroll_parent;	//set new parent

			m_last_panel = panel_object.transform;

			setup_panel_materials( panel_object );

			current_slot++;
		}

		bool auto_position_title = m_widget_type == scrolling_widget_type.PROFILE_LEADERBOARD;


		// The dialog box lays itself out for a long list once 4 or more panels were drawn in this
		// call.
		m_box_base_script.scrolling_widget_auto_layout( number_of_objects >= 4, auto_position_title );

		return current_slot;
	}

	public void scroll_list_into_place()
	{
		list_drawn = true;

		// set animation to start
		starting_animation = true;

		// Instant placement: cancels the touch-area offset from drawing, moves up by the chosen
		// item count, and finishes at once with no tween.
		Vector3 offset = new Vector3(0,LIST_ITEM_SIZE * m_scroll_to_place,0);

		m_scroll_parent.Translate(-m_length_of_touch_area + offset);
	
		done_scrolling_into_place();
	}

	//applied to scolling parent to make panels auto scroll into place sequenced
	public void scroll_list_from_top_to_place()
	{
		list_drawn = true;

		// set animation to start
		starting_animation = true;

		Vector3 offset = new Vector3(0,LIST_ITEM_SIZE * m_scroll_to_place,0);

		// Measured before the parent moves, so the panels' spacing relative to the parent is
		// preserved through the repositioning below.
		float distance_between_parent_and_last_panel = m_scroll_parent.transform.position.y - m_last_panel.transform.position.y;

		float half_size_y = m_scroll_bg.transform.localScale.y/2;	// don't use box collider on scroll_bg after scrolling box has resized
		float top_bg = m_scroll_bg.transform.position.y + half_size_y; 

		float half_size_panel = m_last_panel.GetComponent<BoxCollider>().size.y/2;
		// The top of the background minus half a panel height; despite the name, it is measured
		// from the top edge.
		float bottom_bg_with_buff = top_bg - half_size_panel;

		float distance_between_parent_and_first_panel = m_scrolling_list[0].transform.position.y - m_scroll_parent.transform.position.y;

		//move own position first so that it lines up with the panel list initially
		m_scroll_parent.transform.position = new Vector3( m_scroll_parent.transform.position.x, 
															top_bg + distance_between_parent_and_last_panel + half_size_panel,
															m_scroll_parent.transform.position.z );

		// With more than 10 panels, the 10th panel rather than the last is placed just above the
		// background, so only the first ten panels have to travel into view.
		if ( m_scrolling_list.Count > SCROLL_ITEM_LIMIT )
		{
			float distance_between_parent_and_tenth_panel = m_scroll_parent.transform.position.y - m_scrolling_list[SCROLL_ITEM_LIMIT-1].transform.position.y;
			m_scroll_parent.transform.position = new Vector3( m_scroll_parent.transform.position.x, 
																top_bg + distance_between_parent_and_tenth_panel + half_size_panel,
																m_scroll_parent.transform.position.z );
		}

		// move to lock in place based on which you want to appear first
		m_scroll_parent.Translate(offset);

		// determine the position where those parts fit perfectly

		// but also consider where the first panel will end up

		Vector3 scroll_parent_final_position_pre_bounce = new Vector3(m_scroll_parent.position.x, bottom_bg_with_buff - distance_between_parent_and_first_panel - m_y_offset_scroll_bg_to_first_panel, m_scroll_parent.position.z);

		scroll_parent_final_position_pre_bounce += offset;

		// The duration scales with distance at 1500 units per second, so a 750-unit trip takes 0.5
		// s.
		float distance_to_scroll = m_scroll_parent.position.y - scroll_parent_final_position_pre_bounce.y;
		float time_duration = distance_to_scroll/SPEED_SCROLL;

		GoTweenConfig pass1_config = new GoTweenConfig()
			.setEaseType(GoEaseType.Linear)
			.position(scroll_parent_final_position_pre_bounce, false);
		GoTween pass1_tween = Go.to( m_scroll_parent, time_duration, pass1_config );
		// When the linear pass ends, a 0.5 s punch tween adds a 100-unit bounce, and only then is
		// done_scrolling_into_place called to enable input.
		pass1_tween.setOnCompleteHandler( ( c ) => 
			                              {  
				GoTweenConfig tween_config = new GoTweenConfig()
					.setEaseType(GoEaseType.Punch)
						.position(new Vector3( 0,100.0f,0), true)
						.onComplete(( y ) => {
							done_scrolling_into_place();
						}
					);


				Go.to ( m_scroll_parent, 0.5f, tween_config).m_ignore_gameplay_pause = true;
			});

		pass1_tween.goTo(0.05f);	// hack to make pass1_tween calculate accurate values from values above


		pass1_tween.m_ignore_gameplay_pause = true;
	}

	/// <summary>
	/// Records the grid origin that snap_into_place rounds to, removing the scroll_to_place shift
	/// so that item boundaries stay multiples of 136 from it.
	/// </summary>
	private void done_scrolling_into_place()
	{
		Vector3 offset = new Vector3(0,LIST_ITEM_SIZE * m_scroll_to_place,0);

		starting_animation = false;

		m_start_position = m_scrolling_list[0].position.y - offset.y ;		// assign this value for lock in when animation over
	}

	/// <summary>
	/// Places the new panel one item below the last, but it does not call
	/// initialize_scrolling_panel or setup_panel_materials; reinitialize_scrolling_panels does
	/// both.
	/// </summary>
	protected void add_single_panel()
	{
		GameObject panel_object = Instantiate(m_scrolling_panel_prefab, m_last_panel.position - new Vector3(0, LIST_ITEM_SIZE, 0), Quaternion.identity) as GameObject;

		m_scrolling_list.Add( panel_object.transform );
		panel_object.transform.parent = m_scroll_parent;	//set new parent

		m_last_panel = panel_object.transform;
	}
	
	/// <summary>
	/// Needs at least two panels, because the new last panel is read from index Count-2.
	/// </summary>
	protected void remove_single_panel()
	{
		Destroy( m_last_panel.gameObject );

		m_last_panel = m_scrolling_list[m_scrolling_list.Count-2];

		m_scrolling_list.RemoveAt( m_scrolling_list.Count-1 );
	}

	// set up every panel again, starting at the given index
	protected void reinitialize_scrolling_panels( int panel_to_start_with )
	{
		for ( int i = panel_to_start_with; i < m_scrolling_list.Count; ++i )
		{
			initialize_scrolling_panel( m_scrolling_list[i].gameObject, i );
			setup_panel_materials( m_scrolling_list[i].gameObject );
		}
	}


	private void update_scrolling() //UPDATE!
	{
		// A press counts only inside the background's vertical band; otherwise the start position
		// is set to zero, which the branches below treat as meaning no drag.
		if ( Input.GetMouseButtonDown(0) )
		{
			Vector3 touch = common_script_camera.instance.camera.ScreenToWorldPoint( Input.mousePosition );

			Vector3 top_right = m_scroll_bg.transform.position + m_scroll_bg.transform.localScale/2;
			Vector3 bottom_left = m_scroll_bg.transform.position - m_scroll_bg.transform.localScale/2;

			if ( touch.y > bottom_left.y && touch.y < top_right.y )
			{
				m_touch_start_pos = Input.mousePosition;
				m_touch_last_pos = m_touch_start_pos;
				m_scroll_velocity = 0.0f;
				m_distance_moved = 0.0f;
			}
			else
			{
				m_touch_start_pos = Vector3.zero;
			}
		}
		else if ( Input.GetMouseButton(0) && m_touch_start_pos != Vector3.zero )
		{
			// The per-frame pixel delta is later applied directly as world-unit movement while the
			// button is held.
			m_distance_moved = Input.mousePosition.y - m_touch_last_pos.y;
			m_touch_last_pos = Input.mousePosition;
			m_scroll_velocity = 0.0f;
		}
		else if ( Input.GetMouseButtonUp(0) && m_touch_start_pos != Vector3.zero )
		{
			m_touch_last_pos = Input.mousePosition;

			// A drag of 11 pixels or more flings using the last frame's delta; a shorter press is
			// treated as a tap.
			if ( Mathf.Abs( m_touch_last_pos.y - m_touch_start_pos.y ) >= MINIMUM_FLING_VELOCITY )
			{
				fling_scrolling_list( m_distance_moved );
			}
			else
			{
				check_for_panel_selection();
			}

			m_distance_moved = 0.0f;
		}

		if ( m_scroll_velocity != 0.0f )
		{
			move_scrolling_list( m_scroll_velocity );

			float scroll_progress = Time.realtimeSinceStartup - m_scroll_start_time;

			if ( scroll_progress >= FLING_DURATION )
			{
				m_scroll_start_time = 0.0f;
				m_scroll_velocity = 0.0f;
				m_distance_moved = 0.0f;

				snap_into_place();
			}
			else
			{
				// Decay uses a lerp factor of progress/2, so at 0.3 s the velocity is scaled by
				// 0.85 on that frame; after 0.65 s the fling stops and the list snaps.
				m_scroll_velocity = Mathf.Lerp ( m_scroll_velocity, 0.0f, scroll_progress / FLING_DISTANCE_TO_SCROLL_DIVISOR );
			}
		}
		else if ( m_distance_moved != 0.0f )
		{
			move_scrolling_list( m_distance_moved );
		}
	}

	/// <summary>
	/// Positive counts move the panels up by whole items of 136 units.
	/// </summary>
	public void move_scrolling_list_n_items( int num_panels )
	{
		move_scrolling_list(num_panels*LIST_ITEM_SIZE);
	}

	/// <summary>
	/// Translates the panels themselves, not the parent, whereas the snap tweens move
	/// m_scroll_parent; both change the panels' world positions.
	/// </summary>
	private void move_scrolling_list( float distance_moved )
	{
		float mask_bottom = m_mask_bottom_transform.position.y + m_mask_bottom_transform.localScale.y/2;
		float mask_top = m_mask_top_transform.position.y - m_mask_top_transform.localScale.y/2;
		
		float buffer_to_prevent_from_sliding_first_and_last_panel_all_away = LIST_ITEM_SIZE / 2.0f;
	
		// A move is allowed only if the first panel stays above mask_top minus 68 and, for upward
		// moves, the last panel stays below mask_bottom plus 68; a refused fling stops and snaps,
		// while a refused drag simply does not move.
		if ( (m_scrolling_list[0].position + new Vector3( 0, distance_moved, 0 )).y > mask_top - buffer_to_prevent_from_sliding_first_and_last_panel_all_away
			&& ( (m_last_panel.position  + new Vector3( 0, distance_moved, 0 )).y < mask_bottom + buffer_to_prevent_from_sliding_first_and_last_panel_all_away || distance_moved < 0.0f ) )
		{
			foreach( Transform panel in m_scrolling_list )
			{
				panel.Translate( new Vector3(0.0f, distance_moved, 0.0f) );
			}
		}
		else
		{
			if ( m_scroll_velocity != 0.0f )
			{
				m_scroll_velocity = 0.0f;
				snap_into_place();
			}
		}
	}

	private void fling_scrolling_list( float distance_moved )
	{
		// Release deltas within ±1 unit produce no fling and snap straight away.
		if ( distance_moved > 1.0f || distance_moved < -1.0f )
		{
			m_scroll_velocity = distance_moved;

			m_scroll_start_time = Time.realtimeSinceStartup;
		}
		else
		{
			snap_into_place();
		}
	}

	private void check_for_panel_selection()
	{
		if ( !m_submenu_open )
		{
			Ray ray = common_script_camera.instance.camera.ScreenPointToRay( Input.mousePosition );
					
			RaycastHit hit;
					
			// Any collider hit counts, so panel_selected may receive a child object of a panel
			// rather than the panel root.
			if ( Physics.Raycast ( ray, out hit ) )
			{
						// hit something

				panel_selected(hit.collider.gameObject);

			}
		}
	}

	private void snap_into_place()
	{
		// The remainder keeps the sign of the dividend in C#, so for example -200 % 136 = -64.
		float distanace_moved = (m_scrolling_list[0].position.y - m_start_position) % LIST_ITEM_SIZE;

		if ( distanace_moved != 0 )
		{
			//ROUND TO CLOSEST ITEM

			if ( Mathf.Abs(distanace_moved) <= LIST_ITEM_SIZE / 2.0f )
			{
				float bottom_limit = m_scroll_bg.transform.position.y - m_scroll_bg.transform.localScale.y/2;;
				float last_panel_position_with_buffer = m_last_panel.position.y - LIST_ITEM_SIZE * 0.2f;

				// The last panel's y minus 27.2 is tested against the background bottom; when it
				// falls within 68 units above that bottom, the list instead aligns the last panel
				// 68 above the bottom.
				if ( last_panel_position_with_buffer < bottom_limit || last_panel_position_with_buffer > bottom_limit + LIST_ITEM_SIZE * 0.5f )
				{
					GoTweenConfig scroll_config = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).localPosition(new Vector3(0,-distanace_moved,0), true);
					Go.to ( m_scroll_parent, 0.025f, scroll_config).m_ignore_gameplay_pause = true;
				}
				else	// you have almost scrolled past the last panel. So make last panel bottom at the boundary
				{
					float visible_last_panel_extra_pos = bottom_limit + (LIST_ITEM_SIZE*0.5f);

					float difference = m_last_panel.position.y - visible_last_panel_extra_pos;

					GoTweenConfig scroll_config = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).position(new Vector3(0,-difference,0), true);
					Go.to ( m_scroll_parent, 0.025f, scroll_config ).m_ignore_gameplay_pause = true;
				}
			}
			else	// ROUND TO FURTHER AWAY ITEM
			{
				GoTweenConfig scroll_config = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).localPosition(new Vector3(0,LIST_ITEM_SIZE-distanace_moved,0), true);
				Go.to ( m_scroll_parent, 0.025f, scroll_config).m_ignore_gameplay_pause = true;
			}
		}
	}

	private bool m_created_materials;

	/// <summary>
	/// The first call walks the panel, its children and their children, skipping the named quad;
	/// each distinct shared material gets one instance clone, and m_material_indices records the
	/// clone index for every visited renderer in walk order. For example, a panel with A, a child
	/// with A, a child with B and a grandchild with B gives indices 0, 0, 1, 1.
	/// </summary>
	private void setup_panel_materials( GameObject panel )
	{
		if ( !m_created_materials )
		{
			//we have not shared our materials. So we share all materials which ARE being used
			
			int curr_material = 0;
			List<int> material_ids = new List<int>();

			GameObject temp = null;
			bool original_active = false;

			// The settings panel's m_inactive object is switched on during the walk and restored
			// to its earlier state afterwards.
			if ( panel.name == "menus_common_prefab_settings_panel(Clone)" )
			{
				menus_common_script_settings_panel script = panel.GetComponent<menus_common_script_settings_panel>();
				if ( script.m_inactive != null )
				{
					temp = script.m_inactive.gameObject;
					original_active = temp.activeSelf;
					temp.SetActive(true);
				}
			}

			material_ids.Add(panel.renderer.sharedMaterial.GetInstanceID());
			m_materials_in_panel.Add(panel.renderer.material);
			m_material_indices.Add(curr_material);

			curr_material++;

			foreach( Transform panel_child in panel.transform )
			{
				//back quad does NOT have a animation shared material
				if ( panel_child.name != "menu_world_select_map_beat_me_quad_prefab" )
				{

					if ( material_ids.Contains(panel_child.renderer.sharedMaterial.GetInstanceID()) )
					{
						//this panel child SHARES a non Animation material. We dont need (or want) a new instance
						m_material_indices.Add ( material_ids.IndexOf(panel_child.renderer.sharedMaterial.GetInstanceID()) );
					}
					else
					{
						//this panel child has a new shared material. We therefore must create a new clone
						material_ids.Add(panel_child.renderer.sharedMaterial.GetInstanceID());
						m_materials_in_panel.Add(panel_child.renderer.material);
						m_material_indices.Add(curr_material);
						curr_material++;
					}

					foreach( Transform child_child in panel_child )
					{
						if ( child_child.name != "menu_world_select_map_beat_me_quad_prefab" )
						{

							if ( material_ids.Contains(child_child.renderer.sharedMaterial.GetInstanceID()) )
							{
								//this child SHARES a non Animation material. We dont need (or want) a new instance
								m_material_indices.Add ( material_ids.IndexOf(child_child.renderer.sharedMaterial.GetInstanceID()) );
							}
							else
							{
								//this child has a new shared material. We therefore must create a new clone
								material_ids.Add(child_child.renderer.sharedMaterial.GetInstanceID());
								m_materials_in_panel.Add(child_child.renderer.material);
								m_material_indices.Add(curr_material);

								curr_material++;
							}
						}

					}
				}

			}

			foreach( Material material in m_materials_in_panel )
			{
				// Every shared clone gets render queue 3020, which matches what
				// setup_single_panel_material gives the skipped quads.
				material.renderQueue = 3020;
			}

			if ( temp != null )
			{
				temp.SetActive(original_active);
			}

			// The first panel also receives the clones, so every panel of the list shares the same
			// material instances.
			setup_single_panel_material( panel );

			m_created_materials = true;
		}
		else
		{
			setup_single_panel_material( panel );
		}

	}

	private void setup_single_panel_material( GameObject panel )
	{
		int curr_material = 0;

		GameObject temp = null;
		bool original_active = false;
		
		if ( panel.name == "menus_common_prefab_settings_panel(Clone)" )
		{
			menus_common_script_settings_panel script = panel.GetComponent<menus_common_script_settings_panel>();
			if ( script.m_inactive != null )
			{
				temp = script.m_inactive.gameObject;
				original_active = temp.activeSelf;
				temp.SetActive(true);
			}
		}

		// Indices are consumed in the same walk order used when recording, so every panel must
		// have the same hierarchy order and the same renderers as the first one.
		panel.renderer.material = m_materials_in_panel[m_material_indices[curr_material]];

		curr_material++;
		
		foreach( Transform panel_child in panel.transform )
		{
			//back quad does NOT have a animation shared material
			if ( panel_child.name != "menu_world_select_map_beat_me_quad_prefab" )
			{
				panel_child.renderer.material = m_materials_in_panel[m_material_indices[curr_material]];
				
				curr_material++;
				
				foreach( Transform child_child in panel_child )
				{
					//back quad does NOT have a animation shared material
					if ( child_child.name != "menu_world_select_map_beat_me_quad_prefab" )
					{
						child_child.renderer.material = m_materials_in_panel[m_material_indices[curr_material]];
						
						curr_material++;
					}
					else
					{
						child_child.renderer.material.renderQueue = 3020;
					}
				}
			}
			else
			{
				// Skipped quads keep their own material instance but get the same render queue of
				// 3020.
				panel_child.renderer.material.renderQueue = 3020;
			}
		}

		if ( temp != null )
		{
			temp.SetActive(original_active);
		}
	}
	
	/// <summary>
	/// Shared by all panels of this widget: the clones in creation order, and for each visited
	/// renderer the index of its clone.
	/// </summary>
	private List<Material> m_materials_in_panel = new List<Material>();
	private List<int> m_material_indices = new List<int>();
}
