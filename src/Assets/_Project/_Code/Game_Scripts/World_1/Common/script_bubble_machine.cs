/*
 * A bubble dispenser that stays idle until an "obj_act" collider enters its trigger. It then plays
 * its animation, turns on particle emission, starts its tail swinging and schedules
 * generate_bubble after 0.5 s. generate_bubble keeps at most one bubble alive: it spawns one 80
 * units above, links the bubble back to this machine, plays the spawn sound and squashes the
 * machine. The bubble calls play_particles when it launches and generate_bubble after it pops,
 * which keeps the cycle going. Update mutes or restores a playing sound as the machine leaves or
 * enters the screen.
 */
using UnityEngine;

public class world_1_common_script_bubble_machine : MonoBehaviour
{
	public GameObject m_prefab_bubble;
	public AudioClip m_audio_clip;
	
	private GameObject m_bubble;
	
	private tk2dAnimatedSprite m_animation;
	private ParticleSystem m_particles_bubbles;
	private Transform m_tail;
	
	private GoTweenConfig[] m_tween_config_squash = new GoTweenConfig[2];
	private GoTweenConfig[] m_tween_config_tail = new GoTweenConfig[2];
	
	private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	
	// Use this for initialization
	void Start () 
	{
		// Disabled so Update does not run and generate_bubble does nothing until a trigger
		// activates the machine.
		this.enabled = false;

		if(this.GetComponent<sound_player>().using_sound == true)
		{
			this.GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
		}
		else
		{
			channle_properties.audio_clip = m_audio_clip;
		}
		
		channle_properties.single_channel = true;
		
		// Changes the prefab itself, so every bubble starts with zero x/y scale, no lift and its
		// child collider off. The bubble script turns these on when it launches.
		m_prefab_bubble.transform.localScale = new Vector3( 0.0f, 0.0f, 1.0f );
		m_prefab_bubble.constantForce.force = Vector3.zero;
		m_prefab_bubble.transform.GetChild(0).collider.enabled = false;
		
		m_animation = this.GetComponent<tk2dAnimatedSprite>();
		
		m_particles_bubbles = transform.parent.FindChild("bubbles").GetComponent<ParticleSystem>();
		m_particles_bubbles.enableEmission = false;
		
		m_tail = transform.parent.FindChild("tail");
		
		// The two tail configs start each other, swinging the tail between +20 and -20 degrees,
		// one second per swing.
		m_tween_config_tail[0] = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).localRotation( new Vector3( 0.0f, 0.0f, 20.0f ) ).onComplete(p=> {
			Go.to(m_tail, 1.0f, m_tween_config_tail[1]);
		});
		m_tween_config_tail[1] = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).localRotation( new Vector3( 0.0f, 0.0f, -20.0f )  ).onComplete(p=> {
			Go.to(m_tail, 1.0f, m_tween_config_tail[0]);
		});

		m_tween_config_squash[0] = new GoTweenConfig().scale( Vector3.one ).setEaseType(GoEaseType.BounceOut);
		// The squash goes to (1.2, 0.85) over 2 s, then bounces back to normal scale over 0.5 s.
		m_tween_config_squash[1] = new GoTweenConfig().scale( new Vector3( 1.2f, 0.85f, 1.0f ) ).onComplete(p=> { Go.to(this.transform, 0.5f, m_tween_config_squash[0]); });
	}
	
	public void load_complete()
	{
		m_audio_clip = this.GetComponent<sound_player>().get_audio_clip();
		channle_properties.audio_clip = m_audio_clip;
	}
	
	public void generate_bubble()
	{
		if( this.enabled == true && game_manager.current_level_manager.khan_level_ending_script.has_event_started == false )
		{
			// Unity reports a destroyed object as null. A bubble that calls this just before its
			// own Destroy is still present, so the call retries after 0.5 s and spawns on that
			// retry.
			if(m_bubble == null)
			{
				if(game_manager.current_level_manager.is_on_screen(this.transform.position, 0.0f) == true)
				{
					// The sound still plays off screen, but at zero volume.
					channle_properties.volume = 1.0f;
				}
				else
				{
					channle_properties.volume = 0.0f;
				}
				
				game_manager.world_audio_script.play(channle_properties);
				
				// Emission is stopped while the new bubble rises and resumes when the bubble calls
				// play_particles at launch.
				m_particles_bubbles.Stop();
				
				m_bubble = Instantiate(m_prefab_bubble, this.transform.position + new Vector3( 0.0f, 80.0f, 0.0f ), Quaternion.identity) as GameObject;
				m_bubble.GetComponent<world_1_common_script_bubble>().m_bubble_machine = this;
				
				Go.to(this.transform, 2.0f, m_tween_config_squash[1]);
			}
			else
			{
				Invoke("generate_bubble", 0.5f);
			}
		}
	}
	
	void Update()
	{
		if( game_manager.get_is_audio_sfx_enabled() == true && game_manager.current_level_manager.is_on_screen(this.transform.position, 0.0f) == true )
		{
			// Only a volume of exactly float.MinValue matches here, and only the branch below sets
			// that value. This is how a sound muted by leaving the screen is recognised.
			if(channle_properties.volume <= float.MinValue && game_manager.world_audio_script.is_playing(channle_properties) == true)
			{
				channle_properties.volume = 1.0f;
				game_manager.world_audio_script.set_audio_clip_volume(channle_properties);
			}
		}
		else if( game_manager.get_is_audio_sfx_enabled() == true && channle_properties.volume == 1.0f && game_manager.world_audio_script.is_playing(channle_properties) == true )
		{
			channle_properties.volume = float.MinValue;
			game_manager.world_audio_script.set_audio_clip_volume(channle_properties);
		}
	}
	
	public void play_particles()
	{
		m_particles_bubbles.Play();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("obj_act") == true)
		{
			this.enabled = true;
			m_animation.Play();
			m_particles_bubbles.enableEmission = true;
			Go.to(m_tail, 1.0f, m_tween_config_tail[0]);
			
			Invoke("generate_bubble", 0.5f);
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		// Leaving the trigger deactivates the machine only if it is not currently rendered.
		if(collider.CompareTag("obj_act") == true && this.gameObject.renderer.isVisible == false)
		{
			this.enabled = false;
			m_animation.Stop();
			m_particles_bubbles.enableEmission = false;
			
			Go.killAllTweensWithTarget(this);
			Go.killAllTweensWithTarget(m_tail);
		}
	}
}
