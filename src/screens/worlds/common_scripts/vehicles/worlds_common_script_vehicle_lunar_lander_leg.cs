/*
 * Runs a landing leg of three joints through a fold and unfold cycle with Go tweens. to_state
 * checks that the move is allowed, sets a moving state and starts a tween on each joint toward one
 * of its two stored angles. Update then waits until no joint is rotating and moves FOLDING to
 * FOLDED or UNFOLDING to UNFOLDED. init must run first, which Start does, because the joints array
 * starts empty.
 */
using UnityEngine;

public class worlds_common_script_vehicle_lunar_lander_leg : MonoBehaviour {
    #region class
    class joint {
        public bool is_rotating;    // {READ-ONLY}
        public float[] angles;
        public Vector3 backup_angle;
        public Transform m_joint;
        public GoTweenConfig m_rotate;

        public joint( Transform input_target, params float[] input_angles ) {
            m_joint = input_target;
            // Keeps the pose at build time, which reset_to_backup_angle restores at once with no
            // tween.
            backup_angle = m_joint.eulerAngles;
            angles = new float[ input_angles.Length ];
            for( int i = 0; i != input_angles.Length; ++i ) {
                angles[ i ] = input_angles[ i ];
            }
        }

        /// <summary>
        /// Index 0 is the unfolded angle and index 1 the folded one. Any other index returns false
        /// and starts no tween.
        /// </summary>
        public bool rotate_to( uint index, float duration ) {
            if( index >= angles.Length ) {
                return false;
            }

            float rotate_value = angles[ index ];
            m_rotate = new GoTweenConfig();
            // Shifts the target by a full turn: 270 becomes -90 and -95 becomes 265. The same
            // orientation is reached along the tween's own path.
            if( rotate_value > 0.0f ) {
                rotate_value -= 360.0f;
            } else {
                rotate_value += 360.0f;
            }
            // Only z is tweened; x and y keep the joint's current values.
            m_rotate.eulerAngles( new Vector3( m_joint.eulerAngles.x, m_joint.eulerAngles.y, rotate_value ) );
            is_rotating = true;
            // is_rotating is cleared only here, when the tween finishes, and Update and to_state
            // read it.
            m_rotate.onComplete( c => {
                is_rotating = false;
            } );
            Go.to( m_joint, duration, m_rotate );
            return true;
        }
    }
    #endregion

    #region Index
    public enum land_leg_status {
        UNFOLDED = 0,
        FOLDING,
        FOLDED,
        UNFOLDING
    };
    #endregion

    #region Member variables
    /// <summary>
    /// Left at its default of 0, so the leg starts as UNFOLDED.
    /// </summary>
    land_leg_status m_land_legs;                                // animation state - read only for outside
    joint[] m_joints = new joint[3];                            // the joints
    #endregion

    public land_leg_status current_state {
        get {
            return m_land_legs;
        }
    }

    public void init( ) {
        m_joints[ 0 ] = new joint( transform, 0.0f, 270.0f );
        // The child path must exist; if it does not, Find returns null and the next Find call
        // throws.
        m_joints[ 1 ] = new joint( transform.Find( "leg_upper" ).Find( "joint_0" ), -95.0f, -100.0f );
        m_joints[ 2 ] = new joint( transform.Find( "leg_upper" ).Find( "joint_0" ).Find( "leg_low" ).Find( "joint_1" ), -250.4f, -300.0f );
    }

    private void Start() {
        init();
    }

    private void Update() {
        if( m_land_legs == land_leg_status.FOLDING ) {        // if rotating complete, change the status to folded
            if( !m_joints[ 0 ].is_rotating && !m_joints[ 1 ].is_rotating && !m_joints[ 2 ].is_rotating ) {
                m_land_legs = land_leg_status.FOLDED;
            }
        }

        if( m_land_legs == land_leg_status.UNFOLDING ) {              // if rotating complete, change the status to unfolded
            if( !m_joints[ 0 ].is_rotating && !m_joints[ 1 ].is_rotating && !m_joints[ 2 ].is_rotating ) {
                m_land_legs = land_leg_status.UNFOLDED;
            }
        }
    }

    public void reset_to_backup_angle() {
        m_joints[ 0 ].m_joint.eulerAngles = m_joints[ 0 ].backup_angle;
        m_joints[ 1 ].m_joint.eulerAngles = m_joints[ 1 ].backup_angle;
        m_joints[ 2 ].m_joint.eulerAngles = m_joints[ 2 ].backup_angle;
    }

    public bool is_animating( out land_leg_status state ) {
        state = m_land_legs;
        return is_animating();
    }

    public bool is_animating() {
        if( m_land_legs == land_leg_status.FOLDING || m_land_legs == land_leg_status.UNFOLDING ) {
            return true;
        } else {
            return false;
        }
    }

    public bool to_state( land_leg_status state ) {
        // Any request made while a joint is still tweening returns false and changes nothing.
        if( !( m_joints[ 0 ].is_rotating || m_joints[ 1 ].is_rotating || m_joints[ 2 ].is_rotating ) ) {       // while joint is animating, waiting
            if( state == land_leg_status.FOLDING ) {
                // FOLDING is accepted only from UNFOLDED or UNFOLDING, and UNFOLDING only from
                // FOLDED or FOLDING. Other targets are stored directly with no tween and return
                // true.
                if( m_land_legs != land_leg_status.UNFOLDED && m_land_legs != land_leg_status.UNFOLDING ) {
                    return false;
                }
            } else if( state == land_leg_status.UNFOLDING ) {
                if( m_land_legs != land_leg_status.FOLDED && m_land_legs != land_leg_status.FOLDING ) {
                    return false;
                }
            }

            m_land_legs = state;
            if( m_land_legs == land_leg_status.FOLDING ) {
                // The non-short-circuit & makes all three rotate_to calls run even if one fails.
                // Folding takes 1 second and unfolding 0.4.
                return ( m_joints[ 0 ].rotate_to( 1, 1.0f ) & m_joints[ 1 ].rotate_to( 1, 1.0f ) & m_joints[ 2 ].rotate_to( 1, 1.0f ) );
            } else if( m_land_legs == land_leg_status.UNFOLDING ) {
                return ( m_joints[ 0 ].rotate_to( 0, 0.4f ) & m_joints[ 1 ].rotate_to( 0, 0.4f ) & m_joints[ 2 ].rotate_to( 0, 0.4f ) );
            }
            return true;
        }

        return false;
    }
}
