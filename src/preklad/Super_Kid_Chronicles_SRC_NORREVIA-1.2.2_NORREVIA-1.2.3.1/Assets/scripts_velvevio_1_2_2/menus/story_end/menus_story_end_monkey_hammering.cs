/*
 * Animates a hammer that loops forever once start_hammering is called. It swings down to z 380,
 * flashes a smash effect white, plays a smash sound, then swings back to 260 while the flash
 * fades. The up tween's completion starts the next down swing. The tween configs are built in
 * Start, so start_hammering must come after it.
 */
using UnityEngine;

public class menus_story_end_monkey_hammering : MonoBehaviour 
{
	private GoTweenConfig m_tween_config_down;
	private GoTweenConfig m_tween_config_up;
	private GoTweenConfig m_tween_config_smash_fade;

	public Transform smash_effect;
	public AudioClip hammer_smash_audio;

	private Color m_smash_color;

	private worlds_common_script_audio_manager.channel_properties channel_hammer_smash = new worlds_common_script_audio_manager.channel_properties();

	public float alpha
	{
		get { return smash_effect.renderer.material.color.a; }
		set
		{
			// The setter reuses the color captured in Start. After the white flash, the fade
			// therefore returns to the original tint with falling alpha.
			m_smash_color.a = value;
			smash_effect.renderer.material.color = m_smash_color;
		}
	}

	// Use this for initialization
	private void Start()
	{
		this.channel_hammer_smash.audio_clip = this.hammer_smash_audio;

		if(GetComponent<sound_player>().using_sound)
		{
			GetComponent<sound_player>().load(this.finished_loading);
		}
		
		// The color is saved before the effect is made invisible, so its tint can be restored when
		// alpha is set later.
		m_smash_color = smash_effect.renderer.material.color;
		smash_effect.renderer.material.color = new Color(smash_effect.renderer.material.color.r, smash_effect.renderer.material.color.g, smash_effect.renderer.material.color.b, 0.0f);

        m_tween_config_up = new GoTweenConfig();
        m_tween_config_down = new GoTweenConfig();
        m_tween_config_smash_fade = new GoTweenConfig();

        m_tween_config_up.localRotation(new Vector3(0, 0, 260)).setEaseType(GoEaseType.SineOut);
		m_tween_config_down.localRotation(new Vector3(0, 0, 380)).setEaseType(GoEaseType.SineIn);

		m_tween_config_smash_fade.floatProp("alpha", 0.0f);

		m_tween_config_up.onComplete((_) =>
            {
				Go.to(transform, 0.30f, m_tween_config_down);
			});

		m_tween_config_down.onComplete((_) =>
            {
				smash_effect.renderer.material.color = Color.white;
                game_manager.world_audio_script.play(this.channel_hammer_smash);

                Go.to(transform, 0.30f, m_tween_config_up);
                Go.to(this, 0.28f, m_tween_config_smash_fade);
			});
	}

	private void finished_loading()
	{
		this.channel_hammer_smash.audio_clip = GetComponent<sound_player>().get_audio_clip();
	}

    public void start_hammering()
    {
        Go.killAllTweensWithTarget(transform);
        Go.to(transform, 0.30f, m_tween_config_down);
    }
}
