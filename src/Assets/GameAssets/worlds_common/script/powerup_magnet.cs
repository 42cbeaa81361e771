/*
 * Runs a timed magnet power-up attached to the player. Coins and collectibles that enter its
 * trigger go into m_objects_being_attracted with their tweens paused, and Update pulls each one in
 * until it is close enough to collect. After LIFETIME the magnet ignores new arrivals and destroys
 * itself once the dictionary is empty; OnDestroy then collects anything left and stops the looping
 * music. It also spawns bolt effects at random and ends early if the level ending event has
 * started while nothing is being pulled.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_powerup_magnet : MonoBehaviour {
    public static readonly float LIFETIME = 10.0f;
    public GameObject m_bolt_object;
    public AudioClip m_audio_clip;

    public static bool sm_active;

    private Transform m_transform;
    private Transform m_player_transform;

    /// <summary>
    /// Maps each pulled object to its lerp fraction, which starts at 0 and grows by 0.08 per
    /// second.
    /// </summary>
    private Dictionary<Transform, float> m_objects_being_attracted = new Dictionary<Transform, float>();
    private float m_timer = LIFETIME;
    worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

    void Start()
    {
        // The music starts now if no sound_player load is needed, otherwise in load_complete.
        if (GetComponent<sound_player>().using_sound) {
            GetComponent<sound_player>().load(load_complete);
        } else {
            channle_properties.audio_clip = m_audio_clip;
            channle_properties.single_channel = false;
            channle_properties.is_loop = true;
            channle_properties.is_sound_effect = false;
            channle_properties.volume = 1.0f;
            channle_properties.priority = 2;
            game_manager.world_audio_script.play_stream(channle_properties);
        }

        m_transform = transform;
        m_player_transform = game_manager.current_level_manager.player_script.transform;
        // Parented to the player so it follows them, 80 units above their origin.
        m_transform.parent = m_player_transform;
        m_transform.localPosition = new Vector3(0.0f, 80.0f, -14.1f);
        m_transform.localEulerAngles = Vector3.zero;
        m_transform.localScale = Vector3.one;

        sm_active = true;
    }

    /// <summary>
    /// Disabling the component stops Update, which freezes the countdown and the pulling while the
    /// game is paused.
    /// </summary>
    public void OnPauseGame()
    {
        enabled = false;
    }

    public void OnResumeGame()
    {
        enabled = true;
    }

    public void load_complete()
    {
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties.audio_clip = m_audio_clip;
        channle_properties.single_channel = false;
        channle_properties.is_loop = true;
        channle_properties.is_sound_effect = false;
        channle_properties.priority = 2;
        game_manager.world_audio_script.play_stream(channle_properties);
    }

	void Update ()
    {
        // When time runs out, the magnet stays alive until every pulled object has been collected
        // or has gone.
        m_timer -= Time.deltaTime;
        if (m_timer <= 0.0f) {
            m_timer = 0.0f;
            if (m_objects_being_attracted.Count == 0) {
                sm_active = false;
                Destroy(gameObject);
                return;
            }
        }

        if (m_objects_being_attracted.Count > 0) {
            // Loops over a copy, because the loop changes values in the dictionary and removes
            // keys from it.
            List<KeyValuePair<Transform, float>> enumerate_objects = new List<KeyValuePair<Transform, float>>(m_objects_being_attracted);
            // if objects are near, attract toward the box2d body
            foreach (KeyValuePair<Transform, float> item in enumerate_objects) {
                if (item.Key != null) {
                    // The fraction is applied to the object's current position each frame, so the
                    // pull speeds up: after 1 second it covers 8 percent of the remaining distance
                    // per frame.
                    float lerp_value = item.Value + Time.deltaTime * 0.08f;
                    m_objects_being_attracted[item.Key] = lerp_value;
                    Vector3 position = Vector3.Lerp(item.Key.position, m_transform.position, lerp_value);
                    // The object is collected once the next position would lie within its
                    // collider's centre-to-max-corner distance of the magnet, which is half the
                    // bounds diagonal; its fraction resets to 0 at that point.
                    if (Vector3.Distance(position, m_transform.position) > Vector3.Distance(item.Key.collider.bounds.center, item.Key.collider.bounds.max)) {
                        // lerp toward the point
                        item.Key.position = new Vector3(position.x, position.y, position.z);
                    } else {
                        m_objects_being_attracted[item.Key] = 0.0f;
                        worlds_common_collected_item coin_script = item.Key.GetComponent<worlds_common_collected_item>();
                        coin_script.collect_item();
                    }
                } else {
                    // Objects destroyed elsewhere compare equal to null in Unity and are dropped
                    // here.
                    m_objects_being_attracted.Remove(item.Key);
                }
            }
        } else if (game_manager.current_level_manager.khan_level_ending_script.has_event_started) {
            sm_active = false;
            Destroy(gameObject);
            return;
        }

        // Spawns about one bolt per ten frames, each flying toward this magnet.
        if (Random.value < 0.1f) {
            GameObject bolt_object = Instantiate(m_bolt_object, m_transform.position, Quaternion.identity) as GameObject;
            worlds_common_script_powerup_magnet_bolt script = bolt_object.GetComponent<worlds_common_script_powerup_magnet_bolt>();
            script.initialize(m_transform);
        }
    }

    void OnDestroy()
    {
        sm_active = false;
        if (game_manager.is_initialized && game_manager.world_audio_script != null) {
            collect_attracted_coins();
            if (game_manager.world_audio_script != null) {
                game_manager.world_audio_script.stop_stream(channle_properties);
            }
        }
    }
    
    public void OnTriggerEnter(Collider collision)
    {
        // New arrivals are ignored after LIFETIME, so the dictionary can empty and the magnet can
        // finish.
        if (m_timer <= 0.0f) {
            return;
        }

        if (collision.gameObject.CompareTag("coin") || collision.gameObject.CompareTag("collectible")) {
            m_objects_being_attracted.Add(collision.gameObject.transform, 0.0f);
            // Pauses the object's Go tweens so they stop moving it while Update pulls it in;
            // collect_attracted_coins plays them again.
            List<GoTween> tweens = Go.tweensWithTarget(collision.transform);
            foreach (var tween in tweens) {
                tween.pause();
            }
        }
    }
    
    public void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("coin") || collision.gameObject.CompareTag("collectible")) {
            if (m_objects_being_attracted.ContainsKey(collision.gameObject.transform)) {
                m_objects_being_attracted.Remove(collision.gameObject.transform);
            }
        }
    }

    /// <summary>
    /// Collects every remaining live coin or collectible and resumes its paused tweens.
    /// </summary>
    private void collect_attracted_coins()
    {
        if (m_objects_being_attracted.Count > 0) {
            foreach (var item in m_objects_being_attracted) {
                if (item.Key != null) {
                    if (item.Key.CompareTag("coin") || item.Key.CompareTag("collectible")) {
                        item.Key.GetComponent<worlds_common_collected_item>().collect_item();
                        List<GoTween> tweens = Go.tweensWithTarget(item.Key);
                        foreach (var tween in tweens) {
                            tween.play();
                        }
                    }
                }
            }
        }
    }
}
