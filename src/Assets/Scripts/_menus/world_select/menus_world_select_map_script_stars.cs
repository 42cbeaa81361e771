/*
 * Shows the player's total star count in a text mesh, setting it at Start and then recomputing it
 * every 2 seconds instead of every frame; Commit follows each change so the mesh shows the new
 * text.
 */
using UnityEngine;

public class menus_world_select_map_script_stars : MonoBehaviour
{
    public tk2dTextMesh m_stars_text;

    private float m_star_refresh_counter = 0.0f;

    private void Start()
    {
        int star_count = game_manager.calculate_total_stars();
        m_stars_text.text = star_count.ToString();
        m_stars_text.Commit();

        m_star_refresh_counter = 2.0f;
    }

    private void Update()
    {
        m_star_refresh_counter -= Time.deltaTime;

        if (m_star_refresh_counter <= 0.0f)
        {
            int star_count = game_manager.calculate_total_stars();
            m_stars_text.text = star_count.ToString();
            m_stars_text.Commit();

            m_star_refresh_counter = 2.0f;
        }
    }
}
