using UnityEngine;
using System.Collections;
using System;

public class worlds_common_script_pause_menu : MonoBehaviour
{
    public Transform m_skrim_primitive;
    public GameObject m_mask_object;
    public GameObject m_settings_menu;

    private MeshRenderer m_skrim_renderer;
    private GameObject m_menu;

    // go tween config
    private GoTweenConfig m_fade_start_tween_config;
    private GoTweenConfig m_fade_end_tween_config;

    // go tween event listener
    public Action fade_end_delegate;

    // get set variables
    public bool m_paused
    {
        // Set true only by pause and false by Awake and resume.
        get;
        set;
    }

    private void Awake()
    {
        common_unused.unused(m_fade_end_tween_config);

        // set the position
        m_skrim_primitive.localPosition = new Vector3(0.0f, 512.0f, 45.0f);

        // setup the pause skrim and it's property
        m_skrim_renderer = m_skrim_primitive.GetComponent<MeshRenderer>();
        // new Color() has every channel at zero, so the skrim starts fully transparent as well as
        // hidden.
        m_skrim_renderer.renderer.material.color = new Color();
        m_skrim_renderer.enabled = false;

        m_fade_end_tween_config = new GoTweenConfig()
            .materialColor(Color.clear, GoMaterialColorType.Color, false)
            .onComplete(c => fade_end_complete());

		// make sure it is set to false
		m_paused = false;
    }

    // this script can be called multiple ways
    public void pause(bool scrolling_widgets = true)
    {
		worlds_common_player player = game_manager.current_level_manager.player_script;

        // Pause is refused when the player is dead, at the end, or not listening for input, and
        // also while inside a cannon tagged final_cannon.
        if (
            player.get_player_state() != worlds_common_player.player_state.DEAD &&
            player.get_player_state() != worlds_common_player.player_state.AT_END &&
            player.m_is_listening_for_input
            )
        {
            if (
                !(
                    player.get_player_state() == worlds_common_player.player_state.IN_CANNON 
                    && player.attached_cannon.CompareTag("final_cannon")
                 )
                )
            {
                // set pause flag
                m_paused = true;

                // Input listening is switched off below, so a repeated pause call fails the check
                // above until input is restored.
                game_manager.pause_game_play();

                // stop the user from hitting the screen any longer
				game_manager.current_level_manager.player_script.m_is_listening_for_input = false;

				// pause the music
				game_manager.world_audio_script.pause_all_audio();

                game_manager.current_level_manager.hud_pause_button_script.disable();

                // use local positions
                place_panel(scrolling_widgets);
            }
        }
    }

    /// <summary>
    /// The menu is centred on the middle of the camera viewport at a fixed z of -150. The reference
    /// is kept so resume can destroy it.
    /// </summary>
    private void place_panel(bool scrolling_widgets = true)
    {
        // enable camera skrim over everything else
        common_script_skrim.instance.activate();

        // get camera world position
        Vector3 camera_world_position = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));

        // instantiate the pop up and center it
        m_menu = Instantiate(m_settings_menu, new Vector3(camera_world_position.x, camera_world_position.y, -150.0f), Quaternion.identity) as GameObject;
    }

    public void resume(Action new_fade_delegate = null)
    {
		// update flag
		m_paused = false;

		// kill pop up menu
        if (m_menu != null)
        {
            Destroy(m_menu);
        }

        // hide camera skrim from current position
        common_script_skrim.instance.deactivate();

        // enable pause buton
        game_manager.current_level_manager.hud_pause_button_script.enable();

        // Replaced on every resume; passing nothing clears any earlier delegate.
        fade_end_delegate = new_fade_delegate;

        // Called directly rather than from a tween, so unpausing happens immediately.
        fade_end_complete();
    }

    private void fade_end_complete()
    {
        // Only NullReferenceException is caught and its Data logged. Steps after the throwing line
        // are skipped, and other exceptions propagate.
        try
        {
            // resume the music
            game_manager.current_level_manager.unpause();

            // turn renderer off to save on drawing of the screen
            m_skrim_renderer.enabled = false;

            // All Go tweens, not only this menu's, are killed before the delegate runs, and only
            // when a delegate is set.
            if (fade_end_delegate != null)
            {
                Go.killAllTweens();
                fade_end_delegate();
            }
        }
        // Log any exceptions
        catch (NullReferenceException exception)
        {
            foreach (System.Collections.DictionaryEntry de in exception.Data)
            {
                debug_velvevio.log("Key: " + de.Key.ToString() + "\nValue: " + de.Value.ToString());
            }
        }
    }
}
