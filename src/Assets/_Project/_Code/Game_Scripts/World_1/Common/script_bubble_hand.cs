/*
 * Gives each hand, and the object named bubble_tail, the sprite for the current skin by indexing
 * the skin tables with sm_skin. Each hand pulses its scale forever in a ping-pong tween. The left
 * hand uses Go.to to grow toward 1.15, while the right uses Go.from to start at 1.15, so the two
 * pulse in opposite directions. Every frame the hand is placed on a circle of radius 4 around its
 * starting local position.
 */
using UnityEngine;

public class world_1_common_script_bubble_hand : MonoBehaviour {
    private static float SCALE_MAX = 1.15f;
	public bool m_left_hand = true;
    private static float ROTATE_RADIUS = 4.0f;
    private Transform m_transform;
    private Vector3 start_position;
    private Quaternion current_rotation;
    
	// Use this for initialization
	void Start () {
        m_transform = transform;
        tk2dSprite sprite = GetComponent<tk2dSprite>();
        start_position = m_transform.localPosition;
        if (m_left_hand)
        {
            sprite.SetSprite(game_manager.current_level_manager.m_loaded_sprite_collection, constants.SKIN_LEFTHAND[(int)worlds_common_level_manager.sm_skin]);
            Go.to(m_transform, 0.5f, new GoTweenConfig().scale(new Vector3(SCALE_MAX, SCALE_MAX, 1.0f)).setIterations(-1, GoLoopType.PingPong));
        }
        else
        {
            sprite.SetSprite(game_manager.current_level_manager.m_loaded_sprite_collection, constants.SKIN_RIGHTHAND[(int)worlds_common_level_manager.sm_skin]);
            Go.from(m_transform, 0.5f, new GoTweenConfig().scale(new Vector3(SCALE_MAX, SCALE_MAX, 1.0f)).setIterations(-1, GoLoopType.PingPong));
        }
        // GameObject.Find returns the first object with that name, so every hand instance sets the
        // same tail sprite.
        tk2dSprite tail_sprite = GameObject.Find("bubble_tail").GetComponent<tk2dSprite>();
        tail_sprite.SetSprite(game_manager.current_level_manager.m_loaded_sprite_collection, constants.SKIN_TAIL[(int)worlds_common_level_manager.sm_skin]);
	}
	
	// Update is called once per frame
	void Update () {
        if (m_left_hand)
        {
            // 180 degrees per second gives one full circle every 2 s. The left hand turns with a
            // positive z angle and the right hand with a negative one.
            current_rotation.eulerAngles += new Vector3(0.0f, 0.0f, 180.0f * Time.deltaTime);
        }
        else
        {
            current_rotation.eulerAngles -= new Vector3(0.0f, 0.0f, 180.0f * Time.deltaTime);
        }
        // The (0, 4, 0) offset is rotated about z and added to the start position. For example, at
        // 90 degrees the offset becomes (-4, 0, 0).
        m_transform.localPosition = current_rotation * new Vector3(0.0f, ROTATE_RADIUS, 0.0f) + start_position;
	}
}
