/*
 * Drives a cloud that pulses in place, wanders along spline paths and fires a lightning bolt at a
 * partner cloud once the two line up. Update runs a three-state machine. In IDLE it counts down
 * and calls should_shoot_to_cloud, which starts a 0.3 s wind-up on both clouds. In PRE_ATTACK,
 * fire_lightning spawns and stretches the bolt. In ATTACK it waits until the bolt object is
 * destroyed, then resumes movement and calms both clouds. Trigger enter and exit with "obj_act"
 * colliders switch the component on and off. All tweens run through the Go tween library and share
 * the per-cloud configs built in base_awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class world_4_common_script_lightning_cloud : MonoBehaviour
{
    [HideInInspector]
    public GoTween m_tween_cloud_movement;
    [HideInInspector]
    public GoTween m_scale_tween;
    [HideInInspector]
    public GoTween m_attack_horizontal_tween;
    [HideInInspector]
    public GoTween m_attack_vertical_tween;

    /// <summary>
    /// Squash-and-stretch configs for a bolt fired along the x axis and along the y axis
    /// respectively.
    /// </summary>
    [HideInInspector]
    public GoTweenConfig m_attack_horizontal_config;
    [HideInInspector]
    public GoTweenConfig m_attack_vertical_config;
    [HideInInspector]
    public GoTweenConfig m_scale_config;
    [HideInInspector]
    public GoTweenConfig m_pre_attack_config;
    [HideInInspector]
    public GoTweenConfig m_flash_color_config;
    [HideInInspector]
    public GoTweenConfig m_calm_down_color_config;

    [HideInInspector]
    public tk2dAnimatedSprite m_face;

    public AudioClip m_audio_clip;
	/// <summary>
	/// Candidate paths; each run starts from whichever path has an end near the cloud's current
	/// position.
	/// </summary>
	public List<GoDummyPath> m_movement_paths;

		protected tk2dSprite             m_sprite;


	public	GameObject			m_lightning_prefab;
	/// <summary>
	/// Spawned bolt instance; ATTACK only ends once this reads as null after the object is
	/// destroyed.
	/// </summary>
	private GameObject			m_lightning;

	protected cloud_state			m_cloud_state;
	/// <summary>
	/// Partner clouds that can be struck, and whose pause, scale and face this cloud drives during
	/// an attack.
	/// </summary>
	public  List<world_4_common_script_lightning_cloud>	m_target_clouds;

	private Vector3					m_offset = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Starts at 0, so the first alignment check happens on the first IDLE frame; it is reset to 2
	/// s after each strike.
	/// </summary>
	private float					m_between_strikes_timer;
	private float                   m_pre_attack_timer;
	/// <summary>
	/// Seconds of travel per unit of path length, e.g. a 1000-unit path takes 5.2 s.
	/// </summary>
	private float					m_move_speed = 0.0052f;


    private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
    /// <summary>
    /// Set once the wind-up starts; ATTACK does nothing until it is true and the bolt is gone.
    /// </summary>
    private bool is_paused;

    private world_4_common_script_lightning_cloud m_target_cloud;


		/// <summary>
		/// Used as maximum distances: a path end is usable only within 64 units in x and 128 in y
		/// of the sprite.
		/// </summary>
		protected const float			MIN_X_DIST_FOR_VALID_PATH = 64.0f;
		protected const float			MIN_Y_DIST_FOR_VALID_PATH = 128.0f;

		/// <summary>
		/// IDLE waits and checks alignment, PRE_ATTACK is the 0.3 s wind-up, ATTACK waits for the
		/// bolt to disappear.
		/// </summary>
		public enum cloud_state
		{
			IDLE = 0,
			PRE_ATTACK,
			ATTACK
		};


	/// <summary>
	/// Tweened by name through colorProp("angry_cloud_color"), so renaming it breaks the
	/// pre-attack, flash and calm-down tweens.
	/// </summary>
	public Color angry_cloud_color
	{
		get { return m_sprite.color; }
		set { m_sprite.color = value; }
	}

	

	/// <summary>
	/// Tweened by name through vector3Prop("pre_attack_scale"); it writes the transform's local
	/// scale directly.
	/// </summary>
	public Vector3 pre_attack_scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}


	void Start()
	{

        // With the sound player in use, the clip arrives later through load_complete; until then
        // the channel has no clip.
        if (GetComponent<sound_player>().using_sound)
            GetComponent<sound_player>().load(load_complete);
        else
            channle_properties.audio_clip = m_audio_clip;

        channle_properties.is_loop = false;
        channle_properties.single_channel = true;
        channle_properties.is_sound_effect = true;
	
		if(m_movement_paths.Count > 0)
		{
			start_tween_movement();
		}

        // Starts the endless pulse built in base_awake; should_shoot_to_cloud rewinds it and
        // ATTACK plays it again.
        Go.addTween(m_scale_tween);

	}

    public void load_complete()
    {
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties.audio_clip = m_audio_clip;
    }




	void Update()
	{

		switch(m_cloud_state)
		{
			case cloud_state.IDLE:
			{
				// Clouds with no targets never leave IDLE and only move and pulse.
				if(m_target_clouds.Count > 0)
				{
					m_between_strikes_timer -= Time.deltaTime;

					if(m_between_strikes_timer <= 0.0f)
					{
                        should_shoot_to_cloud();
					}
				}
			}
			break;


            case cloud_state.PRE_ATTACK:
            {
                m_pre_attack_timer -= Time.deltaTime;

                // Once the wind-up ends, alignment is tested again. If no target still lines up,
                // the state stays PRE_ATTACK and the test repeats every frame.
                if(m_pre_attack_timer <= 0.0f)
				{
                    foreach (world_4_common_script_lightning_cloud cloud in m_target_clouds)
                    {

                        if (cloud == null)
                        {
                            debug_velvevio.log("Cloud does not have any targets assigned.");
                            continue;
                        }

                        // Within 10 units on either axis counts as lined up, the same rule
                        // should_shoot_to_cloud uses.
                        if (Mathf.Abs(transform.position.y - cloud.transform.position.y) < 10.0f ||
                            Mathf.Abs(transform.position.x - cloud.transform.position.x) < 10.0f)
                        {
                            m_target_cloud = cloud;
                            m_cloud_state = cloud_state.ATTACK;

                            fire_lightning();

                            // Every aligned target in the loop fires, and each call overwrites
                            // m_lightning with its new bolt.
                            m_between_strikes_timer = 2.0f;
                        }
                    }
				}
			}
			break;

			case cloud_state.ATTACK:
			{
                if (is_paused)
                {
                    // The bolt is destroyed outside this class; this waits for that before
                    // restoring anything.
                    if (m_lightning == null)
                    {
                        is_paused = false;
                        if (m_movement_paths.Count > 0 && m_tween_cloud_movement != null)
                        {
                            m_tween_cloud_movement.play();
                        }
                        if (m_target_cloud.m_movement_paths.Count > 0 && m_target_cloud.m_tween_cloud_movement != null)
                        {
                            m_target_cloud.m_tween_cloud_movement.play();
                        }
                        // Kills the colour and pre-attack tweens aimed at the component, so the
                        // calm-down tween below does not fight them.
                        Go.killAllTweensWithTarget(this);
                        m_scale_tween.play();
                        
                        m_face.Play("idle");

                        foreach (world_4_common_script_lightning_cloud cloud in m_target_clouds)
                        {
                            Go.killAllTweensWithTarget(cloud);
                            cloud.m_scale_tween.play();
                            cloud.m_face.Play("idle");
                            Go.to(cloud, 0.1f, m_calm_down_color_config);
                        }

                        Go.to(this, 0.1f, m_calm_down_color_config);

                        // Returning to IDLE with the 2 s timer set in PRE_ATTACK spaces out the
                        // next strike.
                        m_cloud_state = cloud_state.IDLE;
                    }
                }
			}
			break;
		}
	}



	void Awake()
	{
		base_awake();
	}



	protected void base_awake()
	{

  
		// Pulses the transform to 110 % and back, one second per leg, without end.
		m_scale_config = new GoTweenConfig()
		  .scale( new Vector3( 1.1f, 1.1f, 1.0f ), false )
				  .setIterations( -1, GoLoopType.PingPong )
		  .setEaseType( GoEaseType.SineInOut );	

		m_scale_tween = new GoTween( transform, 1.0f, m_scale_config );



        // Wind-up grows the cloud and tints it blue.
        m_pre_attack_config = new GoTweenConfig()
            .vector3Prop("pre_attack_scale", new Vector3(1.1f, 1.1f, 1.0f), false)
            .colorProp("angry_cloud_color", new Color(0.0f, 0.5f, 1.0f), false)
            .setEaseType(GoEaseType.SineInOut);
        

        // Seven ping-pong legs between the current colour and white make the flash during a
        // strike.
        m_flash_color_config = new GoTweenConfig()
            .colorProp("angry_cloud_color", new Color(1.0f, 1.0f, 1.0f), false)
            .setIterations(7, GoLoopType.PingPong)
            .setEaseType(GoEaseType.BounceInOut);


        // Restores scale 1 and white after the strike.
        m_calm_down_color_config = new GoTweenConfig()
            .vector3Prop("pre_attack_scale", new Vector3(1.0f, 1.0f, 1.0f), false)
            .colorProp("angry_cloud_color", new Color(1.0f, 1.0f, 1.0f), false)
            .setEaseType(GoEaseType.SineInOut);

		// Horizontal strikes widen and flatten the cloud, vertical ones narrow and stretch it,
		// each out and back once.
		m_attack_horizontal_config = new GoTweenConfig()
		  .scale( new Vector3( 1.3f, 0.8f, 1.0f ), false )
				  .setIterations( 2, GoLoopType.PingPong )
		  .setEaseType( GoEaseType.BounceIn );
		
		m_attack_vertical_config = new GoTweenConfig()
		  .scale( new Vector3( 0.8f, 1.5f, 1.0f ), false )
				  .setIterations( 2, GoLoopType.PingPong )
		  .setEaseType( GoEaseType.BounceIn );

        // The sprite and the child named "face" must exist, since the properties and every state
        // change use them.
        m_sprite = GetComponent<tk2dSprite>();
        m_face = transform.Find("face").GetComponent<tk2dAnimatedSprite>();

		// The cloud stays inert until an "obj_act" trigger enables it.
		enabled = false;
	}
	


	/// <summary>
	/// Chained from each path tween's onComplete, so the cloud keeps picking a new path from
	/// wherever it ended.
	/// </summary>
	protected virtual void move_complete()
	{
		start_tween_movement();
	}








	/// <summary>
	/// Activation spreads to this cloud's targets and to any "cloud"-tagged object no more than 768
	/// units above this one that lists this cloud as a target, so both ends of a pair run Update
	/// together.
	/// </summary>
	void OnTriggerEnter( Collider collider )
	{
		if ( collider.CompareTag( "obj_act" ) ) 
		{


            enabled = true;

            foreach (world_4_common_script_lightning_cloud cloud in m_target_clouds)
            {
                cloud.enabled = true;
            }

			GameObject[] clouds = GameObject.FindGameObjectsWithTag("cloud");

			foreach (GameObject go in clouds)
			{
				world_4_common_script_lightning_cloud cloud = go.GetComponent<world_4_common_script_lightning_cloud>();

                if (go.transform.position.y <= transform.position.y + 768.0f)
			    {
					if (cloud.m_target_clouds.Count > 0)
					{
						foreach(world_4_common_script_lightning_cloud target_cloud in cloud.m_target_clouds)
						{
							if (this == target_cloud)
							{
								cloud.enabled = true;
							}
						
						}
					
					}
				}
			}

		}

        // Runs for any collider, not only "obj_act".
        m_face.Play("idle");
	}



	void OnTriggerExit( Collider collider )
	{
		if ( collider.CompareTag( "obj_act" ) ) 
		{
			// Turning the component off stops Update, which freezes the state machine mid-state.
			enabled = false;
		}
	}



	/// <summary>
	/// Only paths with an end near the sprite are accepted. A path that matches at its far end is
	/// reversed in place, so the shared GoDummyPath keeps that order for later calls. When paths
	/// exist but none qualifies, no new tween is made.
	/// </summary>
	protected virtual void start_tween_movement()
	{

	 		if(m_movement_paths.Count > 0)
			{
				List<List<Vector3>> valid_movement_paths = new List<List<Vector3>>();

                foreach (GoDummyPath path in m_movement_paths)
                {
                    if (path == null)
                    {
                        debug_velvevio.log("Movement path count > 0 but path is not assigned");
                        continue;
                    }

                    int first_index = 0;
                    int last_index = path.nodes.Count - 1;

                    // Paths of more than four nodes are measured from their second and
                    // second-to-last nodes.
                    if (path.nodes.Count > 4)
                    {
                        first_index++;
                        last_index--;
                    }

                    if ( Mathf.Abs(path.nodes[first_index].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                         Mathf.Abs(path.nodes[first_index].y - m_sprite.transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
                    {
                        valid_movement_paths.Add(path.nodes);
                    }
                    else if (Mathf.Abs(path.nodes[last_index].x - m_sprite.transform.position.x) <= MIN_X_DIST_FOR_VALID_PATH &&
                             Mathf.Abs(path.nodes[last_index].y - m_sprite.transform.position.y) <= MIN_Y_DIST_FOR_VALID_PATH)
                    {
                        path.nodes.Reverse();
                        valid_movement_paths.Add(path.nodes);
                    }
                }

	
				if(valid_movement_paths.Count > 0)
				{
					// Random.Range with ints excludes the upper bound, so any valid path can be
					// chosen.
					List<Vector3> movement_path = valid_movement_paths[Random.Range(0, valid_movement_paths.Count)];
	
                    int first_index = 0;
                    int last_index = movement_path.Count - 1;

                    if (movement_path.Count > 4)
                    {
                        first_index++;
                        last_index--;
                    }

					GoSpline goSplineMethods = new GoSpline(movement_path);

					GoTweenConfig config = new GoTweenConfig();
				  	config.positionPath( goSplineMethods, false, GoLookAtType.None )
					.onComplete( (c) => move_complete())
					.setEaseType( GoEaseType.SineInOut );
				
					// Duration uses the straight-line gap between the measured nodes, not the
					// spline length: a 500-unit gap gives 500 × 0.0052 = 2.6 s.
					float distance = Vector3.Distance(movement_path[first_index], movement_path[last_index]);
					float speed_duration = distance * m_move_speed;
				
					m_tween_cloud_movement = new GoTween(transform, speed_duration, config);
					Go.addTween(m_tween_cloud_movement);
				}
			}
			else
			{
				debug_velvevio.log("Enemy does not have any valid movement paths from this position.");
			}
	}
	
	
	
	
	/// <summary>
	/// Checks each target for alignment. For the aligned ones it pauses both clouds' movement,
	/// stops their pulse, plays the wind-up on both, and enters PRE_ATTACK for 0.3 s.
	/// </summary>
	protected void should_shoot_to_cloud()
	{

        foreach (world_4_common_script_lightning_cloud cloud in m_target_clouds)
        {

            if (cloud == null)
            {
                debug_velvevio.log("Cloud does not have any targets assigned.");
                continue;
            }

            // Assigned before the alignment test, so after the loop it holds the last non-null
            // target even if that one did not line up.
            m_target_cloud = cloud;

            if (Mathf.Abs(transform.position.y - cloud.transform.position.y) < 10.0f ||
                Mathf.Abs(transform.position.x - cloud.transform.position.x) < 10.0f)
		    {
                if (m_movement_paths.Count > 0 && m_tween_cloud_movement != null)
                {
                    m_tween_cloud_movement.pause();
                }
                if (m_target_cloud.m_movement_paths.Count > 0 && m_target_cloud.m_tween_cloud_movement != null)
                {
                    m_target_cloud.m_tween_cloud_movement.pause();
                }
                // Rewinding the pulse stops it at its start so the wind-up tween controls the
                // scale.
                m_scale_tween.rewind();
                m_target_cloud.m_scale_tween.rewind();
                m_face.Play("pre_attack");
                m_target_cloud.m_face.Play("pre_attack");

                Go.to(this, 0.3f, m_pre_attack_config);
                Go.to(m_target_cloud, 0.3f, m_pre_attack_config);
                is_paused = true;

			    m_cloud_state = cloud_state.PRE_ATTACK;
                m_pre_attack_timer = 0.3f;
		    }

        }

	}








	/// <summary>
	/// Spawns the bolt halfway between the two clouds and stretches it to span the gap exactly.
	/// Examples below use a gap of 300 and a bolt collider 100 wide. When both axes are within 10,
	/// the horizontal branch wins.
	/// </summary>
	protected void fire_lightning()
	{
		m_offset = new Vector3(0.0f,0.0f,0.0f);
		
		
		if (Mathf.Abs(transform.position.y - m_target_cloud.transform.position.y) < 10.0f)
		{
			if (transform.position.x < m_target_cloud.transform.position.x)
			{
				float length = Mathf.Abs(transform.position.x - m_target_cloud.transform.position.x);
				// This prefab-based ratio is replaced by the instance-based one below before use.
				float scale = length / m_lightning_prefab.transform.collider.bounds.size.x;
				
				// Half the gap puts the bolt's centre at the midpoint: 150 for a 300 gap.
				m_offset.x = ( 0.5f * length );
				
				// The bolt sits 1 unit further along z than the cloud.
				Vector3 liz_offset = new Vector3(m_offset.x,m_offset.y,m_offset.z + 1.0f);
				m_lightning = Instantiate(m_lightning_prefab, transform.position + liz_offset, Quaternion.identity) as GameObject;
				
				// 300 / 100 gives 3, so the bolt's x scale is tripled to cover the gap.
				scale = length / m_lightning.transform.collider.bounds.size.x;

				m_lightning.transform.localScale = new Vector3( m_lightning.transform.localScale.x * scale,
				                                               m_lightning.transform.localScale.y,
				                                               m_lightning.transform.localScale.z );
			}
			else 
			{
				float length = Mathf.Abs(transform.position.x - m_target_cloud.transform.position.x);
				float scale = length / m_lightning_prefab.transform.collider.bounds.size.x;
				
				m_offset.x = ( 0.5f * length );

				Vector3 liz_offset = new Vector3(m_offset.x * -1.0f, m_offset.y, m_offset.z + 1.0f);
				
				m_lightning = Instantiate(m_lightning_prefab, transform.position + liz_offset, Quaternion.identity) as GameObject;
				
				scale = length / m_lightning.transform.collider.bounds.size.x;
				
				m_lightning.transform.localScale = new Vector3( m_lightning.transform.localScale.x * scale,
				                                               m_lightning.transform.localScale.y,
				                                               m_lightning.transform.localScale.z );
			}



            

			Go.to(this.transform, 0.5f, m_attack_horizontal_config);
			Go.to(this, 0.5f, m_flash_color_config);

			Go.to(m_target_cloud.transform, 0.5f, m_attack_horizontal_config);
            Go.to(m_target_cloud, 0.5f, m_flash_color_config);

		}
		else
		{

			// Vertical case mirrors the horizontal one with y offsets; the bolt is then turned 90°
			// about z so its stretched x axis runs vertically.
			if (transform.position.y < m_target_cloud.transform.position.y)
			{
				float length = Mathf.Abs(transform.position.y - m_target_cloud.transform.position.y);
				float scale = length / m_lightning_prefab.transform.collider.bounds.size.x;				

				m_offset.y = ( 0.5f * length );

				Vector3 liz_offset = new Vector3(m_offset.x,m_offset.y,m_offset.z + 1.0f);
				m_lightning = Instantiate(m_lightning_prefab, transform.position + liz_offset, Quaternion.identity) as GameObject;				
				
				scale = length / m_lightning.transform.collider.bounds.size.x;
			
				m_lightning.transform.eulerAngles = new Vector3( m_lightning.transform.eulerAngles.x,
				                                                m_lightning.transform.eulerAngles.y,
				                                                m_lightning.transform.eulerAngles.z + 90.0f );

				m_lightning.transform.localScale = new Vector3( m_lightning.transform.localScale.x * scale, 
				                                               m_lightning.transform.localScale.y, 
				                                               m_lightning.transform.localScale.z );				
			}
			else
			{
				float length = Mathf.Abs(transform.position.y - m_target_cloud.transform.position.y);
				float scale = length / m_lightning_prefab.transform.collider.bounds.size.x;
				
				m_offset.y = ( 0.5f * length );

				Vector3 liz_offset = new Vector3(m_offset.x, m_offset.y * -1.0f, m_offset.z + 1.0f);
                m_lightning = Instantiate(m_lightning_prefab, transform.position + liz_offset, Quaternion.identity) as GameObject;
				
				scale = length / m_lightning.transform.collider.bounds.size.x;
					
				m_lightning.transform.eulerAngles = new Vector3( m_lightning.transform.eulerAngles.x,
				                                                m_lightning.transform.eulerAngles.y,
				                                                m_lightning.transform.eulerAngles.z + 90.0f );
				
				m_lightning.transform.localScale = new Vector3( m_lightning.transform.localScale.x * scale, 
				                                               m_lightning.transform.localScale.y, 
				                                               m_lightning.transform.localScale.z );		
			}

			// The vertical flash is given 0.14 s instead of the 0.5 s used for horizontal strikes.
			Go.to(this.transform, 0.5f, m_attack_vertical_config);
			Go.to(this, 0.14f, m_flash_color_config);

			
			Go.to(m_target_cloud.transform, 0.5f, m_attack_vertical_config);
            Go.to(m_target_cloud, 0.14f, m_flash_color_config);
		}

        m_face.Play("attack");
        m_target_cloud.m_face.Play("attack");


        // The thunder sound plays only when the level manager reports this cloud's position as on
        // screen.
        if (game_manager.current_level_manager.is_on_screen(transform.position))
        {
            game_manager.world_audio_script.play(channle_properties);
        }

	}


}
