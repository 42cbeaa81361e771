using UnityEngine;

public class world_1_common_ai_sophia_enemy : worlds_common_ai_enemy
{
    const float TONGUE_MIDDLE_X_OFFSET = -20.0f;
    const float TONGUE_TIP_X_OFFSET = 10.0f;
    const float MAX_TONGUE_SCALE_X = 1200.0f;
    const float DETACH_TONGUE_SCALE = 10.0f;
    const float TONGUE_SPEED = 2075.0f;
    const float MIN_TONGUE_SPEED = 300.0f;

    float tongue_speed = TONGUE_SPEED;
    float m_tongue_scale_x = 1.0f;   //used to scale the first child of the tongue
    float m_tongue_move_direction = 1.0f;
    bool m_is_retracting = false;
    GameObject m_tongue;            //holds the tongue, middle, and tip
    GameObject m_tongue_middle;     //holds the stretchable middle of the tongue
    tk2dSprite m_tongue_tip;        //holds the tip of the tongue
    Vector3 m_initial_tongue_middle_pos;

    public static float MIN_TONGUE_SCALE_X = 5.0f;
    public GameObject tongue
    {
        get { return m_tongue; }
    }
    public GameObject tongue_middle
    {
        get { return m_tongue_middle; }
    }
    public tk2dSprite tongue_tip
    {
        get { return m_tongue_tip; }
    }
    public float tongue_scale
    {
        get { return m_tongue_scale_x; }
    }

    void Start()
    {
        // extend the dance time
        m_dance_time = 2.0f;

        // call our base class's start
        base_start();

        // find the tongue child, which has two children: tip and middle
        Transform tongue_transform = transform.Find("tongue");

        m_tongue = tongue_transform.gameObject;

        // find the middle with the tongue so we can scale it on the x axis
        tongue_transform = tongue.transform.Find("middle");
        m_tongue_middle = tongue_transform.gameObject;

        // find the tip so we can connect it to the player when it collides
        tongue_transform = tongue.transform.Find("tip");
        m_tongue_tip = tongue_transform.gameObject.GetComponent<tk2dSprite>();
    } // end of start

    void Update()
    {
        if (is_active)
        {
            base_update();

            // update the tongue, if it is active
            if (m_tongue.activeSelf && is_active)
            {
                update_tongue(Time.deltaTime);
            }
        }
    }

    // only handle collisions while tagged as an enemy
    protected void OnCollisionEnter(Collision collision_info)
    {
        if (gameObject.tag == "enemy")
        {
            handle_collision_enter(collision_info);
        }
    }

    protected override void base_update()
    {
        // set whether or not the enemy has been rendered on screen
        m_is_onscreen = m_transform.renderer.isVisible;

        // animation handling
        handle_animation_transition(this.GetComponent<tk2dAnimatedSprite>());

        if (forced_dance_time > 0.0f)
        {
            // start dancing
            if (m_current_state == enemy_state.IDLE ||
                m_current_state == enemy_state.PRE_ATTACK ||
                m_current_state == enemy_state.PRE_MOVE ||
                m_current_state == enemy_state.TAUNT)
            {
                m_sprite.Stop();
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;
                tk2dSpriteAnimationClip clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if (clip == null)
                {
                    forced_dance_time = 0.0f;
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;
                }
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                return;
            }
        }
        else if (game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD)
        {
            if (m_current_state == enemy_state.IDLE ||
                m_current_state == enemy_state.PRE_ATTACK ||
                m_current_state == enemy_state.PRE_MOVE ||
                m_current_state == enemy_state.TAUNT)
            {
                reset_AI_2_wait_time();
                m_current_animation = animation_state.PRE_DANCE;
                m_current_state = enemy_state.PRE_DANCE;
                tk2dSpriteAnimationClip clip = m_sprite.GetClipByName(ms_animation_names[(int)m_current_animation]);
                if (clip == null)
                {
                    m_current_animation = animation_state.IDLE;
                    m_current_state = enemy_state.IDLE;
                }
                m_sprite.Play(ms_animation_names[(int)m_current_animation]);
                return;
            }
        }

        // decide what ai action it is going to perform
        if (m_current_state == enemy_state.IDLE)
        {
            decide_ai_action();
        }
        else
        {
            update_AI_2();
        }
    }

    public override void start_attack()
    {
        tongue_speed = TONGUE_SPEED;
        m_is_retracting = false;
        m_tongue_scale_x = 1.0f;
        m_tongue_move_direction = 1.0f;
        m_initial_tongue_middle_pos = m_tongue_middle.transform.localPosition;
        m_tongue.SetActive(true);
    }

    public void retract_tongue()
    {
        m_tongue_move_direction = -1.0f;
        m_is_retracting = true;
    }

    public void detach_from_tongue()
    {
        if (m_tongue_tip == null)
        {
            debug_velvevio.log("detach_from_tongue m_tongue_tip is null", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            return;
        }

        // try to see if you're colliding with something
        FixedJoint joint = m_tongue_tip.GetComponent<FixedJoint>();
        if (joint != null)
        {
            // if you are, detach from whatever you're colliding with
            worlds_common_player player_script = joint.connectedBody.GetComponent<worlds_common_player>();
            if (player_script != null)
            {
                player_script.detach_from_object(m_tongue_tip.gameObject);
            }
        }
    }

    void update_tongue(float dt)
    {
        // if the tongue is retracting, slow it down
        if (m_is_retracting == true)
        {
            tongue_speed = Mathf.Lerp(tongue_speed, MIN_TONGUE_SPEED, .05f);
        }

        // apply the extension / retraction
        m_tongue_scale_x += m_tongue_move_direction * tongue_speed * dt;

        // set the x scale of the tngue
        m_tongue_middle.transform.localScale = new Vector3
        (
            m_tongue_scale_x,
            m_tongue_middle.transform.localScale.y,
            m_tongue_middle.transform.localScale.z
        );

        // set the local position of the tongue so that it grows from the mouth of sophia's face, not out both sides of her skull 
        // or partially into her chest
        m_tongue_middle.transform.localPosition = new Vector3
        (
            TONGUE_MIDDLE_X_OFFSET + m_tongue_scale_x * 0.5f,
            m_initial_tongue_middle_pos.y,
            m_initial_tongue_middle_pos.z
        );

        // set the local position so it still hangs on the tongue
        float tongue_middle_edge = m_tongue_middle.transform.localPosition.x + (TONGUE_MIDDLE_X_OFFSET + m_tongue_scale_x * 0.5f);
        m_tongue_tip.transform.localPosition = new Vector3
        (
            tongue_middle_edge + TONGUE_TIP_X_OFFSET,
            m_tongue_tip.transform.localPosition.y,
            m_tongue_tip.transform.localPosition.z
        );

        if (m_tongue_scale_x > MAX_TONGUE_SCALE_X)
        {
            // if the tongue has hit the max distance, bring it back in.
            retract_tongue();
        }
        else if (m_tongue_move_direction == -1.0f && m_tongue_scale_x < DETACH_TONGUE_SCALE)
        {
            detach_from_tongue();
            m_tongue.SetActive(false);
            finish_attack();
        }
    } // end update_tongue

    protected override void finish_attack()
    {
        m_tongue.SetActive(false);

        m_current_animation = animation_state.ATTACK_END;
        m_current_state = enemy_state.ATTACK;
        m_sprite.Play(ms_animation_names[(int)m_current_animation]);
    }

    protected override void stop_ai()
    {
        base.stop_ai();

        if (m_tongue != null)
        {
            m_tongue.SetActive(false);
        }

        detach_from_tongue();
    }
}
