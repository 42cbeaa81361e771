using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// script that can used by vehicle(mining cart, ski lift base, lunar lander).
/// </summary>
public class worlds_common_script_vehicle_base : MonoBehaviour {
    #region Inspector
    [HideInInspector]
    public bool m_is_player_attached = false;   // is player is attached to the transport in the scene
    [HideInInspector]
    public Vector3 m_speed = Vector3.zero;      // movement speed of the transport

    [HideInInspector]
    public vehicle_type m_vehicle_type = vehicle_type.NONE;     // current type of vehicle
    public AudioClip m_audio_clip;
    
    protected bool m_is_audio_playing = false;           // current vehicle is making sound

    protected float m_reset_time_after_detachment = 1.5f;       // time to reset the position of detached vehicle
    #endregion

    #region Private Variables
    protected tk2dSprite[] m_sprites;       // sprite, that needs depth to be changed in the level
    protected worlds_common_player player_script;       // worlds_common_player script

    protected worlds_common_script_moving_group m_moving_object_script;       // mining cart,
    // ski lift or lander script
    // movement of vehicle

    protected Transform m_transform;        // cache transform

    protected static System.Action m_reset_vehicle_action; // reset function pointer

    protected worlds_common_script_audio_manager.channel_properties channel_properties = new worlds_common_script_audio_manager.channel_properties();
    #endregion

    #region Index
    public enum vehicle_type {
        NONE = -1,
        MINING_CART = 0,
        SKI_LIFT,
        LUNAR_LANDER = 3
    };
    #endregion

    #region Outside callable functions

    /// <summary>
    /// to modify the alpha value of the car
    /// </summary>
    public float alpha {
        get {
            if( m_sprites.Length > 0 ) {
                return m_sprites [0].color.a;
            }
            else {
                debug_velvevio.log( "no tk2dSprite", false );
                return -1.0f;
            }
        }
        set {
            for( int i = 0; i != m_sprites.Length; ++i ) {
                m_sprites [i].color = new Color( m_sprites [i].color.r, m_sprites [i].color.g, m_sprites [i].color.b, value );
            }
        }
    }

    public float reset_time_after_detach {
        get {
            return m_reset_time_after_detachment;
        }
    }

    public bool ski_lift_moving {
        get {
            return m_moving_object_script.m_is_tweening;
        }
    }

    public bool m_waiting_for_player {
        get {
            return m_moving_object_script.m_is_wait_for_player_attachment;
        }
    }
    
    public static System.Action reset_delegates {
        get {
            return m_reset_vehicle_action;
        }
    }
    #region virtual functions
    /// <summary>
    /// is called from worlds_common_player script, when the transport is broken
    /// </summary>
    public virtual void broke() {
        
    }

    /// <summary>
    /// return to the location, where that transport is before the player touch it
    /// </summary>
    public virtual void return_to_waiting_for_player() {
        
    }

    protected virtual void OnCollisionEnter( Collision collision_info ) {
        
    }

    protected virtual void OnCollisionExit( Collision collision_info ) {
        
    }

    /// <summary>
    /// Init the take of death, when the transport breaks after contact with obstacle
    /// </summary>
    protected virtual void DeathAnimieInit() {
        
    }

    protected virtual void Update() {
        
    }

    public virtual float get_speed_y() {
        return float.NaN;
    }

    /// this function is used to polymorph in vehicle script with multiple prefab of the same script type, example:
    /// lunar lander has two prefab:
    /// basic lander and shooting ready lander
    /// <returns> the type of the current vehicle </returns>
    public virtual vehicle_type get_vehicle_type() {
        return m_vehicle_type;
    }
    #endregion

    #endregion

    protected virtual void Start() {
        GetComponent<sound_player>().load( load_complete );

        // sound play set up
        channel_properties.audio_clip = m_audio_clip;
        channel_properties.is_loop = true;
        channel_properties.single_channel = true;
        enabled = false;

        m_is_audio_playing = false;

        m_transform = transform;        // [debug] transform is faster
        player_script = game_manager.current_level_manager.player_script;
        m_sprites = GetComponentsInChildren<tk2dSprite>();

        // take the script component link in the parent game object
        switch( m_transform.tag ) {

            case "mining_cart":
                m_moving_object_script = m_transform.parent.parent.GetComponent<worlds_common_script_moving_group>();
                break;
            case "ski_lift":
                m_moving_object_script = m_transform.parent.parent.parent.GetComponent<worlds_common_script_moving_group>();
                break;
        }
    }

    protected void load_complete() {
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        // sound play set up
        channel_properties.audio_clip = m_audio_clip;
        channel_properties.single_channel = true;
        channel_properties.is_loop = true;
    }

    #region virtual functions

    /// <summary>
    /// attach the player to the transport, set the scale and position of the player
    /// </summary>
    public virtual void attach_player_transform( Transform player_transform ) {
        player_transform.parent = transform;
        player_transform.rotation = transform.rotation;
    }

    /// <summary>
    /// set up the vehicle script when player is touch the transport.
    /// </summary>
    public virtual void attach_player() {
        m_is_player_attached = true;
    }
    #endregion

    #region static functions
    public static void all_vehicles_return_to_waiting_for_player() {
        if( m_reset_vehicle_action != null ) {
            m_reset_vehicle_action();
        }
    }
    #endregion
    #region virtual function
    /// <summary>
    /// detech the player from the vehicle
    /// </summary>
    public virtual void detach_player( bool is_broken ) {
        collider.enabled = false;
        m_is_player_attached = false;
    }
    #endregion
    #region Util
    protected IEnumerator reset_z_after( float duration, Transform target, float z_offset ) {
        float backup_z = target.position.z;
        target.position += new Vector3( 0.0f, 0.0f, z_offset );
        yield return new WaitForSeconds( duration );
        target.position = new Vector3( target.position.x, target.position.y, backup_z );
    }

    protected IEnumerator reset_z_after( float duration, Transform target ) {
        return reset_z_after( duration, target, -22.0f );
    }

    protected IEnumerator reset_z_after( float duration ) {
        return reset_z_after( duration, transform );
    }
    #endregion
    #region Call Backs
    protected virtual void OnTriggerEnter( Collider collider_info ) {
        if( collider_info.CompareTag( "obj_act" ) ) {
            enabled = true;
        }
    }

    protected virtual void OnTriggerExit( Collider collider ) {
        if( collider.CompareTag( "obj_act" ) && !gameObject.renderer.isVisible && gameObject.collider.isTrigger ) {
            enabled = false;
        }
    }

    public virtual void OnPauseGame() {
        enabled = false;
    }

    public virtual void OnResumeGame() {
        enabled = true;
    }

    private void OnDestroy() {
        m_reset_vehicle_action = null;
    }

    public virtual void OnBecameVisible() {
        if( !m_is_audio_playing ) {
            m_is_audio_playing = true;
            game_manager.world_audio_script.play( channel_properties );
        }
    }

    public virtual void OnBecameInvisible() {
        if( !Application.isLoadingLevel && game_manager.is_initialized && m_is_audio_playing ) {
            m_is_audio_playing = false;
            game_manager.world_audio_script.stop_if_reference_is_zero( channel_properties );
        }
    }
    #endregion
}
