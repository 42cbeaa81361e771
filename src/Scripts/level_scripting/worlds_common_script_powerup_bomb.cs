/*
 * Runs the bomb power-up: it drops from the top of the view, bounces once and explodes halfway
 * down, killing the enemies that were on screen when it spawned. Start records those enemies,
 * converts viewport heights to world y values and pushes the bomb sideways. Update compares its y
 * against those thresholds each frame. boom kills the queued enemies, breaks ice, removes coo
 * blobs and schedules fininshed, which stops the bomb's audio and destroys it. sm_active is true
 * from Start until fininshed runs or the bomb is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_powerup_bomb : MonoBehaviour
{
    public GameObject m_explosion;

	public AudioClip m_audio_clip;
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

	private Transform m_transform;
    public static bool sm_active = false;
    public static readonly float LIFETIME = 3.5f;
    /// <summary>
    /// Viewport coordinates: y 1.0 is the top of the view, 0.75 the bounce line and 0.5 the
    /// explosion line.
    /// </summary>
    private static readonly Vector3 TOP_START_POS = new Vector3(0.15f, 1.0f, 0.0f);
	private static readonly Vector3 BOUNCE_POS = new Vector3(0.15f, 0.75f, 0.0f);
	private static readonly Vector3 EXPLODE_POS = new Vector3(0.15f, 0.5f, 0.0f);
	private static readonly float HORIZONTAL_FORCE = 600000.0f;
	private static readonly float VERTICAL_FORCE = 900000.0f;
    private static readonly float BOOM_TIMER = 2.0f;
	private int m_bounce;
	private bool exploded;
	/// <summary>
	/// World-space y values of BOUNCE_POS and EXPLODE_POS, computed once in Start, so later camera
	/// movement does not shift them.
	/// </summary>
	private float m_bounce_pos;
	private float m_explode_pos;
    private float m_force_ratio;
    private List<worlds_common_ai_enemy> m_enemies_to_kill;

	void Start()
    {
		// Load Audio.
		if (GetComponent<sound_player>().using_sound)
		{
            GetComponent<sound_player>().load(load_complete);
		}
		else
		{
			channle_properties.audio_clip = m_audio_clip;
			channle_properties.single_channel = false;
			channle_properties.is_loop = true;
			channle_properties.is_sound_effect = false;
			channle_properties.volume = 1.0f;
			channle_properties.priority = 2;
			game_manager.world_audio_script.play_stream(channle_properties, false);
		}

		m_bounce_pos = common_script_camera.instance.camera.ViewportToWorldPoint(BOUNCE_POS).y;
		m_explode_pos = common_script_camera.instance.camera.ViewportToWorldPoint(EXPLODE_POS).y;

		// force should be reduced on stretched screens 
		if (common_script_camera.instance.camera.aspect < 0.75f)
		{
			// Narrow screens scale the sideways push: an aspect of 0.6 gives a ratio of 0.8, so
			// the starting force is 480000.
			m_force_ratio = common_script_camera.instance.camera.aspect / 0.75f;
		}
        else
        {
            m_force_ratio = 1.0f;
        }

		m_enemies_to_kill = new List<worlds_common_ai_enemy>();
		

		// sets up a list of acctive on screen enemies
		// the enemies have to be:
		// 1: not null
		// 2: on screen
		// 3: enable
		// 4: active
		// 5: still alive or not in the death state
		worlds_common_ai_enemy[] enemies_on_screen = FindObjectsOfType(typeof(worlds_common_ai_enemy)) as worlds_common_ai_enemy[];
		// The target list is fixed here; enemies that appear after the bomb spawns are not killed
		// by it.
		foreach(worlds_common_ai_enemy enemy in enemies_on_screen)
		{
			if(enemy != null &&
			   enemy.enabled &&
			   enemy.is_active &&
			   enemy.m_is_onscreen && 
			   enemy.current_state != worlds_common_ai_enemy.enemy_state.DEATH)
			{
				m_enemies_to_kill.Add(enemy);
			}
		}

		m_transform = transform;
		m_transform.position = common_script_camera.instance.camera.ViewportToWorldPoint(TOP_START_POS) + new Vector3(0.0f, 0.0f, 90.0f);
        rigidbody.AddForce(new Vector3(HORIZONTAL_FORCE * m_force_ratio, 0.0f, 0.0f));
		exploded = false;
        sm_active = true;
	}

	public void load_complete()
	{
        // Load Audio.
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties.audio_clip = m_audio_clip;
        channle_properties.single_channel = false;
		channle_properties.is_sound_effect = true;
		game_manager.world_audio_script.play_stream(channle_properties, false);
	}
	
	// Update is called once per frame
	void Update()
    {
        // After boom, Update does nothing while the two-second fininshed timer runs.
        if (exploded)
        {
            return;
        }

        // The explode check comes first, so a bomb already below the explosion line explodes
        // without bouncing.
        if (m_transform.position.y <= m_explode_pos)
        {
            boom();
        }
        else if (m_transform.position.y <= m_bounce_pos && m_bounce == 0)
        {
            // Single bounce: m_bounce goes from 0 to 1 and is never reset, and velocity is cleared
            // first so the upward force does not fight the fall.
            rigidbody.velocity = Vector3.zero;
            rigidbody.AddForce(new Vector3(HORIZONTAL_FORCE, VERTICAL_FORCE, 0.0f));
            ++m_bounce;
        }
	}

	private void boom()
	{
        // Turn on trigger to kill enemies
        collider.enabled = true;
        GameObject boom = Instantiate(m_explosion, m_transform.position, Quaternion.identity) as GameObject;
        boom.transform.position = new Vector3(boom.transform.position.x, boom.transform.position.y, -40.0f);

		gameObject.GetComponent<MeshRenderer>().enabled = false;
		Destroy(m_transform.FindChild("InnerFlame").gameObject);
		Destroy(m_transform.FindChild("worlds_common_particles_cannon_fuse_flame").gameObject);

		// kills any enemy that has been queued up
		foreach(worlds_common_ai_enemy enemy in m_enemies_to_kill)
		{
			// Enemies destroyed since Start compare equal to null in Unity and are skipped.
			if(enemy != null)
			{
				enemy.attempt_death_sequence();
			}
		}

		// Is it W3? update the ice.
		world_3_common_script_ice_block ice_script = FindObjectOfType(typeof(world_3_common_script_ice_block)) as world_3_common_script_ice_block;
		if(ice_script != null)
		{
			ice_script.break_ice(true);
		}

		// Is it W5? remove the poisons. just destroy them
		world_5_common_script_ai_coo_blob[] poison_script = FindObjectsOfType(typeof(world_5_common_script_ai_coo_blob)) as world_5_common_script_ai_coo_blob[];
		foreach (world_5_common_script_ai_coo_blob poison in poison_script)
		{
			Destroy(poison.gameObject);
		}

        exploded = true;

        // Invoke looks the method up by name, so the string must match fininshed exactly.
        Invoke("fininshed", BOOM_TIMER);
	}

	private void fininshed()
	{
		game_manager.world_audio_script.stop_stream(channle_properties);
        sm_active = false;
		Destroy(gameObject);
	}

    void OnDestroy()
    {
        // Clears the flag when the bomb is destroyed by any path.
        sm_active = false;
    }

	void OnTriggerEnter(Collider collider_info)
    {
		// Only objects tagged breakable are smashed; boom enables the collider that raises these
		// trigger events.
		if (collider_info.gameObject.CompareTag("breakable"))
		{
			collider_info.gameObject.GetComponent<worlds_common_block_breakable>().smash_block();
		}
	}
}
