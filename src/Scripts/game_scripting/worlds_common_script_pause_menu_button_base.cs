/*
 * Base for pause menu buttons: Awake records the starting local position, and subclasses implement
 * show and hide, with two tween config slots.
 */
using UnityEngine;

public abstract class worlds_common_script_pause_menu_button_base : MonoBehaviour
{
    // animation configs
    protected GoTweenConfig[] m_tween_config = new GoTweenConfig[2];

    protected Vector3 m_start_local_position;

    private void Awake()
    {
        m_start_local_position = transform.localPosition;
    }

    public abstract void show();

    public abstract void hide();
}
