/*
 * Runs a boulder that waits at its start point until activate_boulder turns on gravity, then rolls
 * with a looping rolling sound that plays only while it is on screen. It shatters through
 * destroy_boulder when it hits a living player, when it stays nearly still for over two seconds
 * while touching no breakable, or when it leaves an obj_act trigger below the player. Shattering
 * hides the boulder, throws eight sprite pieces, shows a particle effect and fades the pieces out.
 * The fade's completion calls reset, which removes the pieces and returns the boulder to its
 * start.
 */
using UnityEngine;

public class world_2_common_script_boulder : MonoBehaviour
{
    /// <summary>
    /// Seconds the boulder may stay below the speed threshold in Update before it is broken.
    /// </summary>
    private const float BOUNCE_LIFE_TIME = 2f;

    /// <summary>
    /// The sound to be played when boulder crumbles
    /// </summary>
    public AudioClip m_sound_crumbling;
    private worlds_common_script_audio_manager.channel_properties channle_properties_crumbling = new worlds_common_script_audio_manager.channel_properties();
    /// <summary>
    /// The sound to be played when boulder rolls
    /// </summary>
    public AudioClip m_sound_rolling;
    private worlds_common_script_audio_manager.channel_properties channle_properties_rolling = new worlds_common_script_audio_manager.channel_properties();


    /// <summary>
    /// Spawn offsets for the eight pieces, relative to the boulder's centre; destroy_boulder reads
    /// this with the piece array's index, so this array, m_boulder_pieces and m_sprites must keep
    /// the same length.
    /// </summary>
    private readonly Vector3[] m_boulder_pieces_start_positions = new[] {
        new Vector3(-48f,49f,-20f),
        new Vector3(37f,60f,-20f),
        new Vector3(73f,23f,-20f),
        new Vector3(-7f,-67f,-20f),
        new Vector3(-54f,-44f,-20f),
        new Vector3(61f,-47f,-20f),
        new Vector3(-75f,5f,-20f),
        new Vector3(6f,-6f,-20f) };

    public Transform m_prefab_boulder_piece;

    private float m_boulder_stuck_time = 0f;

    /// <summary>
    /// Speed threshold for counting as stuck: the length of (0.1, 0.1, 0), about 0.141.
    /// </summary>
    private float m_magnitude = new Vector3(0.1f, 0.1f, 0f).magnitude;
    public ParticleSystem boulder_broken_particle_prefab = new ParticleSystem();

    private Transform[] m_boulder_pieces = new Transform[8];
    private tk2dSprite[] m_sprites = new tk2dSprite[8];
    private float m_half_collider_size;

    /// <summary>
    /// Number of breakables currently touching; while above zero the stuck check is skipped, so a
    /// boulder resting on something breakable is not destroyed early.
    /// </summary>
    private int m_number_of_colliding_breakables = 0;

    private Vector3 m_boulder_start_location = new Vector3(0f, 0f, 0f);

    private bool m_is_visible;

    /// <summary>
    /// Makes destroy_boulder return at once on a second hit during the fade, so no second set of
    /// pieces is spawned; reset clears it.
    /// </summary>
    private bool m_already_destroyed = false;

    /// <summary>
    /// Written by the Go tween in destroy_boulder through this name as a string, so renaming it
    /// breaks the fade. The getter reports only the first piece's alpha.
    /// </summary>
    public float boulder_piece_alpha
    {
        get
        {
            return m_sprites[0].color.a;
        }
        set
        {
            foreach (tk2dSprite s in m_sprites)
            {
                s.color = new Color(s.color.r, s.color.g, s.color.b, value);
            }
        }
    }

    void Start()
    {
        // Half the rendered height, passed to the audio manager with the position for deciding
        // whether the boulder is on screen.
        m_half_collider_size = renderer.bounds.size.y / 2f;

        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
        }
        else
        {
            channle_properties_crumbling.audio_clip = m_sound_crumbling;
            channle_properties_rolling.audio_clip = m_sound_rolling;
        }
        channle_properties_crumbling.single_channel = false;
        channle_properties_rolling.single_channel = true;
        channle_properties_rolling.is_loop = true;

        // With gravity off the boulder stays at its start until activate_boulder.
        rigidbody.useGravity = false;

        m_boulder_start_location = transform.position;

        // The prefab field is replaced by its own instance, which is kept inactive and reused for
        // every break.
        boulder_broken_particle_prefab = Instantiate(boulder_broken_particle_prefab, transform.position, Quaternion.Euler(-90, 0, 0)) as ParticleSystem;
        boulder_broken_particle_prefab.gameObject.SetActive(false);

        m_flurry_death_params.world_number = ((int)game_manager.get_current_world()).ToString(); ;
        m_flurry_death_params.level_number = ((int)game_manager.get_current_level()).ToString(); ;
        m_flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_LEVEL_VALUES.WORLD2_BOULDER];
    }


    public void load_complete()
    {
        channle_properties_crumbling.audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties_rolling.audio_clip = GetComponent<sound_player>().get_second_audio_clip();
    }

    private worlds_common_player.flurry_death_params m_flurry_death_params;

    void Update()
    {
        if (enabled && rigidbody.useGravity && m_number_of_colliding_breakables < 1)
        {
            //CHECK IF BOULDER IS STUCK
            if (rigidbody.velocity.magnitude <= m_magnitude)
            {
                // Time adds up only while slow; at 60 fps, 121 slow frames pass the 2 second
                // limit.
                m_boulder_stuck_time += Time.deltaTime;

                if (m_boulder_stuck_time > BOUNCE_LIFE_TIME)
                {
                    m_boulder_stuck_time = 0f;
                    destroy_boulder();
                }
            }
        }

        // Returns the new visibility, which destroy_boulder checks before playing the crumbling
        // sound.
        m_is_visible = game_manager.world_audio_script.update_on_screen_only_sound(transform.position, channle_properties_rolling, m_is_visible, m_half_collider_size);

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("breakable"))
        {
            m_number_of_colliding_breakables++;
        }
        else if (collision.collider.CompareTag("Player") &&
            collision.transform.GetComponent<worlds_common_player>().get_player_state() != worlds_common_player.player_state.DEAD &&
            !worlds_common_auto_pilot.sm_active) //Only kill the player if they are not currently dead
        {
            // The boulder breaks first, then the player is killed with the index of the cannon
            // they were last attached to; IndexOf gives -1 if that cannon is not in the list.
            destroy_boulder();

            m_flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
            game_manager.current_level_manager.player_script.kill_player(m_flurry_death_params,false);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("breakable"))
        {
            m_number_of_colliding_breakables--;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("obj_act"))
        {
        }
    }

    void OnTriggerExit(Collider collider)
    {
        //so it doesnt destroy when its in its starting position
        if (transform.position.y < game_manager.current_level_manager.player_object.transform.position.y && collider.CompareTag("obj_act"))
        {
            destroy_boulder();
        }
    }

    public void destroy_boulder()
    {
        if(m_already_destroyed)
        {
            return;
        }

        if (m_is_visible)
        {
            game_manager.world_audio_script.play(channle_properties_crumbling);
        }

        renderer.enabled = false;
        collider.enabled = false;

        for (int i = 0; i < m_boulder_pieces.Length; i++)
        {
            // Values 0 to 499 out of 0 to 999 give +1, so each side has equal odds; the same sign
            // sets both the sideways push and the spin.
            int left_or_right = (UnityEngine.Random.Range(0, 1000) < 500) ? 1 : -1;
            m_boulder_pieces[i] = Instantiate(m_prefab_boulder_piece, transform.position + m_boulder_pieces_start_positions[i], Quaternion.identity) as Transform;
            // An impulse of 150000 to 220000 on each axis sends every piece up and to its chosen
            // side.
            m_boulder_pieces[i].rigidbody.AddForce(
                new Vector3(left_or_right * UnityEngine.Random.Range(150000f, 220000f), UnityEngine.Random.Range(150000f, 220000f), 0), ForceMode.Impulse);
            m_boulder_pieces[i].rigidbody.AddTorque(0, 0, left_or_right * 500);

            m_sprites[i] = m_boulder_pieces[i].GetComponent<tk2dSprite>();
            // Sprite names follow the loop index plus one, so piece 0 gets the suffix 1.
            m_sprites[i].SetSprite("world_2_common_boulder_piece_" + (i + 1));
        }

        boulder_broken_particle_prefab.transform.position = transform.position;
        boulder_broken_particle_prefab.gameObject.SetActive(true);

        m_already_destroyed = true;
        // Waits 0.5 s, fades all pieces to transparent over 1 s, then calls reset.
        Go.to(this, 1.0f, new GoTweenConfig().floatProp("boulder_piece_alpha", 0f).setDelay(0.5f).onComplete(tween => reset()));
    }

    private void reset()
    {
        for (int i = 0; i < m_boulder_pieces.Length; i++)
        {
            Destroy(m_boulder_pieces[i].gameObject);
        }

        boulder_broken_particle_prefab.gameObject.SetActive(false);

        // Gravity is left as it is, so an activated boulder falls again from here.
        transform.position = m_boulder_start_location;
        transform.rigidbody.velocity = Vector3.zero;
        transform.rigidbody.angularVelocity = Vector3.zero;

        transform.renderer.enabled = true;
        transform.collider.enabled = true;

        m_already_destroyed = false;
    }

    public void activate_boulder()
    {
        rigidbody.useGravity = true;
    }

    public void deactivate_boulder()
    {
        // Unlike reset, this leaves the pieces, particles and angular velocity untouched.
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        transform.position = m_boulder_start_location;
    }
}
