/*
 * Flashes a set of coin meshes for a limited time once a player-type object touches the trigger,
 * then destroys the coin groups. Awake collects the MeshFilters under every assigned group, checks
 * that they are all tagged "coin", keeps their shared meshes, sizes one color buffer and builds
 * two gradients. Once Activate sets the active flag, Update samples a gradient each frame, fills
 * the buffer with that single color and writes it to every mesh. An instance that references
 * another cannon skips all setup and forwards Activate to that cannon's script, so only the
 * referenced instance runs the flash.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_coin_run : MonoBehaviour
{
	/// <summary>
	/// Seconds of flashing left; Update counts it down and destroys the groups once it drops below
	/// zero.
	/// </summary>
	public float m_life_time = 10.0f;
	/// <summary>
	/// When the remaining life drops below this, Update switches to the last-call gradient; with
	/// the defaults of 10 and 3 that happens after 7 seconds of flashing.
	/// </summary>
	public float m_last_call_time = 3.0f;
	public float m_flash_time = 1.0f;
	/// <summary>
	/// Overwrites m_flash_time for good once the last call starts, so each flash cycle shrinks from
	/// 1 second to 0.25 seconds.
	/// </summary>
	public float m_last_call_flash_time = 0.25f;
	public List<GameObject> m_coin_run_groups;

	public GameObject m_original_coin_run_cannon;
	private Gradient m_gradient;
	private Gradient m_gradient_last_call;
	private bool m_active = false;
	
	// List of all the coin meshes that kept by children
	private Mesh[] m_list_coins;
	
	// Count of the coins
	private int m_number_coins;
	
	// Colors of the mesh
	private Color[] m_coin_colors;
	
	// Count of the colors
	private int m_coin_number_colors;
	
	// Used to calculate the time
	private float m_flash_timer = 0.0f;
	
	// If not null, this cannon is cloned from the original cannon
	private worlds_common_script_coin_run m_original_coin_run_script = null;
	
	void Awake()
	{
		if (m_original_coin_run_cannon != null)
		{
			m_original_coin_run_script = m_original_coin_run_cannon.GetComponent<worlds_common_script_coin_run>();
		}
		
		// Setup runs only on a cannon with no referenced original; a copy keeps m_list_coins null
		// and relies on the forwarding in Activate.
		if (m_coin_run_groups.Count > 0 && m_original_coin_run_script == null)
		{	
			// Calculate the total counts of the coins
			m_number_coins = 0;
			List<MeshFilter> all_coins_in_the_groups = new List<MeshFilter>();
			foreach(var coin_run_group in m_coin_run_groups)
			{
				if (coin_run_group != null)
				{
					MeshFilter[] coins = coin_run_group.GetComponentsInChildren<MeshFilter>();
					if (coins != null && coins.Length > 0)
					{
						m_number_coins += coins.Length;
						all_coins_in_the_groups.AddRange(coins);
					}
				}
			}
			
			if (m_number_coins > 0)
			{
				// Fill m_list_coins with all coins in the groups
				m_list_coins = new Mesh[m_number_coins];
				
				for(int i = 0; i < m_number_coins; ++i)
				{
					// A single untagged mesh aborts setup with m_list_coins set to null, which
					// makes Activate refuse to start this cannon, so Update never runs without the
					// gradients.
					if (!all_coins_in_the_groups[i].CompareTag("coin"))
					{
						debug_velvevio.log("In coin_run_group, An object is not a coin", false);
						m_list_coins = null;
						return;
					}
					
					// A shared mesh is the asset used by every renderer that references it, so the
					// colors written in Update recolor every object using that mesh, not only
					// these coins.
					m_list_coins[i] = all_coins_in_the_groups[i].sharedMesh;
				}
				
				// The number of colors should equal to the number of vertices
				m_coin_number_colors = all_coins_in_the_groups[0].sharedMesh.vertices.Length;
				m_coin_colors 		 = new Color[m_coin_number_colors];
			}
			
			// Normal flash: fully opaque white at both ends with red (255, 68, 68) in the middle,
			// so at 0.5 seconds into a 1-second cycle the coins are pure red.
			GradientColorKey[] color_key = new GradientColorKey[3];
			color_key[0].color = new Color32(255, 255, 255, 255);
			color_key[0].time = 0f;
			color_key[1].color = new Color32(255, 68, 68, 255);
			color_key[1].time = 0.5f;
			color_key[2].color = new Color32(255, 255, 255, 255);
			color_key[2].time = 1f;
			
			GradientAlphaKey[] alpha_key = new GradientAlphaKey[2];
			alpha_key[0].alpha = 1f;
			alpha_key[0].time = 0f;
			alpha_key[1].alpha = 1f;
			alpha_key[1].time = 1f;
			
			m_gradient = new Gradient();
			m_gradient.SetKeys(color_key, alpha_key);
			
			color_key = new GradientColorKey[4];
			color_key[0].color = new Color32(255, 255, 255, 255);
			color_key[0].time = 0f;
			color_key[1].color = new Color32(255, 68, 68, 255);
			color_key[1].time = 0.3f;
			color_key[2].color = new Color32(255, 68, 68, 255);
			color_key[2].time = 0.7f;
			color_key[3].color = new Color32(255, 255, 255, 255);
			color_key[3].time = 1f;
			
			// The last-call gradient also fades alpha: transparent up to 0.1, opaque from 0.3 to
			// 0.7 and transparent again from 0.9, so the short flashes blink in and out.
			alpha_key = new GradientAlphaKey[4];
			alpha_key[0].alpha = 0f;
			alpha_key[0].time = 0.1f;
			alpha_key[1].alpha = 1f;
			alpha_key[1].time = 0.3f;
			alpha_key[2].alpha = 1f;
			alpha_key[2].time = 0.7f;
			alpha_key[3].alpha = 0f;
			alpha_key[3].time = 0.9f;
			
			m_gradient_last_call = new Gradient();
			m_gradient_last_call.SetKeys(color_key, alpha_key);
		}
		else
		{
			debug_velvevio.log("coin_run_group is not assigned", false);
		}
	}
	
	void Update()
	{
		if (m_active && !game_manager.is_game_paused())
		{
			m_life_time -= Time.deltaTime;
			
			// Calculate the flash time
			m_flash_timer += Time.deltaTime;
			
			// Get the color
			Color clr;
			if (m_life_time < m_last_call_time)
			{
				m_flash_time = m_last_call_flash_time;
				// With the 0.25-second cycle, a flash timer of 0.125 samples position 0.5, inside
				// the opaque red stretch between 0.3 and 0.7.
				clr = m_gradient_last_call.Evaluate(m_flash_timer / m_flash_time);
			}
			else
				clr = m_gradient.Evaluate(m_flash_timer / m_flash_time);
			
			// Set the color buffer
			for(int i = 0; i < m_coin_number_colors; ++i)
				m_coin_colors[i] = clr;
			
			// Change the color of all coins
			for(int i = 0; i < m_number_coins; ++i)
			{
				if (m_list_coins[i] != null)
					m_list_coins[i].colors = m_coin_colors;
			}
			
			// The timer is reset only after it passes the cycle length, so on the last frame of a
			// cycle the sampled position can be slightly above 1.
			if (m_flash_timer > m_flash_time)
			{
				m_flash_timer = 0.0f;
			}
			
			if (m_life_time < 0.0f)
			{
				// Clearing the flag first stops any further recoloring of meshes whose groups are
				// being destroyed.
				m_active = false;
				// Destroy all groups after m_life_time
				foreach(var coin_run_group in m_coin_run_groups)
				{
					Destroy(coin_run_group);
				}
			}
		}
	}	
	
	void OnTriggerEnter(Collider collider_info)
	{
		if (collider_info.CompareTag("Player") 		 ||
			collider_info.CompareTag("lunar_lander") ||
			collider_info.CompareTag("bubble") 		 ||
			collider_info.CompareTag("geyser")
			)
		{
			Activate();
		}
	}
	
	public void Activate()
	{
		// Starts only when this is a copy, or when Awake found at least one group and every
		// gathered mesh was a coin.
		if(m_original_coin_run_script != null || (m_coin_run_groups.Count > 0 && m_list_coins != null))
		{
			if (m_original_coin_run_script != null)
			{
				m_original_coin_run_script.Activate();
			}
			else
			{
				m_active = true;
			}
		}
	}
}
