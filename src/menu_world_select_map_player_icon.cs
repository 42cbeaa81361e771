/*
 * Places and animates the player's marker on the world-select map. Awake reads the waypoints from
 * the scene object named "path" and seeds first-run progress. It then snaps the marker with
 * move_player_icon(false), records the target height, applies the equipped skin, tilts the marker
 * and tries to swap in the profile picture. Each level slot maps to a waypoint as slot = (world -
 * 1) * 6 + (level - 1), then path[nodes[slot]]. restart_player_icon re-checks the picture state
 * and calls move_player_icon(), which tweens along the waypoints while the progressed-level flag
 * is set and snaps to the highest slot otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class menu_world_select_map_player_icon : MonoBehaviour 
{

  //================================Constants=======================================//
  private const float TWEEN_TIME							    = 0.75f;
	
	//================================Public Variables================================//
	public  readonly int[] nodes = {3,6,9,14,16,18,22,25,28,32,35,38,42,45,48,53,56,59,64,67,69,73,75,78,82,85,88,92,95,98};
  /// <summary>
  /// Prefab cloned once as a child quad to show the profile picture; set_profile_pic scales it to
  /// 128 by 128 and gives it the marker's tilt.
  /// </summary>
  public GameObject m_profile_picture_quad;

	//================================Private Variables===============================//
  Vector3 m_icon_position = new Vector3(0,0,0);
	/// <summary>
	/// Waypoint positions taken from the scene's GoDummyPath; every lookup goes through nodes,
	/// whose 30 entries cover slot indices 0 to 29.
	/// </summary>
	List<Vector3> path;
  /// <summary>
  /// Rebuilt on each animated move and used only to start that tween.
  /// </summary>
  GoTweenConfig m_tween_config_position;
  /// <summary>
  /// Latch so set_profile_pic applies the picture only once; restart_player_icon clears it.
  /// </summary>
  bool m_texture_loaded = false;
  /// <summary>
  /// Y coordinate of the highest unlocked slot's waypoint, captured in Awake.
  /// </summary>
  public float icons_final_y;
  /// <summary>
  /// The instantiated picture quad; null until set_profile_pic first passes its checks.
  /// </summary>
  GameObject m_new_profile_icon;
  
	//================================Unity Funtions==================================/
  void Awake()
  {
    // Must run before any move, since every position lookup indexes this list.
    path = GameObject.Find("path").GetComponent<GoDummyPath>().nodes;

    // Progress at or below the first world and level counts as a fresh start: current and highest
    // are pinned there and the progressed flag is raised so the first animated move can run.
    if (game_manager.get_highest_world() <= game_manager.game_worlds.BAMBOO &&
      game_manager.get_highest_level() <= game_manager.game_levels.ONE)
    {
      game_manager.set_current_level(game_manager.game_levels.ONE);
      game_manager.set_current_world(game_manager.game_worlds.BAMBOO);

      game_manager.set_highest_world(game_manager.game_worlds.BAMBOO);
      game_manager.set_highest_level(game_manager.game_levels.ONE);
      game_manager.set_progressed_level(true);
    }

    //To Start the Player Off at the Correct Position.
    //The Player icon wants to jump back to 0 when ever the level is restarted.
    move_player_icon(false);

    // Example: world 2, level 3 gives (2 - 1) * 6 + (3 - 1) = 8, and nodes[8] = 28 selects
    // path[28].
    int gameArrayIndex = (((int)game_manager.get_highest_world() -1) * 6) + ((int)game_manager.get_highest_level() - 1);
    icons_final_y = path[nodes[gameArrayIndex]].y;

    update_icon_skin();

    // The picture quad and every child are later given this same -45 degree local Z angle.
    transform.eulerAngles = new Vector3(0, 0, -45.0f);

    set_profile_pic();
  }

	//================================Main Funtions===================================//

  public void set_profile_pic()
  {
    // Every Facebook condition must hold and the picture must not already be applied; otherwise
    // nothing changes and the default skin stays visible.
    if ((game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS) && //If I am connected to facebook
        (game_db.instance.m_facebook_db.graphical_api_called) &&                        //Request that the GraphicalApi has been called
        (game_db.instance.m_facebook_db.user_info != null) &&                           //And I have the User infomation
        (game_db.instance.m_facebook_db.user_info.m_user_picture_loaded) &&             //And the texture was successfully loaded
        (game_db.instance.m_facebook_db.user_info.user_profile_picture != null) &&      //Become I move the Icon at different times, need to make sure the picture exists. (Reference lost otherwise.)
        (!m_texture_loaded))
    {
      m_texture_loaded = true;

      //Instantiate new Quad if not already there.
      if (m_new_profile_icon == null)
      {
        // Created only once; calls after a restart reuse the same child.
        m_new_profile_icon = (GameObject)Instantiate(m_profile_picture_quad, Vector3.zero, Quaternion.identity);
        m_new_profile_icon.transform.parent = transform;
      }
      
      //Set the position of the Quad.
      m_new_profile_icon.transform.localPosition = m_icon_position;
      m_new_profile_icon.transform.localScale = new Vector3(128.0f, 128.0f, 1);
      m_new_profile_icon.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);

      //Set the texture on the quad.
      m_new_profile_icon.renderer.material.mainTexture = game_db.instance.m_facebook_db.user_info.user_profile_picture;

      //Disable the original skin, and other non-picture items.
      renderer.enabled = false;
      // Every child, the picture quad included, is switched on and given the same local tilt.
      foreach (Transform child in transform)
      {
        child.renderer.enabled = true;
        child.gameObject.SetActive(true);
        child.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
      }
    }
  }

  /// <summary>
  /// Clears the picture latch, stops tweens on the transform, chooses between the default sprite
  /// and the picture children, then moves the marker with force_movement left true.
  /// </summary>
  public void restart_player_icon()
  {
    m_texture_loaded = false;

    // Stopping tweens first keeps an older path tween from fighting the new movement.
    Go.killAllTweensWithTarget(transform);

    //If connection state is NOT success or the user picture has NOT been loaded
    if ((game_db.instance.m_facebook_db.connection_state != constants.STATE.SUCCESS) ||
        (!game_db.instance.m_facebook_db.graphical_api_called))
    {
      if (transform.childCount != 0)
      {
        //Disable image if failed to connect.
        foreach (Transform child in transform)
        {
          child.renderer.enabled = false;
        }
      }

      // Without a Facebook session the marker falls back to its own sprite.
      renderer.enabled = true;
    }
    else
    {
      // With a session, existing children get the latest picture; with no child yet, the own
      // sprite stays visible.
      if (transform.childCount != 0)
      {
        renderer.enabled = false;
        foreach (Transform child in transform)
        {
          child.renderer.enabled = true;
          child.renderer.material.mainTexture = game_db.instance.m_facebook_db.user_info.user_profile_picture;
        }
      }
      else
      {
	      renderer.enabled = true;
      }

    }
    move_player_icon();
  }

  /// <summary>
  /// Swaps the tk2d sprite collection and animation for the equipped skin, loading both from
  /// Resources by the skin's index.
  /// </summary>
  public void update_icon_skin()
  {
    constants.skins tmp_skin = game_manager.skin_equipped;
    tk2dAnimatedSprite anim_sprite = this.GetComponent<tk2dAnimatedSprite>();
    anim_sprite.StopAndResetFrame();
    tk2dSpriteCollectionData sprite_collection = Resources.Load(constants.SKIN_COLLECTIONS[(int)tmp_skin], typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
    tk2dSpriteAnimation sprite_anim = Resources.Load(constants.SKIN_ANIMATIONS[(int)tmp_skin], typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
    anim_sprite.Collection = sprite_collection;
    anim_sprite.anim = sprite_anim;
    // Play followed by ForceBuild shows the first "fly" frame at once; Pause then keeps the marker
    // still on it.
    anim_sprite.Play("fly");
    
    anim_sprite.ForceBuild();
    anim_sprite.Pause();
  }

  /// <summary>
  /// Progressed and forced animates along the path; progressed but not forced snaps to the slot
  /// before the highest; any other case snaps to the highest slot.
  /// </summary>
  public void move_player_icon(bool force_movement = true)
  {
    if (game_manager.get_progressed_level() && force_movement)
    {
      // Cleared first so the animation plays only once per progression.
      game_manager.set_progressed_level(false);
    
    	menus_world_select_map_script script = (menus_world_select_map_script)GameObject.Find("map").GetComponent( "menus_world_select_map_script" );

      // With worlds locked and the current world past the unlocked limit, the marker snaps to the
      // highest slot instead of animating.
      if (script.m_lock_worlds && (int)game_manager.get_current_world() > script.m_max_world_unlock)
	    {
		    int gameArrayIndex = (((int)game_manager.get_highest_world() -1) * 6) + ((int)game_manager.get_highest_level() - 1);
		    transform.position = new Vector3(path[nodes[gameArrayIndex]].x, path[nodes[gameArrayIndex]].y, transform.position.z);

		    return;
	    }

      int currentAtIndex;
      int desiredAtIndex;

	    // On a fresh start there is no previous slot, so the path starts at waypoint 0 and ends at
	    // slot 0.
	    if(game_manager.get_highest_world() <= game_manager.game_worlds.BAMBOO && game_manager.get_highest_level() <= game_manager.game_levels.ONE)
      {
        desiredAtIndex = 0;
		    currentAtIndex = -1;
      }
      else
      {
        // Example: previous world 1 level 1 gives slot 0, and highest world 1 level 2 gives slot
        // 1.
        currentAtIndex = (((int)game_manager.get_previous_world() -1) * 6) + ((int)game_manager.get_previous_level() - 1);
        desiredAtIndex = (((int)game_manager.get_highest_world() -1) * 6) + ((int)game_manager.get_highest_level() - 1);
      }


      List<Vector3> nodeArray = new List<Vector3>();

      int m_world_indicator = 0;
      if (currentAtIndex < 0)
      {
        m_world_indicator = 0;
      }
      else
      {
        m_world_indicator = nodes[currentAtIndex];
      }

      // Continuing the example, the start is nodes[0] = 3, so the list holds path[3] and then
      // path[3] through path[7], because the loop runs up to nodes[1] + 1 = 7 inclusive.
      nodeArray.Add(new Vector3(path[m_world_indicator].x, path[m_world_indicator].y, transform.position.z));

      for (; m_world_indicator <= nodes[desiredAtIndex] + 1; m_world_indicator++)
      {
        nodeArray.Add(new Vector3(path[m_world_indicator].x, path[m_world_indicator].y, transform.position.z));
      }

      // Spline through the collected points, eased in and out over TWEEN_TIME (0.75 seconds).
      m_tween_config_position = new GoTweenConfig()
        .positionPath(new GoSpline(nodeArray, false), false)
        .setEaseType(GoEaseType.SineInOut);

      Go.to(transform, TWEEN_TIME, m_tween_config_position);
    }
    else if (game_manager.get_progressed_level() && !force_movement)
    {
      // Example: highest world 1 level 3 gives slot 2, so the marker snaps to slot 1 (nodes[1] =
      // 6).
      int gameArrayIndex = (((int)game_manager.get_highest_world() -1) * 6) + ((int)game_manager.get_highest_level() - 1);
      gameArrayIndex--;
      // Slot -1 means the first level: nothing moves and the progressed flag is kept true, so the
      // animation stays pending.
      if (gameArrayIndex < 0)
      {
        game_manager.set_progressed_level(true);
        return;
      }
      transform.position = new Vector3(path[nodes[gameArrayIndex]].x, path[nodes[gameArrayIndex]].y, transform.position.z);
    }
    else
    {
      int gameArrayIndex = (((int)game_manager.get_highest_world() -1) * 6) + ((int)game_manager.get_highest_level() - 1);
      transform.position = new Vector3(path[nodes[gameArrayIndex]].x, path[nodes[gameArrayIndex]].y, transform.position.z);
    }
  }
}
