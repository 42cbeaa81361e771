/*
 * Moves this pulse sprite over 1.8 seconds to 32 units above the cannon and 5 units lower on z,
 * quadruples its scale and fades it, then destroys it.
 */
using UnityEngine;

public class world_5_common_script_ai_juan_pulse : MonoBehaviour 
{
	private tk2dSprite m_sprite_tractor_beam			= null;
	
	// Tractor Beam Pulse variables
	public float tractor_beam_alpha
	{
		// The tween library sets alpha by this property's name, so the property must stay public
		// and keep that name.
		get
		{
			return m_sprite_tractor_beam.color.a;
		}
		set
		{
			// Color is a struct, so a whole new value is assigned with only alpha changed.
			m_sprite_tractor_beam.color = new Color( m_sprite_tractor_beam.color.r, m_sprite_tractor_beam.color.g, m_sprite_tractor_beam.color.b, value);
		}
	}

	/// <summary>
	/// Start reads this without a null check, so it must be assigned before the object starts.
	/// </summary>
	public Transform m_doomed_cannon_transform			= null;

	// The Start() function
	void Start () 
	{
		m_sprite_tractor_beam = gameObject.GetComponent<tk2dSprite>();

		// Make it move outward, behind the cannon
		GoTweenConfig t_go_tween_config = new GoTweenConfig();
		t_go_tween_config.position( new Vector3( m_doomed_cannon_transform.position.x, m_doomed_cannon_transform.position.y + 32, m_doomed_cannon_transform.position.z - 5.0f ), false );
		t_go_tween_config.scale( new Vector3( transform.localScale.x * 4.0f, transform.localScale.y * 4.0f, 1.0f), false );
		// Destruction hangs off the movement tween; the fade shares the 1.8-second duration, so
		// both end together.
		t_go_tween_config.onComplete( c => { Destroy( gameObject ); } );
		Go.to( transform, 1.8f, t_go_tween_config );

		// Fade it
		Go.to( this, 1.8f, new GoTweenConfig().floatProp("tractor_beam_alpha", 0.1f, false));
	}
}
