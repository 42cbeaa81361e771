/*
 * Places a marker on the world map path at the highest unlocked world and level. Awake reads the
 * path nodes and resets the current world and level to BAMBOO ONE when both previous and current
 * lie at or below it. Start then positions the marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_world_select_map_level_indicator : MonoBehaviour
{
    List<Vector3> path;
    worlds_common_script_tutorial_tap tutorial;
    GoTweenConfig m_tween_config_1;
    GoTweenConfig m_tween_config_2;

	/// <summary>
	/// Offsets from the path node: left by x_offset, up by y_offset.
	/// </summary>
	float x_offset = 78;
	float y_offset = 75;

    /// <summary>
    /// Path node index for each world/level slot. init reads one entry per slot, six slots per
    /// world, 30 entries in all.
    /// </summary>
    int[] nodes =
    {
        3,
        6,
        9,
        14,
        16,
        18,
        22,
        25,
        28,
        32,
        35,
        38,
        42,
        45,
        48,
        53,
        56,
        59,
        64,
        67,
        69,
        73,
        75,
        78,
        82,
        85,
        88,
        92,
        95,
        98
    };

    private void Awake()
    {
        path = GameObject.Find("path").GetComponent<GoDummyPath>().nodes;
        tutorial = GetComponent<worlds_common_script_tutorial_tap>();

		if (game_manager.get_previous_world () <= game_manager.game_worlds.BAMBOO &&
		    game_manager.get_previous_level () <= game_manager.game_levels.ONE &&
		    game_manager.get_current_world () <= game_manager.game_worlds.BAMBOO &&
		    game_manager.get_current_level () <= game_manager.game_levels.ONE) {
			game_manager.set_current_level (game_manager.game_levels.ONE);
			game_manager.set_current_world (game_manager.game_worlds.BAMBOO);

		}
    }

	void Start ()
    {
        init();
	}

    public void init()
    {
        // Six levels per world: world 2, level 3 gives (1)*6 + 2 = 8, so nodes[8] = 28 selects
        // path[28].
        int node = ((int)game_manager.get_highest_world() - 1) * 6 + ((int)game_manager.get_highest_level() - 1);

        transform.position = new Vector3(path[nodes[node]].x - x_offset, path[nodes[node]].y + y_offset, -45);
    }

    /// <summary>
    /// Does nothing when no tutorial tap component is attached.
    /// </summary>
    public void enable_level_indicators()
    {
        if(tutorial != null)
        {
            tutorial.enable_level_indicator();
            tutorial.start_tutorial();

        }
    }

}
