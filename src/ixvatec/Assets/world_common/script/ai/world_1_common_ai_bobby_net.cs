using System;
using System.Collections.Generic;
using UnityEngine;

public class world_1_common_ai_bobby_net : worlds_common_ai_enemy_projectile, worlds_common_player_is_attachable
{
    const float DESTROY_DISTANCE_OFFSET = 250.0f;
    const int NUM_CANNONS_TO_PUSH_PLAYER_BACK = 3;  // the number of cannons to go backwards to pull the player to.
    const int MAX_NET_FALL_DISTANCE = 3000;
    tk2dAnimatedSprite m_animated_sprite;
    GameObject m_attached_object;
    Vector3 cannon_attach_offset = new Vector3(0, 180.0f, -7.0f);
    worlds_common_cannon m_target_cannon;

    protected override void Awake()
    {
        base.Awake();
        // set all the data for net
        m_animated_sprite = gameObject.GetComponent<tk2dAnimatedSprite>();
        m_name = "bobby net";
        m_move_speed = 0.002f;
    }

    protected override void Start()
    {
        if (m_animated_sprite != null)
        {
            m_animated_sprite.Play("open_start");
            m_animated_sprite.animationCompleteDelegate = handleAnimationTransition;
        }
        else
        {
            debug_velvevio.log("Error. Trying to start Net script on an object that is not a tk2dAnimated sprite", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
        }

        start_tween_movement(false);
    }

    protected override void OnTriggerEnter(Collider collider_info)
    {
        // check if the net has hit a bubble
        if (collider_info.gameObject.CompareTag("bubble"))
        {
            world_1_common_script_bubble bubble = collider_info.gameObject.GetComponent<world_1_common_script_bubble>();
            if (bubble != null)
            {
                bubble.pop_bubble();
            }
        }

    }

    protected override void move_complete()
    {
        // check if we need to keep moving downward (and dont go offscreen)
        Collider activation_collider = game_manager.current_level_manager.m_activation_collider.collider;
        float destroy_distance_from_collider = activation_collider.bounds.extents.y + DESTROY_DISTANCE_OFFSET;
        Vector3 destroy_position = game_manager.current_level_manager.m_activation_collider.transform.position - new Vector3(0, destroy_distance_from_collider, 0);
        if (transform.position.y > destroy_position.y)
        {
            // find the distance we need to set the net to
            float delta_y = Vector3.Distance(transform.position, destroy_position);
            // call this same tween to move it down again
            Go.to(transform,
            delta_y * m_move_speed,
            new GoTweenConfig()
                // move the net straight down by delta y
                .position(transform.position + Vector3.down * delta_y)
                .onComplete(c =>
                {
                    // since this destroy is reached on complete tween to the destroy position, we know we can really destory the net now. 
                    Destroy(this.gameObject);
                }));
        }
        else
        {
            // just destroy the net.
            Destroy(this.gameObject);
        }
    }

    void handleAnimationTransition(tk2dAnimatedSprite sprite, int clip_id)
    {
        m_animated_sprite.Play("open_hold");
    }

    void reach_target_cannon()
    {
        worlds_common_player player_script = m_attached_object.GetComponent<worlds_common_player>();
        if (player_script != null)
        {
            player_script.detach_from_object(this.gameObject);
            player_script.attach_to_cannon(m_target_cannon);
        }
    }

    #region attachment implementation

    public void did_attach(GameObject game_object)
    {
        // Stop tweening!
        Go.killAllTweensWithTarget(transform);
        
        // attach the game object to this net, ie: make it a child (I know, we're reinventing the wheel, but we dont want to use parenting...)
        m_attached_object = game_object;


        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
        parameters.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
        parameters.Add(constants.FLURRY_PARAM_VALUES[9], constants.FLURRY_EFFECT_FROM_GAMEPLAY_VALUES[1]);
        parameters.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());

        Apsalar.SendEvent(parameters, constants.FLURRY_EVENT_VALUES[4]);

        // transfer the player and the net to the same parent, preserving position. This will keep the scale from changing due to parents! 
        if (transform.localScale.y < 0.99 || m_attached_object.transform.localScale.y < 0.99)
        {
            debug_velvevio.log(" Pre-attached: net or object scale less then 1", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }

        Vector3 net_position_offset = transform.position;
        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;
        m_attached_object.transform.parent = this.transform;
        m_attached_object.transform.localRotation = Quaternion.identity;
        m_attached_object.transform.localPosition = new Vector3(0, 0, .1f);
        transform.position = net_position_offset;

        if(m_attached_object.transform.localScale.y < 0.99)
        {
            debug_velvevio.log(" Post-attach:  object scale has been shrunk", true, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }

        // determine the target cannon to head towards (which is 3 cannons backwards). 
        // if you just raced to the closest cannon behind it, the player wouldn't see that they're getting attached to the net or to the cannon
        // there is a check that will prevent the target cannon from going belong 0, so if you dont backtrack at least 3 cannons, it will use the 
        // first cannon in the all_cannons array
        int current_player_cannon_id = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon);
        int number_of_cannons_behind_to_go = NUM_CANNONS_TO_PUSH_PLAYER_BACK;
        int target_cannon_id;
        // check if the target cannon is autofire. There are levels where the player is moving so fast, that they skip two cannons, land on a timed autofire cannon, 
        // then land directly on their target cannon. 
        do
        {
            target_cannon_id = Mathf.Max(0,  current_player_cannon_id - number_of_cannons_behind_to_go);
            m_target_cannon = game_manager.current_level_manager.all_cannons[target_cannon_id];
            ++number_of_cannons_behind_to_go;
        }
        while(target_cannon_id != 0 && m_target_cannon.m_Autofire == true);

        // make a spline with 3 points
        Vector3[] path = new Vector3[3];
        // start with point one (net + player)
        path[0] = this.transform.position;
        // end with point 3 (target cannon)
        path[2] = m_target_cannon.transform.position + cannon_attach_offset;
        // calculate the distance we need to move the middle point on the parapolic path towards the middle of the screen. 
        float x_diff = path[0].x - path[2].x;
        float y_diff = path[0].y - path[2].y;
        float midpoint_move_distance = Mathf.Sqrt(x_diff * x_diff + y_diff * y_diff) / 8.0f;
        if (this.transform.position.x > 384.0f)
        {
            // if we're starting on the right side of the screen, we need to move the midpoint distance in the negative direction (away from the right side of screen)
            midpoint_move_distance = -midpoint_move_distance;
        }
        // second point will be a midpoint between the first and second point, but is slightly higher since we want a parapolic path
        path[1] = (path[0] + path[2]) / 2;
        path[1].x += midpoint_move_distance;
        path[1].y += midpoint_move_distance*(-1.0f/(y_diff/x_diff));
        path[1].z = -27.0f;

        // set all the paths to be 30 in front so that they are above first cannon and net/player
        for (int i = 0; i != path.Length; ++i )
        {
            path[i] = new Vector3(path[i].x, path[i].y, -30.0f);
        }
        
        // move along the path to the target cannon
        GoTweenConfig movement_tween_config = new GoTweenConfig()
            .positionPath(new GoSpline(path), false)
            .onComplete(c =>
            {
                reach_target_cannon();
            })
            .setEaseType(GoEaseType.Linear);
            
        // adjust speed based on the move distance
        float move_distance = Vector3.Distance(path[0], path[path.Length-1]);
        // move to the target cannon
        Go.to(transform,
        move_distance * m_move_speed,
        movement_tween_config);
    }

    public void did_detach(GameObject game_object)
    {
        // only destory the net if the game object we detached is the same one that was attached to us
        if (m_attached_object == game_object)
        {
            m_attached_object.transform.parent = null;
            Destroy(this.gameObject);
        }
    }
    #endregion
}
