/*
 * Shows how many stars a level's best score earned. set_up converts that score to a star count and
 * detaches the object. LateUpdate then reapplies full or dim colours to every star each frame.
 */
using UnityEngine;

public class menu_world_select_map_level_stars : MonoBehaviour
{
    private int m_number_of_stars_earned;
    /// <summary>
    /// Translucent black for stars not earned.
    /// </summary>
    Color star_off_color = new Color(0, 0, 0, 0.75f);
    Color star_full_color = new Color(1, 1, 1, 1);

    public tk2dSprite[] stars;
    public Transform m_wings;

    public void set_up(game_manager.game_worlds world, game_manager.game_levels level)
    {
        int score = game_manager.get_best_score_for_level(world, level);
        m_number_of_stars_earned = game_manager.instance.get_num_stars_score(score, world, level);
        for (int i = 0; i < stars.Length; ++i)
        {
            // Stars at index count or above stay dim. With two earned, stars[2] onward dim.
            if (i > m_number_of_stars_earned - 1)
            {
                stars[i].color = star_off_color;
            }
        }
        transform.parent = null;
    }

    private void LateUpdate()
    {
        for (int i = 0; i < stars.Length; ++i)
        {
            if (i > m_number_of_stars_earned - 1)
            {
                stars[i].color = star_off_color;
            }
            else
            {
                // Runs only when at least one star is earned, so zero stars leaves the wings
                // untouched.
                m_wings.gameObject.SetActive(true);
                stars[i].color = star_full_color;
            }
        }
    }
}
