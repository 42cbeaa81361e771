using UnityEngine;

//man there has to be a whole lot of bugs that doesn't reset time, until we fix that we're gonna use ignore_gameplay_pause in go tween
public class common_script_options_container : common_script_base_display_item 
{
	private const float OFFSET = 96.0f;

	// Use this for initialization
	void Awake()
	{
		float y = -216;

		//setup show tween config
		m_tween_config[0] = new GoTweenConfig().setEaseType( GoEaseType.BackOut );
		m_tween_config[0].localPosition( new Vector3( 0.0f, y, 0.0f ), true );
		//setup hide tween config
		m_tween_config[1] = new GoTweenConfig().setEaseType( GoEaseType.BackOut );
		m_tween_config[1].localPosition( new Vector3( 0.0f, -y, 0.0f ), true );

		if( !game_manager.is_in_game() )
		{
			show();
		}
	}

	public override void show()
	{
		GoTween tween = Go.to( transform, 0.35f, m_tween_config[0] );
		tween.m_ignore_gameplay_pause = true;
	}

	public override void hide()
	{
		GoTween tween = Go.to( transform, 0.35f, m_tween_config[1] );
		tween.m_ignore_gameplay_pause = true;
	}

}
