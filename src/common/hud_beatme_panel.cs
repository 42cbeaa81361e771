/*
 * Slides in a short-lived panel that shows another player's profile and level score, then removes
 * it. initialize fills the panel, hooks up its button, starts it off screen at x -800 and tweens
 * it in to x -150. After five seconds, or on a button press, fly_out tweens it back to -800 and
 * calls done one second later.
 */
using UnityEngine;
using Prime31;

public class worlds_common_hud_beatme_panel : MonoBehaviour
{
	public tk2dSprite m_active_skin_sprite;
	public tk2dTextMesh m_score_value;
	public tk2dTextMesh m_profile_name;
	public GameObject m_profile_picture;
	public tk2dSprite m_profile_picture_frame;
	public GameObject m_profile_default_icon;
	
	private tk2dButton m_button;
	
	public menu_world_select_map_script_profile_list_panel m_profile_script;

    private float m_total_num_stars = 0;
    private menu_world_select_map_script_scrolling_profile_widget m_profile_window_script;
    
    private GoEaseType ease_type_in = GoEaseType.ElasticInOut;
    private GoEaseType ease_type_out = GoEaseType.BackInOut;
	
	public void initialize(player_info db_info) 
	{	
		//if no target is provided just delete yourself
		if(db_info.user_id == "-")
		{
			// A user id of "-" ends the panel at once, before the button is hooked up or any tween
			// starts.
			done();
			return;
		}
		
		// The label is optional. Without a beatme_label child or its text mesh, the text is simply
		// left unset.
		Transform beatme_label = transform.FindChild("beatme_label");
		if(beatme_label != null)
		{
			tk2dTextMesh beatme = beatme_label.gameObject.GetComponent<tk2dTextMesh>();
			if(beatme != null)
			{
				beatme.text = locale.BEAT_ME;
				beatme.Commit();
			}
		}
		
		//register for button call back
		m_button = transform.GetComponent<tk2dButton>();
		m_button.targetObject = gameObject;
		m_button.ButtonPressedEvent += handle_pressed_event;
		
		//first set position off the screen
		this.transform.localPosition = new Vector3(-800,140,0);
		
		//initialize the widget with target data
		m_profile_script.initialize(db_info.user_id, 0, db_info.m_level_score, db_info.m_costume);
        m_profile_script.show_rank(false);
		
		//tween the panel in
		Go.to( this.gameObject.transform, 1.0f, new GoTweenConfig().localPosition(new Vector3(-150,140,0)).setEaseType(ease_type_in) );
		
		//kill me after a while
		Invoke("fly_out", 5.0f);
	}
	
	private void fly_out()
	{
		//tween the panel out
		Go.to( this.gameObject.transform, 0.75f, new GoTweenConfig().localPosition(new Vector3(-800,140,0)).setEaseType(ease_type_out) );
		
		Invoke("done", 1.0f);
	}
	
	public void done()
	{
		// Tweens on the transform are stopped before Destroy, so none keeps driving the destroyed
		// object.
		Go.killAllTweensWithTarget(this.gameObject.transform);
		Destroy(this.gameObject);
	}
	
	private void handle_pressed_event(tk2dButton source)
	{
		fly_out();
	}
}
