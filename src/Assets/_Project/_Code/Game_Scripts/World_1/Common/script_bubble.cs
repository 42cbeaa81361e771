/*
 * A bubble spawned by a bubble machine grows from zero scale while rising 55 units over two
 * seconds, then launches. On launch it enables its colliders, gets a constant upward force and
 * starts an endless squash wobble. Start adds it to the level-ending script's bubbles_living list,
 * and pop_bubble removes it again. pop_bubble runs when called from outside, or after eight
 * seconds if no player is attached. It then plays the pop sound and animation, destroys the bubble
 * and asks the owning machine for the next one. attaching_player marks the bubble in use and
 * collects any coins inside it.
 */
using UnityEngine;

public class world_1_common_script_bubble : MonoBehaviour
{
	public world_1_common_script_bubble_machine m_bubble_machine;
	public AudioClip m_audio_clip_bubble_pop;
	
	/// <summary>
	/// Set by attaching_player; while true, life_time_expired does not pop the bubble.
	/// </summary>
	public bool m_is_in_use;
	
	private const float BUBBLE_LIFE_DURATION = 8.0f;
	/// <summary>
	/// Applied through the ConstantForce component in launch_bubble and zeroed again in pop_bubble.
	/// </summary>
	private readonly Vector3 LIFT_FORCE = new Vector3(0.0f, 700.0f, 0.0f);
	
	private FixedJoint m_fixed_joint;
	
	/// <summary>
	/// Guards pop_bubble, so a second call, for example from the lifetime timer after an external
	/// pop, does nothing.
	/// </summary>
	private bool m_popped;
	
	private tk2dSprite m_animation;
	private GoTweenConfig m_tween_config_x;
	private GoTweenConfig m_tween_config_y;
	
	private worlds_common_script_audio_manager.channel_properties channle_properties_pop = new worlds_common_script_audio_manager.channel_properties();
	
	private Transform m_soapy_reflection;
	private Transform m_glossy_shine;
	
	private float m_bubble_collider_size;
	
	private worlds_common_player player_script;

	public bool popped
	{
		get { return m_popped; }
	}
	
	public FixedJoint fixed_joint
	{
		get { return m_fixed_joint; }
	}
	
	public Transform glossy_shine
	{
		get { return m_glossy_shine; }
	}
	
	public Transform soapy_reflection
	{
		get { return m_soapy_reflection; }
	}
	
	/// <summary>
	/// The squash tweens look this property up by the name "bubble_scale", so renaming it breaks
	/// them. Reads come from the shine alone, but writes go to both child sprites so they deform
	/// together.
	/// </summary>
	public Vector3 bubble_scale
	{
		get { return m_glossy_shine.localScale; }
		
		set
		{
			m_glossy_shine.localScale = value;
			m_soapy_reflection.localScale = value;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		player_script = game_manager.current_level_manager.player_script;
		
		m_bubble_collider_size = this.GetComponent<SphereCollider>().radius;
		
		// With a sound_player the pop clip arrives later through load_complete; otherwise the
		// inspector clip is used directly.
		if(this.GetComponent<sound_player>().using_sound == true)
		{
			this.GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
		}
		else
		{
			channle_properties_pop.audio_clip = m_audio_clip_bubble_pop;
		}
		
		channle_properties_pop.single_channel = false;
		
		m_glossy_shine = transform.Find("glossy_shine");
		m_soapy_reflection = this.transform.Find("soapy_reflection");
		
		m_animation = m_soapy_reflection.GetComponent<tk2dSprite>();
		
		Invoke("life_time_expired", BUBBLE_LIFE_DURATION);
		
		// The two configs start each other from their onComplete. Each ping-pongs one axis to 0.95
		// and back (2 iterations), then hands over to the other axis, giving an endless x/y wobble
		// that stops only when pop_bubble kills tweens on this. The y config is read only when the
		// callback runs, so assigning it on the next line is fine.
		m_tween_config_x = new GoTweenConfig().vector3Prop( "bubble_scale", new Vector3( 0.95f, 1.0f, 1.0f) ).setIterations(2, GoLoopType.PingPong).onComplete(p=> { Go.to(this,0.1f,m_tween_config_y); });
		m_tween_config_y = new GoTweenConfig().vector3Prop( "bubble_scale", new Vector3( 1.0f, 0.95f, 1.0f) ).setIterations(2, GoLoopType.PingPong).onComplete(p=> { Go.to(this,0.1f,m_tween_config_x); });
		
		// The prefab's scale is zeroed by the machine, so this grows the bubble to full size while
		// it rises. This tween targets the transform, not this component, so it is cleared in
		// animation_complete rather than in pop_bubble.
		Go.to(this.transform, 2.0f, new GoTweenConfig().scale( Vector3.one ).localPosition( this.transform.localPosition + new Vector3( 0.0f, 55.0f, 0.0f ) ).setEaseType(GoEaseType.SineInOut).onComplete(p=> {
			launch_bubble();
		}));
		
		game_manager.current_level_manager.khan_level_ending_script.bubbles_living.Add(this);
	}
	
	public void load_complete()
	{
		m_audio_clip_bubble_pop = this.GetComponent<sound_player>().get_audio_clip();
		channle_properties_pop.audio_clip = m_audio_clip_bubble_pop;
	}
	
	void life_time_expired()
	{
		if(m_is_in_use == false)
		{
			pop_bubble();
		}
	}
	
	void launch_bubble()
	{
		if(m_bubble_machine != null)
			m_bubble_machine.play_particles();
		
		this.constantForce.force = LIFT_FORCE;
		this.gameObject.collider.enabled = true;
		m_soapy_reflection.collider.enabled = true;
		Go.to(this, 0.1f, m_tween_config_x);
	}
	
	public void pop_bubble()
	{
		if(m_popped == false)
		{
			game_manager.current_level_manager.khan_level_ending_script.bubbles_living.Remove(this);
			
			// The pop sound plays only when the shine sprite is on screen.
			if(m_glossy_shine.renderer.isVisible == true)
			{
				game_manager.world_audio_script.play(channle_properties_pop);
			}
			
			m_popped = true;
			
			// Stops the x/y wobble, which targets this component.
			Go.killAllTweensWithTarget(this);
			
			// Sets the shine's alpha to zero so only the pop sprite remains visible.
			m_glossy_shine.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			rigidbody.constantForce.force = Vector3.zero;
			rigidbody.collider.enabled = false;
			
			// If the player is riding this bubble, it is released before the bubble disappears.
			if(player_script.attached_bubble_script == this)
			{
				game_manager.current_level_manager.player_script.detach_from_bubble();
			}
			
			m_animation.SetSprite("world_1_common_bubble_pop");
			// The pop sprite starts at zero scale and grows to full size in 0.1 s, and its
			// completion destroys the bubble.
			m_animation.transform.localScale = Vector3.zero;
			
			Go.to(m_animation.transform, 0.1f, new GoTweenConfig().scale( Vector3.one ).onComplete(p=> {
				animation_complete();
			}));
		}
	}
	
	void animation_complete()
	{
		Go.killAllTweensWithTarget(this.transform);
		
		// The machine is asked before Destroy, so it still sees this bubble as existing and
		// retries after 0.5 s.
		if(m_bubble_machine != null)
			m_bubble_machine.generate_bubble();
		
		Destroy(this.gameObject);
	}
	
	public void attaching_player()
	{
		m_is_in_use = true;
		
		// Uses the SphereCollider radius captured in Start as the search radius around the
		// bubble's centre.
		Collider[] hitColliders = Physics.OverlapSphere( this.transform.position, m_bubble_collider_size );
		
		foreach(Collider hitCollider in hitColliders)
		{
			if(hitCollider.transform.CompareTag("coin") == true)
			{
				hitCollider.transform.GetComponent<worlds_common_collected_item>().collect_item();
			}
		}
	}
}
