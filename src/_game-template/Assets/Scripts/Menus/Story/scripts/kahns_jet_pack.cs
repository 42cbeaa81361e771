using UnityEngine;
using Prime31;

//======================================================================
// kahns_jet_pack.cs
//======================================================================
// Edits the flame particle effects for the Swamp Captain's jet pack
//======================================================================
public class menus_story_begin_script_kahns_jet_pack : MonoBehaviour
{
    public ParticleSystem m_smoke_trail_particles;
    public Transform m_left_flame;
    public Transform m_right_flame;
    
    private const float DURATION = 0.065f;
    private const float DURATION_EXTENDED = 0.065f;
    private const int ITERATIONS_WHILE_EXTENDED = 32;

    private GoTweenConfig m_config_flame_1;
    private GoTweenConfig m_config_flame_2;
    private GoTweenConfig m_config_flame_1_extended;
    private GoTweenConfig m_config_flame_2_extended;
    
    private readonly Vector3 FLAME_STARTING_SCALE = new Vector3(1.0f, 0.94f, 1.0f);
    private readonly Vector3 FLAME_ENDING_SCALE = new Vector3(1.0f, 1.0f, 1.0f);
    private readonly Vector3 FLAME_EXTENDED_ENDING_SCALE = new Vector3(1.0f, 1.1f, 1.0f);
    private bool m_have_flames_started;

    //===========================
    // Methods
    //===========================
    //---------------------------
    // Start
    //---------------------------
    private void Start()
    {
        // INITIALIZE PARTICLE SCALES
        m_left_flame.localScale = FLAME_STARTING_SCALE;
        m_right_flame.localScale = FLAME_STARTING_SCALE;
        // INITIALIZE TWEEN SCALES
        m_config_flame_1 = new GoTweenConfig().scale(FLAME_ENDING_SCALE, false).setIterations(-1, GoLoopType.PingPong);
        m_config_flame_2 = new GoTweenConfig().scale(FLAME_ENDING_SCALE, false).setIterations(-1, GoLoopType.PingPong).setDelay(0.02f);
        m_config_flame_1_extended = new GoTweenConfig().scale(FLAME_EXTENDED_ENDING_SCALE, false)
            .setIterations(ITERATIONS_WHILE_EXTENDED, GoLoopType.PingPong);
        m_config_flame_2_extended = new GoTweenConfig().scale(FLAME_EXTENDED_ENDING_SCALE, false)
            .setIterations(ITERATIONS_WHILE_EXTENDED, GoLoopType.PingPong).setDelay(0.02f);
        // TURN ON THE FLAMES IF YOU ARE NOT IN THE ACTUAL GAME, THE GAME MANAGER WILL
        // CONTROL IT AFTER STARTING THE GAME
        if (!game_manager.is_in_game())
        {
            m_smoke_trail_particles.Play();
            // START THE FLICKER EFFECT ON THE FLAMES
            normal_flame();
        }
    }

    //---------------------------
    // normal_flame
    //---------------------------
    // Normal flickering for flames
    //---------------------------
    public void normal_flame()
    {
        Go.killAllTweensWithTarget(m_left_flame);
        Go.killAllTweensWithTarget(m_right_flame);
        Go.to(m_left_flame, DURATION, m_config_flame_1);
        Go.to(m_right_flame, DURATION, m_config_flame_2);
        Invoke("extend_flame", Random.Range(DURATION + 5.0f, 10.0f));
    }
    
    //---------------------------
    // extend_flame
    //---------------------------
    // Exagerated flickering for flames
    //---------------------------
    public void extend_flame()
    {
        Go.killAllTweensWithTarget(m_left_flame);
        Go.killAllTweensWithTarget(m_right_flame);
        Go.to(m_left_flame, DURATION, m_config_flame_1_extended);
        Go.to(m_right_flame, DURATION, m_config_flame_2_extended).setOnCompleteHandler(c =>
        {
            normalize_flame();
        });
    }

    //---------------------------
    // normalize_flame
    //---------------------------
    // Return the flame back to it's normal position
    //---------------------------
    public void normalize_flame()
    {
        Go.to(m_left_flame, DURATION, new GoTweenConfig().scale(FLAME_STARTING_SCALE, false));
        Go.to(m_right_flame, DURATION, new GoTweenConfig().scale(FLAME_STARTING_SCALE, false)).setOnCompleteHandler(c =>
        {
            normal_flame();
        });
    }

    //---------------------------
    // toggle_flame_objects_active
    //---------------------------
    // Object deactivator to deactivate the flame,
    // used for power-up fever mode
    //---------------------------
    public void toggle_flame_objects_active(bool activation_flag)
    {
        m_left_flame.gameObject.SetActive(activation_flag);
        m_right_flame.gameObject.SetActive(activation_flag);
    }

    //---------------------------
    // OnTriggerEnter
    //---------------------------
    // THIS FUNCTION GETS CALLED ONLY IF A TRIGGER\COLLIDER
    // IS ENTERED
    // (arg collider) - the collider that entered it's path
    //---------------------------
    void OnTriggerEnter( Collider collider)
    {  
        if(collider.CompareTag("obj_act") && !m_have_flames_started)
        {
            m_have_flames_started = true;
            m_smoke_trail_particles.Play();
            normal_flame();
        }
    }
}
