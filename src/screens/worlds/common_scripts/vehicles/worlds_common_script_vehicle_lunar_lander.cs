/*
 * Drives the rideable lunar lander with physics. The player script calls attach_player to give the
 * body gravity and solid colliders. The three jet methods then switch the upward constant force
 * between its normal and rising values, cap the climb speed, fold the legs and drive the thrust
 * trail. Collisions feed a squish check and a landing check that unfolds the legs. Detaching or
 * breaking starts a fade-out whose completion moves the lander back to its start position, turns
 * its colliders into triggers, fades it in and plays a ring burst. is_pressing, is_land_leg_folded
 * and m_colliding_objects carry state between these callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  class to control the beharior of vehicle
/// </summary>
public class worlds_common_script_vehicle_lunar_lander : worlds_common_script_vehicle_base {
    #region Private Member
    #region variables

    /// <summary>
    /// World-space offset added to the lander position when the player is seated, applied after the
    /// player is parented and rotated.
    /// </summary>
    readonly Vector3 player_vehicle_offset = new Vector3( 1.5f, -25f, 2f );
    /// <summary>
    /// Length of the alpha fade started on detach; broke also runs its glass and body tweens for 2
    /// seconds.
    /// </summary>
    private const float FADE_OUT_DURATION = 2.0f;

    // reference to lunar lander colliders
    [HideInInspector]
    public Collider[] m_colliders;

    // collision stackwise(first in first out) queue
    List<Collider> m_colliding_objects;

    // vehicle speed data
    public float m_lift_force = 400.0f;
    /// <summary>
    /// Upper bound on vertical velocity while the jet is held, enforced by speed_limit every 0.1
    /// seconds.
    /// </summary>
    private float m_max_rising_speed = 300.0f;

    // animated ring object
    public GameObject m_ring_prefab;
    /// <summary>
    /// Local resting spot of every ring, 100 units above the lander origin; each ring tween ends by
    /// snapping back here.
    /// </summary>
    Vector3 ring_top_offset = new Vector3( 0.0f, 100.0f, 0.0f );
    /// <summary>
    /// Ten reused ring objects, created once in Start and shown one after another by ring_behavior.
    /// </summary>
    GameObject[] m_rings = new GameObject[ 10 ];

    /// <summary>
    /// Slot in m_rings that ring_behavior shows next; it runs 0 to 9 and wraps to 0 after a full
    /// burst.
    /// </summary>
    int index;
    /// <summary>
    /// Vertical constant force while coasting, read from the constantForce component in Start.
    /// </summary>
    float m_total_force_normal;
    /// <summary>
    /// Coasting force plus m_lift_force. For example, a coasting y of -200 with lift 400 gives a
    /// rising force of 200.
    /// </summary>
    float m_total_force_rising;
    /// <summary>
    /// Set only when both legs accept FOLDING and cleared only when both accept UNFOLDING;
    /// landing_test runs only while it is true.
    /// </summary>
    bool is_land_leg_folded;
    /// <summary>
    /// True between jet start and jet end; it ends speed_limit loops and blocks landing_test while
    /// thrusting.
    /// </summary>
    bool is_pressing;
    /// <summary>
    /// Position captured in Start; the fade-out completion moves the lander back here.
    /// </summary>
    Vector3 pos_backup;

    /// <summary>
    /// Thrust effect on the "thrust" child; the jet methods project it and end it, and the fade
    /// tweens toggle its back light.
    /// </summary>
    worlds_common_script_vehicle_lunar_lander_trail m_trail;
    // joints
    worlds_common_script_vehicle_lunar_lander_leg left_leg, right_leg;

    /// <summary>
    /// Built once and reused. m_fade_out chains into m_fade_in, and m_ring_config moves a ring 80
    /// units down in local space.
    /// </summary>
    GoTweenConfig m_fade_out, m_fade_in, m_ring_config;
    #endregion
    #endregion

    #region Private Functions

    /// <summary>
    /// base.Start must run first: it caches player_script and m_sprites, which the alpha tweens and
    /// callbacks use, and it disables the component until an "obj_act" trigger turns it on.
    /// </summary>
    protected override void Start() {
        base.Start();

        m_reset_time_after_detachment = 2;

        m_vehicle_type = vehicle_type.LUNAR_LANDER;

        // get trail's reference
        m_trail = transform.Find( "thrust" ).GetComponent<worlds_common_script_vehicle_lunar_lander_trail>();

        // get left legs reference
        left_leg = transform.Find( "joint_left" ).GetComponent<worlds_common_script_vehicle_lunar_lander_leg>();

        // right legs references
        right_leg = transform.Find( "joint_right" ).GetComponent<worlds_common_script_vehicle_lunar_lander_leg>();

        // Gathers the colliders on this object and its children, so attach, detach and the
        // fade-out can switch them all together.
        m_colliders = GetComponentsInChildren<Collider>();

        m_colliding_objects = new List<Collider>();

        // Taken before any physics runs, so it holds the placed spawn position.
        pos_backup = transform.position;

        // explosion effect init
        DeathAnimieInit();

        #region ring
        // init ring
        for( int i = 0; i != m_rings.Length; ++i ) {
            // Each ring is parented to the lander and moved to its local top offset, so the tween
            // in ring_behavior is relative to the lander.
            m_rings[ i ] = Instantiate( m_ring_prefab ) as GameObject;
            m_rings[ i ].transform.parent = transform;
            m_rings[ i ].transform.position = transform.position;
            m_rings[ i ].transform.localPosition = ring_top_offset;
            // Rings stay hidden until ring_behavior enables them one at a time.
            m_rings[ i ].renderer.enabled = false;
        }

        // Vector3.down * 80 is (0, -80, 0) in local space, so every ring drops from y 100 to y 20.
        m_ring_config = new GoTweenConfig().localPosition( Vector3.down * 80.0f );
        index = 0;
        #endregion

        // The rising force is derived from the coasting force, so changing the component's force
        // after Start does not change these cached values.
        m_total_force_normal = constantForce.force.y;
        m_total_force_rising = constantForce.force.y + m_lift_force;

        GetComponent<sound_player>().load( load_complete );

        // sound play set up
        channel_properties.audio_clip = m_audio_clip;
        channel_properties.is_loop = true;
        channel_properties.single_channel = true;

    }
    #region Death Animation
    protected override void DeathAnimieInit() {
        // The "alpha" property comes from the base class and writes the same alpha to every
        // tk2dSprite child, so the whole lander fades together.
        m_fade_out = new GoTweenConfig()
                .floatProp( "alpha", 0.0f )
                .onComplete( c => {
                    // animation state
                    for( int i = 0; i != m_colliders.Length; ++i ) {
                        m_colliders[ i ].isTrigger = true;          // avoid player explosion
                        m_colliders[ i ].enabled = true;
                    }
                    transform.position = pos_backup;        // move the location to backup position
                    // Legs that were folded in flight open again once the lander is back at its
                    // spawn position.
                    StartCoroutine( unfold() );        // unfold the leg
                    Go.to( this, 1.0f, m_fade_in );
                    // Starts the ten-ring burst that marks the lander as ready again; the fade-in
                    // runs at the same time.
                    ring_behavior();
                    m_trail.thrust_light_back.renderer.enabled = false;
                } );

        // Once fully visible, the trail light alpha is zeroed and its back renderer, hidden at
        // fade-out end, is shown again.
        m_fade_in = new GoTweenConfig()
                .floatProp( "alpha", 1.0f )
                .onComplete( c => {
                    // reset animation state
                    m_trail.light_alpha = 0.0f;
                    m_trail.thrust_light_back.renderer.enabled = true;
                } );
    }
    #endregion

    #region delegated functions

    /// <summary>
    /// get current vertical moving speed
    /// </summary>
    public override float get_speed_y() {
        // Also stores the full velocity in the base m_speed field, so m_speed reflects the latest
        // query.
        m_speed = rigidbody.velocity;
        return m_speed.y;
    }

    #region land legs
    /// <summary>
    /// gradually fold land legs whenever player lands
    /// </summary>
    private void to_folding() {
        // Both legs are read first; a fold is requested only if at least one leg is neither
        // FOLDING nor FOLDED.
        worlds_common_script_vehicle_lunar_lander_leg.land_leg_status left = left_leg.current_state;
        worlds_common_script_vehicle_lunar_lander_leg.land_leg_status right = right_leg.current_state;

        if( ( left != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDING && left != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDED ) ||
            ( right != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDING && right != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDED ) ) {
            // With &&, the right leg is asked only when the left leg accepted, and the flag is set
            // only when both accept.
            if( left_leg.to_state( worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDING ) && right_leg.to_state( worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.FOLDING ) ) {
                is_land_leg_folded = true;
            }
        }

    }

    /// <summary>
    /// prepere land legs whenever player takes off the transport
    /// </summary>
    /// <returns></returns>
    bool to_unfolding() {
        // Mirror of to_folding for the UNFOLDING and UNFOLDED states.
        worlds_common_script_vehicle_lunar_lander_leg.land_leg_status left = left_leg.current_state;
        worlds_common_script_vehicle_lunar_lander_leg.land_leg_status right = right_leg.current_state;

        if( ( left != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDING && left != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDED ) ||
            ( right != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDING && right != worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDED ) ) {
            if( left_leg.to_state( worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDING ) && right_leg.to_state( worlds_common_script_vehicle_lunar_lander_leg.land_leg_status.UNFOLDING ) ) {
                is_land_leg_folded = false;
            }
        }

        // Reports whether the legs now count as unfolded, which is what ends the unfold loop.
        return !is_land_leg_folded;
    }

    /// <summary>
    /// Retries every 0.1 seconds until to_unfolding succeeds, covering legs that are still busy and
    /// refuse a state change.
    /// </summary>
    IEnumerator unfold( ) {
        while( true ) {
            if( to_unfolding() ) {
                break;
            }
            yield return new WaitForSeconds( 0.1f );
        }
    }
    #endregion
    #region Jetting
    #region attach to transport
    /// <summary>
    /// Called when thrust begins. It folds the legs, feeds the trail, cancels any fall and switches
    /// to the rising force.
    /// </summary>
    public void lunar_lander_jet_start() {
        is_pressing = true;
        to_folding();

        if( m_trail.current_state != worlds_common_script_vehicle_lunar_lander_trail.project_status.NONE ) {
            m_trail.project();
        }

        // jet control - defence : kepp the maximum height
        if( rigidbody.velocity.y < 0.0f ) {
            // Only a falling lander is stopped; x speed is kept while y and z speed are both set
            // to zero.
            rigidbody.velocity = new Vector3( rigidbody.velocity.x, 0.0f, 0.0f );
        }

        // move up
        gameObject.constantForce.force = new Vector3( 0.0f, m_total_force_rising, 0.0f );
        // A new limiter starts on every jet start; each exits at its next 0.1-second check after
        // is_pressing turns false.
        StartCoroutine( speed_limit() );


        // Play the flying audio[ change volume ].
        if( m_is_audio_playing && channel_properties.volume != 1.0f ) {
            // Full volume while thrusting; jet_end and attach_player use 0.5. The comparison skips
            // redundant volume calls to the audio manager.
            channel_properties.volume = 1.0f;
            game_manager.world_audio_script.set_audio_clip_volume( channel_properties );
        }
    }

    /// <summary>
    /// Clamps only upward speed above 300, and only between frames 0.1 seconds apart, so a brief
    /// overshoot is possible.
    /// </summary>
    IEnumerator speed_limit() {
        while( is_pressing ) {
            if( rigidbody.velocity.y > m_max_rising_speed ) {
                rigidbody.velocity = new Vector3( rigidbody.velocity.x, m_max_rising_speed, rigidbody.velocity.z );
            }
            yield return new WaitForSeconds( 0.1f );
        }
    }

    /// <summary>
    /// Called each frame while thrust is held. It keeps the legs folded, keeps the trail projecting
    /// and restores the rising force if anything else changed it.
    /// </summary>
    public void lunar_lander_jetting() {
        if( !is_land_leg_folded ) {
            to_folding();
        }

        m_trail.project();

        // when speed changed - call the constant force vector again
        if( gameObject.constantForce.force.y != m_total_force_rising ) {
            gameObject.constantForce.force = new Vector3( 0.0f, m_total_force_rising, 0.0f );
        }


    }

    /// <summary>
    /// Halves the volume, clears is_pressing so speed_limit ends, stops the trail and returns to
    /// the coasting force.
    /// </summary>
    public void lunar_lander_jet_end() {

        // Play the flying audio[ change volume ].
        if( m_is_audio_playing && channel_properties.volume != 0.5f ) {
            channel_properties.volume = 0.5f;
            game_manager.world_audio_script.set_audio_clip_volume( channel_properties );
        }
        is_pressing = false;

        if( m_trail.current_state != worlds_common_script_vehicle_lunar_lander_trail.project_status.NONE ) {
            m_trail.end_project();
        }

        gameObject.constantForce.force = new Vector3( 0.0f, m_total_force_normal, 0.0f );
    }
    #endregion

    /// <summary>
    /// attach the player to the transport, this is done from worlds_common_player script
    /// </summary>
    /// <param name="player_transform">Player_transform.</param>
    public override void attach_player_transform( Transform player_transform ) {
        base.attach_player_transform( player_transform );
        // Runs after the base call has parented and rotated the player, so the player lands at a
        // fixed offset from the lander.
        player_transform.position = transform.position + player_vehicle_offset;
    }

    /// <summary>
    /// Turns the lander from a waiting prop into a physics body: gravity on, non-kinematic,
    /// coasting force and solid colliders.
    /// </summary>
    public override void attach_player() {
        base.attach_player();

        rigidbody.useGravity = true;        // top of transport - apply gravity
        rigidbody.isKinematic = false;
        gameObject.constantForce.force = new Vector3( 0.0f, m_total_force_normal, 0.0f );

        for( int i = 0; i != m_colliders.Length; ++i ) {
            // These colliders were left as triggers by the fade-out reset, which lets the player
            // touch the lander without a hard collision.
            m_colliders[ i ].isTrigger = false;             // collider
        }

        // sound play
        if( !m_is_audio_playing ) {
            m_is_audio_playing = true;
            channel_properties.volume = 0.5f;
            // Audio starts here at half volume, not on visibility, because the visibility
            // callbacks are empty overrides.
            game_manager.world_audio_script.play( channel_properties );
        }
    }
    /// <summary>
    /// The base detach is not called; every child collider is disabled, not only the root one.
    /// </summary>
    public override void detach_player( bool is_broken ) {
        for( int i = 0; i != m_colliders.Length; ++i ) {
            m_colliders[ i ].enabled = false;
        }

        m_is_player_attached = false;

        // Without a break, the lander freezes kinematic on the spot and plays its ring burst. With
        // a break, broke's tween restores kinematic state itself.
        if( !is_broken ) {
            m_trail.end_project();
            rigidbody.useGravity = false;       // no gravity
            rigidbody.isKinematic = true;
            ring_behavior();
        }

        // After 2 seconds, the m_fade_out completion resets position and colliders and starts the
        // fade-in.
        Go.to( this, FADE_OUT_DURATION, m_fade_out );

        gameObject.constantForce.force = new Vector3( 0.0f, m_total_force_normal, 0.0f );

        channel_properties.volume = 0.5f;

        // sound end
        m_is_audio_playing = false;
        game_manager.world_audio_script.stop( channel_properties );

        // Forgets tracked contacts so an old squish candidate cannot carry over to the next ride.
        m_colliding_objects.Clear();
    }
    #endregion

    #region util
    /// <summary>
    /// Shows one ring, then reschedules itself by name through Invoke 0.1 seconds later until all
    /// ten are used. Renaming the method breaks the chain.
    /// </summary>
    void ring_behavior( ) {
        GameObject temp = m_rings[ index ];
        temp.renderer.enabled = true;
        // The temp local keeps a handle on this ring, so the completion hides and resets the right
        // ring even after index has moved on.
        Go.to( temp.transform, 1.0f, m_ring_config ).setOnCompleteHandler( c => {
            temp.renderer.enabled = false;
            temp.transform.localPosition = ring_top_offset;
        } );

        ++index;

        // After the tenth ring, index wraps to 0, ready for the next burst.
        if( index != m_rings.Length ) {
            Invoke( "ring_behavior", 0.1f );
        } else {
            index = 0;
        }
    }
    #endregion
    #endregion
    #endregion

    #region virtual override

    /// <summary>
    /// Take a broken animation, called by player script when player is died
    /// </summary>
    public override void broke() {
        // Plays the crash: the glass tips off and comes back, and the body flips 180 degrees over
        // 2 seconds, then the physics state is restored.
        m_trail.clear();

        #region Glass animation
        // Pose backups are captured before the tween so its completion can put the glass back for
        // the next ride.
        Vector3 glass_angle_backup = transform.Find( "glass" ).localEulerAngles;
        Vector3 glass_pos_backup = transform.Find( "glass" ).localPosition;

        Go.to( transform.Find( "glass" ), 2.0f,
                new GoTweenConfig()
                .localEulerAngles( new Vector3( 0.0f, 0.0f, -100.0f ) )
                .localPosition( new Vector3( 0.0f, -40.0f, -1.0f ) )
                .onComplete( c => {
                    transform.Find( "glass" ).localEulerAngles = glass_angle_backup;
                    transform.Find( "glass" ).localPosition = glass_pos_backup;
                } ) );
        #endregion

        #region body
        // backup rotation value
        Vector3 current_euler_angle = transform.localEulerAngles;
        // The world z is backed up because the next line pushes the body 1 unit toward the camera
        // during the crash.
        float current_z = transform.position.z;

        transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 1.0f );

        // Legs that are mid-animation are later snapped to their backup angles, since their own
        // motion may never finish cleanly.
        bool reset = false;
        if( left_leg.is_animating() || right_leg.is_animating() ) {
            reset = true;
        }

        // isKinematic state: Non-Kinematic
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        // A heavier body while flipping; the completion resets mass to 1 and makes the body
        // kinematic again.
        rigidbody.mass = 5;

        // Rotate and move the body
        Go.to( transform, 2.0f , 
                new GoTweenConfig().localEulerAngles( new Vector3( 0.0f, 0.0f, 180.0f ) )
                .onComplete( c => {
                    // state back to Kinematic
                    transform.localEulerAngles = current_euler_angle;
                    // Restores only z; x and y keep where the body ended up, until the fade-out
                    // completion moves it back to pos_backup.
                    transform.position = new Vector3( transform.position.x, transform.position.y, current_z );

                    if( reset ) {
                        left_leg.reset_to_backup_angle();
                        right_leg.reset_to_backup_angle();                      
                    }

                    rigidbody.mass = 1;
                    rigidbody.useGravity = false;
                    rigidbody.isKinematic = true;
                } ) );
        #endregion
    }

    /// <summary>
    /// Runs only while the legs are folded and no thrust is held. It unfolds them when the lander
    /// meets ground below it.
    /// </summary>
    private void landing_test( Collision collision_info ) { 
        // legs are upper than body
        if( should_landing_test( collision_info.gameObject ) ) {
            bool test_pass = true;
            for( int i = 0; i != collision_info.contacts.Length; ++i ) {
                // A contact more than 40 units below the lander origin counts as ground under the
                // legs. For example, at y 500 a contact at y 450 fails the test.
                if( collision_info.contacts[ i ].point.y < transform.position.y - 40.0f ) {
                    test_pass = false;
                }
            }

            // fold the legs
            if( !test_pass ) {
                // Unfolds unless the lander is rising faster than 400 at the moment of impact.
                landing_speed_test( 400.0f );
            }

        }
    }

    /// <summary>
    /// Ground-like objects are matched by name for "Chunk" and "force_generator", and by tag for
    /// "moving" and "bump_block".
    /// </summary>
    private bool should_landing_test( GameObject game_obj ) {
        // ramp / ground / obstacle
        if( game_obj.name.Contains( "Chunk" ) || game_obj.name.Contains( "force_generator" ) || game_obj.CompareTag( "moving" ) || game_obj.CompareTag( "bump_block" ) ) {
            return true;
        }

        return false;
    }

    private void landing_speed_test( float speed ) {
        if( rigidbody.velocity.y <= speed ) {
            StartCoroutine( unfold() );
        }
    }

    #region Call Back
    /// <summary>
    /// The base call may set enabled. Without it, triggers are ignored while the component is still
    /// disabled.
    /// </summary>
    protected override void OnTriggerEnter( Collider collider_info ) {
        base.OnTriggerEnter( collider_info );

        if( enabled && m_is_player_attached ) {
            if( collider_info.gameObject.CompareTag( "cannon" ) || collider_info.gameObject.CompareTag( "barrel" ) ) {
                player_script.detach_from_vehicle( false );
                worlds_common_cannon cannon;
                if( collider_info.gameObject.CompareTag( "cannon" ) ) {
                    cannon = collider_info.gameObject.GetComponent<worlds_common_cannon>();
                } else {
                    // A "barrel" trigger sits two levels below its cannon, so the component is
                    // fetched from the grandparent.
                    cannon = collider_info.transform.parent.parent.GetComponent<worlds_common_cannon>();
                }

                player_script.attach_to_cannon( cannon );

            } else if( collider_info.gameObject.CompareTag( "lunar_lander" ) || collider_info.gameObject.CompareTag( "lunar_lander_foot" ) ) {
                // Touching another lander body or foot drops the player off without a crash.
                player_script.detach_from_vehicle( false );
            }
        }
    }

    /// <summary>
    /// Squish tracking runs on every contact while ridden. The landing check is limited to folded
    /// legs and released thrust.
    /// </summary>
    protected override void OnCollisionEnter( Collision collision_info ) {
        if( m_is_player_attached ) {
            SquishTest( collision_info );

            if( is_land_leg_folded && ( !is_pressing ) ) {
                landing_test( collision_info );
            }
        }
    }

    protected override void OnCollisionExit( Collision collision_info ) {
        // stackwise implementation
        if( m_is_player_attached && ( m_colliding_objects.IndexOf( collision_info.collider ) >= 0 ) ) {
            m_colliding_objects.Remove( collision_info.collider );
        }
    }
    #endregion
    #region squish test
    /// <summary>
    /// Tracks moving, ramp and tile contacts, each at most once. With two or more tracked contacts,
    /// it checks every ordered pair for a squeeze.
    /// </summary>
    public void SquishTest( Collision collision_info ) {
        Collider info = collision_info.collider;

        if( !m_colliding_objects.Contains( info ) ) {
            if( info.CompareTag( "moving" ) || info.CompareTag( "moving ramp" ) || info.CompareTag( "ramp" ) || info.CompareTag( "tile_map" ) || info.name.Contains( "moving" ) || info.name.Contains( "containment_cube" ) ) {
                m_colliding_objects.Add( info );
            }
        }

        if( m_colliding_objects.Count >= 2 ) {
            // The loops run over an array copy, so clearing the list inside them does not break
            // enumeration.
            Collider[] elements = m_colliding_objects.ToArray();
            foreach( Collider info_a in elements ) {
                Vector3 a_pos = info_a.ClosestPointOnBounds( transform.position );
                foreach( Collider info_b in elements ) {
                    // detect if the lander is squished, thus destroyed
                    if( info_a != info_b ) {
                        // ramp-to-ramp collision can be neglected
                        // ramp-to-tile collision can be neglected
                        // tile-to-ramp collision can be neglected
                        if( !( info_a.CompareTag( "ramp" ) && info_b.CompareTag( "ramp" ) ) &&
                            !( info_a.CompareTag( "tile_map" ) && info_b.CompareTag( "tile_map" ) ) &&
                            !( info_a.CompareTag( "ramp" ) && info_b.CompareTag( "tile_map" ) ) &&
                            !( info_a.CompareTag( "tile_map" ) && info_b.CompareTag( "ramp" ) ) ) {
                            // a and b are the nearest points of two tracked colliders. The lander
                            // is measured against the line through them.
                            Vector3 b_pos = info_b.ClosestPointOnBounds( transform.position );
                            Vector3 ab_distance = b_pos - a_pos;
                            Vector3 axb_distance = b_pos - transform.position;
                            float dot_value = Vector3.Dot( axb_distance, ab_distance );  // projection
                            float ab_magnitude = ab_distance.magnitude;
                            // Point-to-line distance. For example, with a = (0,0,0), b = (0,120,0)
                            // and the lander at (5,60,0): ab = (0,120,0), axb = (-5,60,0), dot =
                            // 7200, factor 0.5, distance 5.
                            float distance = ( axb_distance - ( ab_distance * ( dot_value / ( ab_magnitude * ab_magnitude ) ) ) ).magnitude;    // point to line distance
                            // It is a squish when the two surfaces are at least 100 apart and the
                            // lander lies within 20 of the line between them. Coincident points
                            // fail the first check.
                            if( ab_magnitude >= 100.0f && distance < 20.0f ) {
                                // squished
                                m_colliding_objects.Clear();
                                player_script.HandleNewSquishKill();
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region No Responding Callbacks
    // no responding callback when not playing - doesn't need for lander
    public override void OnBecameVisible() {

    }

    /// <summary>
    /// Left empty, so the base class cannot stop the lander sound on visibility changes; attach and
    /// detach own the audio.
    /// </summary>
    public override void OnBecameInvisible() {
    }
    #endregion
    #endregion

    #region Virtual Function
    /// <summary>
    /// Empty override; the lander runs through physics, coroutines and tweens, not per-frame logic.
    /// </summary>
    protected override void Update() {
      
    }
    #endregion

    #region static function
    /// <summary>
    /// Turns a hit transform into the lander root in place and returns false for any other tag,
    /// leaving temp unchanged.
    /// </summary>
    public static bool lunar_lander_transform( ref Transform temp ) {
        bool is_touched = true;

        if( temp.CompareTag( "lunar_lander" ) ) {       // body of lander
            if( temp.name.Contains( "glass" ) ) {
                // The glass is a direct child of the lander root.
                temp = temp.parent;
            }
        } else if( temp.CompareTag( "lunar_lander_foot" ) ) {       // for footrest in lunar lander
            if( temp.name.Contains( "foot" ) ) {
                // Foot pieces sit six levels below the root; other foot-tagged parts sit seven
                // levels below.
                temp = temp.parent.parent.parent.parent.parent.parent;
            } else {
                temp = temp.parent.parent.parent.parent.parent.parent.parent;
            }
        } else {
            is_touched = false;
        }

        return is_touched;
    }
    #endregion
}
