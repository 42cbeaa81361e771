/*
 * Animates an enemy sprite on the world-select map. Its animation stays frozen while the map
 * script reports any state other than DONE. Once the map is done, each time a clip ends (or idle
 * runs too long) it randomly picks a taunt, a move or an idle. A move chooses a configured path
 * with one end near the sprite, tweens the transform along it with Go, and faces the direction of
 * travel. The tween's completion callback turns the sprite toward the screen midpoint and returns
 * it to idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class menu_world_select_map_enemy : MonoBehaviour
{
    /// <summary>
    /// A path qualifies only if its start or end node lies within the X and Y limits of the
    /// sprite's position.
    /// </summary>
    public List<GoDummyPath> m_movement_paths;
    public enum enemy_state { IDLE = 0, TAUNT, MOVE }

    protected enemy_state m_current_state;
    private tk2dAnimatedSprite m_sprite;
    
    /// <summary>
    /// Serves both as the vertical reach for choosing a path and as the rise or drop that selects
    /// the easing type.
    /// </summary>
    protected const float MIN_Y_DIST_FOR_VALID_PATH = 128.0f;

    [HideInInspector]
    public float m_move_speed = 0.0011f;
    private const float IDLE_TIME = 1.0f;
    protected float MIN_X_DIST_FOR_VALID_PATH = 64.0f;
    protected float SCREEN_MIDPOINT = 384.0f;

    menus_world_select_map_script map_script;

    #region SETUP
    private void Awake()
    {
        m_sprite = GetComponent<tk2dAnimatedSprite>();
        // Half the world x of the viewport's right edge: an edge at 768 gives 384.
        SCREEN_MIDPOINT = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(1, 0, 0)).x / 2;
        map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
    }
    #endregion

    #region UPDATE
    private void Update()
    {
        // Returns early so no new state is rolled while the map is busy.
        if(map_script.current_state != menus_world_select_map_script.MAP_STATE.DONE)
        {
            if(!m_sprite.Paused)
                m_sprite.Pause();
            return;
        }else
        {
            if(m_sprite.Paused)
                m_sprite.Resume();
        }

        // && binds tighter than ||, so this fires when a non-move clip has stopped, or when idle
        // has played longer than IDLE_TIME. A MOVE waits for move_complete instead.
        if ((!m_sprite.Playing) && (m_current_state != enemy_state.MOVE) || (m_current_state == enemy_state.IDLE && m_sprite.ClipTimeSeconds > IDLE_TIME))
        {
            // Truncating the float range gives 0 to 99. Below 33 taunts, 33 to 65 moves if paths
            // exist, and everything else idles.
            int random = (int)UnityEngine.Random.Range(0f, 100f);
           
            if (random < 33)
            {
                m_current_state = enemy_state.TAUNT;
                m_sprite.Play(transform.name + "_taunt");
            }
            else if (random < 66 && m_movement_paths.Count > 0)
            {
                m_current_state = enemy_state.MOVE;
                move_enemy();
                m_sprite.Play(transform.name + "_move");
            }
            else
            {
                m_current_state = enemy_state.IDLE;
                m_sprite.Play(transform.name + "_idle");
            }
        }
    }
    #endregion

    #region MOVEMENT
    private void move_enemy()
    {
        if (m_movement_paths.Count > 0)
        {
            List<List<Vector3>> valid_paths = new List<List<Vector3>>();
            foreach (GoDummyPath p in m_movement_paths)
            {
                if(p == null)
                {
                    debug_velvevio.log("Movement path count > 0 but path is not assigned", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                    continue;
                }

                // With more than four nodes, the first and last are treated as spline control
                // points, so the inner nodes mark where travel begins and ends.
                int start = 0;
                int end = p.nodes.Count - 1;
                if (p.nodes.Count > 4)
                {
                    start++;
                    end--;
                }

                if (Mathf.Abs(p.nodes[start].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                    Mathf.Abs(p.nodes[start].y - m_sprite.transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
                {
                     valid_paths.Add(p.nodes);
                }
                else if (Mathf.Abs(p.nodes[end].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                    Mathf.Abs(p.nodes[end].y - m_sprite.transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
                {
                    // Reverse works in place on the path's own node list, so that path stays
                    // reversed on later calls.
                    p.nodes.Reverse();
                    valid_paths.Add(p.nodes);
                }
            }
            
            if (valid_paths.Count > 0)
            {
                List<Vector3> path = valid_paths[UnityEngine.Random.Range(0, valid_paths.Count)];
                int start = 0;
                int end = path.Count - 1;
                if (path.Count > 4)
                {
                    start++;
                    end--;
                }
                
                GoSpline spline = new GoSpline(path);
                float startPosX = path[start].x;
                float endPosX = path[end].x;

                float startPosY = path[start].y;
                float endPosY = path[end].y;


                GoTweenConfig tween_config;
                // Easing comes from the vertical change between endpoints. Start y 500 and end y
                // 300 is a 200 drop, more than 128, so QuadIn is used.
                if(startPosY - endPosY > MIN_Y_DIST_FOR_VALID_PATH)
                {
                    tween_config = new GoTweenConfig()
                       .positionPath(spline)
                       .onComplete(c => { move_complete(); })
                        .setEaseType(GoEaseType.QuadIn)
                       ;
                }else if(endPosY - startPosY > MIN_Y_DIST_FOR_VALID_PATH)
                {
                    tween_config = new GoTweenConfig()
                       .positionPath(spline)
                       .onComplete(c => { move_complete(); })
                        .setEaseType(GoEaseType.SineOut)
                       ;
                }
                else
                {
                    tween_config = new GoTweenConfig()
                       .positionPath(spline)
                       .onComplete(c => { move_complete(); })
                        .setEaseType(GoEaseType.QuadRevInOut)
                       ;
                }

                // Straight distance between endpoints, not spline length: 1000 units × 0.0011
                // gives a 1.1 second tween.
                float distance = Vector3.Distance(path[start], path[end]);
                float total_tween_time = distance * m_move_speed;
                Go.to(transform, total_tween_time, tween_config);

                // Flips only when the current facing opposes the horizontal travel direction.
                if (startPosX > endPosX && facing_direction == constants.DIRECTION.RIGHT)
                    flip_facing();
                else if (startPosX < endPosX && facing_direction == constants.DIRECTION.LEFT)
                    flip_facing();
            }
            else
            {
                // No path had an end close enough, so the enemy idles instead.
                m_current_state = enemy_state.IDLE;
                m_sprite.Play(transform.name + "_idle");
            }
        }
    }

    public constants.DIRECTION facing_direction
    {
        // A negative x scale means facing right; zero or positive counts as left.
        get { return transform.localScale.x < 0 ? constants.DIRECTION.RIGHT : constants.DIRECTION.LEFT; }
    }

    public void flip_facing()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Runs from the tween's onComplete. Setting IDLE lets Update roll a new state again.
    /// </summary>
    protected void move_complete()
    {
        if (m_sprite.transform.position.x > SCREEN_MIDPOINT && facing_direction == constants.DIRECTION.RIGHT)
        {
            flip_facing();
        }
        else if (m_sprite.transform.position.x < SCREEN_MIDPOINT && facing_direction == constants.DIRECTION.LEFT)
        {
            flip_facing();
        }
        m_current_state = enemy_state.IDLE;
        m_sprite.Play(transform.name + "_idle");
    }
    #endregion


    

}
