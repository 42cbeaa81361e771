/*
 * Runs a timed auto-pilot power-up that carries the player from cannon to cannon up the level.
 * Start starts the music, snapshots the cannon list, turns off some cannon collisions, sets the
 * player blinking and calls start_aim. Each hop runs in order: start_aim picks a higher cannon and
 * turns the barrel, draw_line draws a guide and waits for try_to_auto_pilot, launch_player flies
 * the player over, and end_launch attaches it. Update then restarts start_aim once the player is
 * back in a cannon. After LIFETIME seconds, outside a launch, the object destroys itself and
 * end_power_up restores collisions, pivot, trail and audio.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class worlds_common_auto_pilot : MonoBehaviour {
  private const float DISTANCE_CHUNK = 192f;
  private const float TIME_PER_CHUNK = 0.099f;
  private const float PLAYER_FADE_AMOUNT = 0.4f;
  private const float DISTANCE_BETWEEN_SEGMENTS = 48f;
  private static readonly Vector3 PLAYER_LAUNCH_OFFSET = new Vector3(0f, 0f, -40f);

  // Public Variables
  public AudioClip m_audio_clip;
  public GameObject m_line_segment_object;
  public GameObject m_bullseye_object;

  // Private Variables
  private Transform m_player_transform;
  private tk2dSprite m_player_sprite;
  private worlds_common_cannon m_current_cannon_script;
  private worlds_common_player m_player_script;
  private int m_next_index;
  private Transform m_bullseye;
  /// <summary>
  /// Flight time for the launch tween. start_aim sets it from the distance to the target, so the
  /// 0.2 default is replaced before any launch.
  /// </summary>
  private float m_tween_duration = 0.2f;
  /// <summary>
  /// Backups are filled only when start_aim detaches a cannon from an "objects" parent, and both
  /// end_launch and end_power_up put the cannon back from them.
  /// </summary>
  private Transform m_cannon_parent_backup;
  private Vector3 m_cannon_position_backup;
  private bool m_application_quit;
  private enum states {
    starting,
    aiming,
    waiting_for_launch,
    launching,
    waiting_for_attach,
    ending
  }
  private states auto_pilot_state;
  /// <summary>
  /// Set by try_to_auto_pilot(true) and consumed by the next draw_line, which then launches without
  /// waiting.
  /// </summary>
  private bool m_autocannon_mode;
  private GoTween m_aim_tween;
  private worlds_common_cannon[] m_cannon_scripts;
  /// <summary>
  /// Holds one guide line per hop. end_launch freezes the newest, and end_power_up destroys them on
  /// its restoring branch before clearing the list.
  /// </summary>
  private List<worlds_common_auto_pilot_line> m_all_lines = new List<worlds_common_auto_pilot_line>();
  private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
  public static bool sm_active = false;

  /// <summary>
  /// Start's blink tween reaches this property by its name string, so renaming it breaks the blink.
  /// The getter always returns opaque white instead of reading the sprite.
  /// </summary>
  public Color m_player_sprite_color {
    get {
      return Color.white;
    }
    set {
      m_player_sprite.color = value;
    }
  }

  /// <summary>
  /// Update counts m_timer down from this value every frame.
  /// </summary>
  public static readonly float LIFETIME = 4f;
  private float m_timer = LIFETIME;

  void Start () {
    m_application_quit = false;
    // With a sound_player in use, the stream starts only once load_complete hands over the clip.
    // Otherwise the assigned clip plays at once as a looping single-channel stream.
    if (GetComponent<sound_player>().using_sound) {
      GetComponent<sound_player>().load(load_complete);
    } else {
      channle_properties.audio_clip = m_audio_clip;
      channle_properties.single_channel = true;
      channle_properties.is_sound_effect = false;
      channle_properties.is_loop = true;
      channle_properties.volume = 1.0f;
      channle_properties.priority = 2;
      game_manager.world_audio_script.play_stream(channle_properties);
    }
    
    // This array is a snapshot of all_cannons. The code indexes both with the same indices, so
    // they must stay in the same order.
    m_cannon_scripts = new worlds_common_cannon[game_manager.current_level_manager.all_cannons.Count];
		game_manager.current_level_manager.all_cannons.CopyTo(m_cannon_scripts);

    m_player_transform = game_manager.current_level_manager.player_object.transform;
    m_player_script = m_player_transform.GetComponent<worlds_common_player>();
    m_player_sprite = m_player_transform.GetComponent<tk2dSprite>();
    
    // These cannon-layer collisions stay off for the whole power-up and are switched back on in
    // end_power_up. The features layer is left colliding.
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.default_interactable, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.features, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.pedals, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.platform_wall, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.bg_platform_wall, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.@object, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.water, true);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.pallete, true);
    m_player_transform.GetComponent<worlds_common_player>().change_trail(worlds_common_player.flight_trail_id.POWER_UP_1, 0f, 0f, 0f);

    // The player's alpha ping-pongs toward zero with no end (iterations -1), 0.15 s per swing
    // after a 0.5 s delay.
    GoTweenConfig sprite_blink = new GoTweenConfig();
    sprite_blink.colorProp("m_player_sprite_color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
    sprite_blink.setDelay(0.5f);
    sprite_blink.setIterations(-1, GoLoopType.PingPong);
    sprite_blink.onComplete(tween_completed_callback => {m_player_sprite_color = new Color(1f, 1f, 1f, 1f);});
    Go.to(this, 0.15f, sprite_blink);

    // While sm_active is true, end_power_up skips its pivot, trail and line restore.
    sm_active = true;
    start_aim();
  }
  
  void Update () {
    // check whether the ball is already attached to a new cannon
    m_timer -= Time.deltaTime;
    // When time runs out, a launch in flight is allowed to finish: the method just returns each
    // frame until end_launch changes the state. sm_active is cleared before Destroy so that
    // OnDestroy's end_power_up takes its restoring branch.
    if (m_timer <= 0f) { // for cannon that haven't been destoryed.
      if (auto_pilot_state != states.launching) {
        // failsafe!
        sm_active = false;
        Destroy(gameObject);
      }
      
      return;
    }
    // This chains the hops: end_launch leaves the state at waiting_for_attach, and the next aim
    // starts only once the player reports being in a cannon.
    if (auto_pilot_state == states.waiting_for_attach && (m_player_script.get_player_state() == worlds_common_player.player_state.IN_CANNON)) {
      start_aim();
    }
    // update the angle of the pivot
    if (auto_pilot_state == states.waiting_for_launch || auto_pilot_state == states.launching) {
      Transform m_current_cannon_transform = m_current_cannon_script.barrel_pivot_transform;      
      float delta_y = game_manager.current_level_manager.all_cannons[m_next_index].transform.position.y - m_current_cannon_script.transform.position.y;
      float delta_x = game_manager.current_level_manager.all_cannons[m_next_index].transform.position.x - m_current_cannon_script.transform.position.x;
      float hypotenuse = Mathf.Sqrt(Mathf.Pow(delta_y, 2) + Mathf.Pow(delta_x, 2));
      float angle = Mathf.Asin(delta_x / hypotenuse) * Mathf.Rad2Deg;
      angle *= -1; // increasing from right to left
      m_current_cannon_transform.eulerAngles = new Vector3(0.0f, 0.0f, angle);
    }
  }

  void OnDestroy () {
    // During application shutdown OnApplicationQuit has set the flag, so no restore work is done.
    if (!m_application_quit) {
      end_power_up();
    }
    sm_active = false;
  }

  public void load_complete () {
    m_audio_clip = GetComponent<sound_player>().get_audio_clip();
    channle_properties.audio_clip = m_audio_clip;
    // Unlike Start's direct path, this clip plays with single_channel false and with no loop flag
    // set here.
    channle_properties.single_channel = false;
    channle_properties.is_sound_effect = false;
    channle_properties.volume = 1.0f;
    channle_properties.priority = 2;
    game_manager.world_audio_script.play_stream(channle_properties);
  }

  /// <summary>
  /// Begins a hop from whatever cannon the player is attached to. It either ends the power-up or
  /// tweens the barrel and hands off to draw_line.
  /// </summary>
  private void start_aim() {
    // rotate pivot till player faces the next cannon
    auto_pilot_state = states.aiming;
    m_current_cannon_script = m_player_script.attached_cannon;
    // The matching restore_pivot_angle runs in end_launch or end_power_up.
    m_current_cannon_script.prepare_restore_for_pivot_angle();
    
    int current_index = game_manager.current_level_manager.all_cannons.IndexOf(m_current_cannon_script);
    m_next_index = current_index + 1;

    // Fail safe -- if auto cannon is trying to attach to the back of the non existing cannon which are the last ones
    if (m_next_index == m_cannon_scripts.Length || m_cannon_scripts[m_next_index] == null || m_cannon_scripts[current_index].CompareTag("final_cannon")) {
      end_power_up();
      return;
    }

    // Skip cannons that are too close to the currently attached cannon
    while (m_next_index < m_cannon_scripts.Length && m_cannon_scripts[m_next_index].transform.position.y - m_cannon_scripts[current_index].transform.position.y < 10) {
      ++m_next_index;
    }
    if (m_next_index == m_cannon_scripts.Length) {
      end_power_up();
      return;
    }

    game_manager.current_level_manager.player_script.is_auto_pilot_on = true;
    m_current_cannon_script.stop_rotating();

    // A cannon under an "objects" parent is detached and its tweens are killed, so it holds still
    // while aimed and flown from. Its parent and local position are saved first so they can be
    // restored.
    if (m_current_cannon_script.transform.parent != null && m_current_cannon_script.transform.parent.name.StartsWith("objects")) {
      m_cannon_position_backup = m_current_cannon_script.transform.localPosition;
      m_cannon_parent_backup = m_current_cannon_script.transform.parent;
      m_current_cannon_script.transform.parent = null;
      Go.killAllTweensWithTarget(m_current_cannon_script.transform);
    } else {
      m_cannon_parent_backup = null;
    }
    
    // The target marker is parented to the target cannon and moved 1 unit along its local -z.
    // end_launch or end_power_up destroys it.
    m_bullseye = ((GameObject) Instantiate(m_bullseye_object, game_manager.current_level_manager.all_cannons[m_next_index].transform.position, Quaternion.identity)).transform;
    m_bullseye.parent = game_manager.current_level_manager.all_cannons[m_next_index].transform;
    m_bullseye.localPosition -= new Vector3(0f, 0f, 1f);
    m_bullseye.localScale = new Vector3(1f, 1f, 1f);

    float delta_y = game_manager.current_level_manager.all_cannons[m_next_index].transform.position.y - game_manager.current_level_manager.all_cannons[current_index].transform.position.y;
    float delta_x = game_manager.current_level_manager.all_cannons[m_next_index].transform.position.x - game_manager.current_level_manager.all_cannons[current_index].transform.position.x;
    float hypotenuse = Mathf.Sqrt(Mathf.Pow(delta_y, 2) + Mathf.Pow(delta_x, 2));
    float angle = Mathf.Asin(delta_x / hypotenuse) * Mathf.Rad2Deg;
    Transform pivot = m_current_cannon_script.barrel_pivot_transform;
    // The local z angle is normalized to -180..180, so 330 is read as -30.
    if (pivot.localEulerAngles.z > 180f) {
      angle += pivot.localEulerAngles.z - 360f;
    }else{
      angle += pivot.localEulerAngles.z;
    }
    // The tween below is relative, so the current angle is folded in. With the pivot at -30 and
    // the target at asin 45, angle = -(45 - 30) = -15, and -30 plus -15 ends at -45.
    angle *= -1; // increasing from right to left

    // Flight time scales with distance: 384 units is 2 chunks of 192, which gives 2 × 0.099 =
    // 0.198 s.
    m_tween_duration = Vector3.Distance(game_manager.current_level_manager.all_cannons[m_next_index].transform.position, game_manager.current_level_manager.all_cannons[current_index].transform.position);
    m_tween_duration /= DISTANCE_CHUNK;
    m_tween_duration *= TIME_PER_CHUNK;

    // The aim turn always takes 0.3 s. The tween is kept so end_power_up can destroy it mid-turn.
    m_aim_tween = Go.to(pivot, 0.3f, new GoTweenConfig().eulerAngles(new Vector3(0, 0, angle), true).onComplete(tween_completed_callback => {draw_line();}));
  }
  
  private void draw_line() {
    // The tween callback can fire after this component is destroyed or after the power-up has
    // ended, so either case stops here.
    if (this == null || auto_pilot_state == states.ending) {
      return;
    }
    
    // create line drawer
    Transform current_pivot = m_current_cannon_script.barrel_pivot_transform;

    // The line starts 5 units along +z from the pivot. Parenting it to the pivot makes it turn
    // with the barrel, and its own Update measures from that parent.
    GameObject create_object = ((GameObject) Instantiate(m_line_segment_object, current_pivot.position + new Vector3(0f, 0, 5f), current_pivot.rotation));
    worlds_common_auto_pilot_line new_line = create_object.GetComponent<worlds_common_auto_pilot_line>();

    new_line.draw_line(game_manager.current_level_manager.all_cannons[m_next_index].transform);
    
    new_line.transform.parent = current_pivot;
    m_all_lines.Add(new_line);

    auto_pilot_state = states.waiting_for_launch;

    if (m_autocannon_mode) {
      m_autocannon_mode = false;
      launch_player();
    }
  }

  /// <summary>
  /// Passing true only arms a launch for the next draw_line. Passing false launches only when a
  /// line is already drawn and waiting.
  /// </summary>
  public void try_to_auto_pilot(bool autocannon) {
    if (autocannon) {
      m_autocannon_mode = true;
    } else {
      if (auto_pilot_state == states.waiting_for_launch) {
        launch_player();
      }
    }
  }


  private void launch_player() {
    auto_pilot_state = states.launching;
    
    // tween player from launch position to current cannon
    m_player_transform.parent = game_manager.current_level_manager.all_cannons[m_next_index].transform;
    game_manager.current_level_manager.player_script.launch_from_cannon(null);
    m_player_transform.rigidbody.isKinematic = true;
    m_player_transform.rigidbody.useGravity = false;
    // The player is pulled back 40 units in local z for the flight, and end_launch removes the
    // offset again.
    m_player_transform.localPosition += PLAYER_LAUNCH_OFFSET;

    Go.to(m_player_transform, m_tween_duration, new GoTweenConfig().localPosition(new Vector3(0f, 0f, m_player_transform.localPosition.z))).setOnCompleteHandler(tween_completed_callback => {end_launch();});
  }
  
  private void end_launch() {
    m_player_transform.localPosition -= PLAYER_LAUNCH_OFFSET;

    //Kill some objects
    if (m_all_lines.Count > 0) {
      // Only the newest line is frozen in place. The lines still stay in m_all_lines for
      // end_power_up.
      m_all_lines[m_all_lines.Count-1].stop_aiming_line();
    }
    if (m_bullseye != null) {
      Destroy(m_bullseye.gameObject);
    }
    if (m_cannon_parent_backup != null) {
      m_current_cannon_script.transform.parent = m_cannon_parent_backup;
      m_current_cannon_script.transform.localPosition = m_cannon_position_backup;
    }
    m_current_cannon_script.restore_pivot_angle(); 

		//Attach
		m_player_script.attach_to_cannon(m_cannon_scripts[m_next_index]);
		if (m_cannon_scripts[m_next_index].m_coin_run_cannon == true) {
			worlds_common_script_coin_run coinrun_script = m_cannon_scripts[m_next_index].GetComponent<worlds_common_script_coin_run>();
			if(coinrun_script != null) {
				coinrun_script.Activate();
			}
		}
    
    auto_pilot_state = states.waiting_for_attach;
  }

  public void end_power_up() {
    // The ending state makes any pending draw_line return early.
    auto_pilot_state = states.ending;
    
    //Restore cannon back to it's original position
    if (m_aim_tween != null) {
      m_aim_tween.destroy();
    }
    if (m_cannon_parent_backup != null) {
      m_current_cannon_script.transform.parent = m_cannon_parent_backup;
      m_current_cannon_script.transform.localPosition = m_cannon_position_backup;
    }
    // The restore runs only when sm_active is already false at call time, which happens after
    // Update's failsafe. Calls made from start_aim while the power-up is active skip it.
    if (!sm_active) {
      m_current_cannon_script.restore_pivot_angle();
      m_player_transform.GetComponent<worlds_common_player>().change_trail_to_original();
      foreach (var line in m_all_lines) {
        line.end_power_up();
      }
    }
    // The game manager may be torn down when this runs from OnDestroy, so it is checked before
    // use.
    if (game_manager.is_initialized && (game_manager.current_level_manager != null)) {
      game_manager.current_level_manager.player_script.is_auto_pilot_on = false;
    }
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.default_interactable, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.features, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.pedals, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.platform_wall, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.bg_platform_wall, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.@object, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.water, false);
    Physics.IgnoreLayerCollision((int) global_vars.GAME_LAYERS.cannon, (int) global_vars.GAME_LAYERS.pallete, false);
    // The list is cleared on every call, so a later call finds no lines to end.
    m_all_lines.Clear();

    if (m_bullseye != null) {
      Destroy(m_bullseye.gameObject);
    }

    // Reset sprite color
    m_player_sprite_color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    if(game_manager.is_initialized && game_manager.world_audio_script != null){
      game_manager.world_audio_script.stop_stream(channle_properties);
    }
  }

  private void OnApplicationQuit () {
    m_application_quit = true;
  }
}
