/*
 * Trigger handler for the tongue tip. Bubbles are popped and make the tongue retract, and contact
 * with the player sends an analytics event. Once the tongue has grown past the enemy's minimum
 * scale, touching anything outside a fixed list of pass-through tags also retracts it. The owning
 * enemy is found from the grandparent transform in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class world_1_common_script_sophia_tongue : MonoBehaviour, worlds_common_player_is_attachable
{
    world_1_common_ai_sophia_enemy m_sophia;

    void Start()
    {
        m_sophia = transform.parent.parent.GetComponent<world_1_common_ai_sophia_enemy>();

        if (m_sophia == null)
        {
            debug_velvevio.log("Tongue script is not attached properly to the tongue child of the sophia enemy", true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_ENEMY);
        }
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.CompareTag("bubble"))
        {
            world_1_common_script_bubble bubble = collider.gameObject.GetComponent<world_1_common_script_bubble>();
            if (bubble != null)
            {
                bubble.pop_bubble();
            }
            // Retracting only sets a direction and a flag, so a second call from the scale check
            // below changes nothing.
            m_sophia.retract_tongue();
        }
        else if (collider.gameObject.CompareTag("Player"))
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            parameters.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
            // Effect value 0 sets this event apart from the net's, which sends the same event with
            // effect value 1.
            parameters.Add(constants.FLURRY_PARAM_VALUES[9], constants.FLURRY_EFFECT_FROM_GAMEPLAY_VALUES[0]);
            // The cannon index is the position of the player's last attached cannon in
            // all_cannons, or -1 if that cannon is not in the list.
            parameters.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());

            Apsalar.SendEvent(parameters, constants.FLURRY_EVENT_VALUES[4]);
        }

        // retract the tongue if it has grown past its minimum size and it hits something it can not pass through
        if (m_sophia.tongue_scale > world_1_common_ai_sophia_enemy.MIN_TONGUE_SCALE_X)
        {
            GameObject other_obj = collider.gameObject;
            // The Player tag is not listed, so hitting the player past the minimum scale also
            // starts retraction.
            if (!(other_obj.CompareTag("enemy") ||
                other_obj.CompareTag("obj_act") ||
                other_obj.CompareTag("enemy_weapon") ||
                other_obj.CompareTag("coin") ||
                other_obj.CompareTag("collectible") ||
                other_obj.CompareTag("activation_group") ||
                other_obj.CompareTag("layering") ||
                other_obj.CompareTag("power_up_1") ||
                other_obj.CompareTag("power_up_2")))
            {
                m_sophia.retract_tongue();
            }
        }
    }

    #region Attachment implementation
    /// <summary>
    /// The attachment callbacks take no action for the tongue.
    /// </summary>
    public void did_attach(GameObject game_object)
    {
    }

    public void did_detach(GameObject game_object)
    {
    }
    #endregion

}
