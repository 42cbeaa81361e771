using UnityEngine;

public class menus_loading_script_progress_bar : MonoBehaviour
{
    // cover bar
    public Transform color_cover;
    public Transform cover_hider;

    // update
    private const float UPDATE_RATE = 0.15f;

    // distance
    private float m_number;

    // image size
    private const float IMAGE_SIZE = 468.0f;

    // scene
    private AsyncOperation m_async_scene;

    // mutliplier for number distance
    private const float DISTANCE_MULTIPLIER = 1.1f;

    private void Start()
    {
        // close skrim
        common_script_skrim.instance.deactivate();

        // find the distance
        m_number = (IMAGE_SIZE * DISTANCE_MULTIPLIER);
        cover_hider.renderer.material.color = Color.black;
        color_cover.renderer.material.color = new Color(0xa0 / (float)0xff, 0xa0 / (float)0xff, 0xa0 / (float)0xff, 1.0f);

        // use async loading
        m_async_scene = Application.LoadLevelAsync(game_manager.level_for_loading_scene);
        
        // wait until loading is done before switching.
        m_async_scene.allowSceneActivation = false;
    }

    private void Update()
    {
        if (color_cover.transform.localPosition.x < m_async_scene.progress * m_number)
        {
            // update
            color_cover.transform.localPosition = new Vector3(m_async_scene.progress * m_number, 0.0f, (0.0f));
        }

        // scene is done loading
        if (m_async_scene != null && m_async_scene.progress >= 0.9f)
        {
            // allow the transtition
            m_async_scene.allowSceneActivation = true;
        }
    }
}
