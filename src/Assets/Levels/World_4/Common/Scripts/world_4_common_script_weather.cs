/*
 * Drifts a cloud sprite across the gameplay camera view in an endless loop. Start moves the
 * cloud's parent under the camera, converts viewport heights 0.33 and 0.8 to world y, and waits a
 * random 0–30 s. Each start_weather pass then picks a side, size and height and tweens the cloud
 * across in 10 s, and finished_weather schedules the next pass 1.5–7 s later.
 */
using UnityEngine;

public class world_4_common_script_weather_cloud : MonoBehaviour {

    private float m_top_range;
    private float m_bottom_range;

    private GoTween m_scale_tween;
    private float TWEEN_TIME = 10.0f;

    void Start(){
        transform.parent.parent = game_manager.current_level_manager.gameplay_camera_object.transform;
        m_top_range = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0, 0.8f, 0)).y;
        m_bottom_range = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0, 0.33f, 0)).y;
        Invoke("start_weather", Random.Range(0.0f, 30.0f));
    }

    public void start_weather(){
        // This is a coin flip, and -1 sends the cloud from right to left, mirroring it by negating
        // the x scale.
        int random_side = Random.Range (0, 1000) < 500 ? 1 : -1;
        float y_start = common_script_camera.instance.camera.transform.position.y;
        float y_end = Random.Range(m_bottom_range, m_top_range) + transform.parent.localPosition.y;

        float start_x;
        float end_x;

        float random_scale = Random.Range (0.2f, 1.0f);
        if (random_side == -1) {
            start_x = (game_manager.GAME_WIDTH) + 80.0f;
            end_x = -80.0f;
            transform.localScale = new Vector3(-random_scale, random_scale, 1);
        } else {
            start_x = -80.0f;
            end_x = (game_manager.GAME_WIDTH) + 80.0f;
            transform.localScale = new Vector3(random_scale, random_scale, 1);
        }

        transform.position = new Vector3 (start_x, y_start + y_end, -1f);
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        // Alpha tracks size because random_scale already lies in 0.2–1, so a 0.3 cloud is drawn at
        // 30% opacity.
        sprite.color =  new Color(sprite.color.r,sprite.color.g,sprite.color.b, Mathf.Clamp(random_scale, 0.2f, 1));
        GoTweenConfig config = new GoTweenConfig().position(new Vector3(end_x, transform.position.y, -1f)).onComplete(c => {finished_weather();});
        Go.to (transform, TWEEN_TIME, config);
    }

    void finished_weather(){
        Invoke ("start_weather", Random.Range (1.5f, 7.0f));
    }
}
