/*
 * Tracks one shared combo chain across cannon entries. try_continue_combo starts or extends the
 * chain, and Update ends it once CHAIN_LINK_TIME_MAX seconds pass without a new link.
 * update_chain_numbers switches between showing the cannon screw sprites and showing the pooled
 * chain-number texts. All chain state and both pools are static, so every instance shares them:
 * Awake fills the text pool and Start gathers the screws only while the list is empty, and
 * OnDestroy clears it all so the next instance rebuilds them. As the chain grows, rising pitch
 * values are written to worlds_common_cannon.enter_cannon_pitch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class worlds_common_script_combo_chain : MonoBehaviour
{
	public worlds_common_script_combo_chain() {}
	
	static readonly Vector2 CHAIN_SCORE_TEXT_SCALE = new Vector2(170, 170);
	static readonly Vector3 CHAIN_SCORE_TEXT_SCALE_LARGE = new Vector3(350, 350, 1);
	
	static readonly float CHAIN_LINK_TIME_MAX = 1.5f;
	static readonly int MIN_CHAIN = 2;
	static readonly string YELLOW_SCREW_SPRITE_NAME = "worlds_common_cannon_screw";
	
	/// <summary>
	/// Pitch per chain step: count 2 gives 1.3, count 3 gives 1.6, count 4 gives 1.8, and count 5
	/// or more stays at 2.
	/// </summary>
	static readonly float[] ms_chain_pitch_values = {1.3f, 1.6f, 1.8f, 2f};
	
	/// <summary>
	/// Seconds since the last link, reset to 0 by each new link and counted up in Update only while
	/// the timer is in use.
	/// </summary>
	static float ms_chain_link_time = 0;
	static bool ms_chain_timer_in_use = false;
	/// <summary>
	/// Number of links after the first entry, so the first entry leaves it at 0.
	/// </summary>
	static int ms_chain_count = 0;
	
	/// <summary>
	/// Pool of ten texts built in Awake; the in-use list holds the ones lent to cannons by
	/// add_chain_number_to_cannon.
	/// </summary>
	static List<tk2dTextMesh> ms_chain_bounus_score_text = new List<tk2dTextMesh>();
	static List<tk2dTextMesh> ms_chain_bounus_score_text_in_use = new List<tk2dTextMesh>();
	static List<GameObject> ms_all_cannon_screws = new List<GameObject>();
	
	public void Awake()
	{
		// The pool is static, so only the first instance after a clear creates texts.
		if (ms_chain_bounus_score_text.Count == 0)
		{
			// creates 10 number game objects for when the chain gets high
			for (int cur_text = 0; cur_text < 10; cur_text++)
			{
				ms_chain_bounus_score_text.Add(((GameObject)GameObject.Instantiate(Resources.Load("menus_common_prefabs_text_mesh"), transform.position, Quaternion.identity)).GetComponent<tk2dTextMesh>());
				ms_chain_bounus_score_text[cur_text].text = "0";
				ms_chain_bounus_score_text[cur_text].anchor = TextAnchor.MiddleCenter;
				ms_chain_bounus_score_text[cur_text].color = Color.yellow;
				ms_chain_bounus_score_text[cur_text].maxChars = 30;
				ms_chain_bounus_score_text[cur_text].Commit();
				
				ms_chain_bounus_score_text[cur_text].gameObject.SetActive(false);
				ms_chain_bounus_score_text[cur_text].transform.localScale = CHAIN_SCORE_TEXT_SCALE;
				// Parking spot for texts not shown on a cannon; remove_chain_number_from_cannon
				// sends texts back here.
				ms_chain_bounus_score_text[cur_text].transform.position = new Vector3(-400, 0, -22);
			}
		}
	}
	
	public void Start()
	{
		// Needs game_manager.current_level_manager and its cannon list to be set by the time Start
		// runs.
		if (ms_all_cannon_screws.Count == 0)
		{
			for (int cur_cannon = 0; cur_cannon < game_manager.current_level_manager.all_cannons.Count; cur_cannon++)
			{
				ms_all_cannon_screws.Add(game_manager.current_level_manager.all_cannons[cur_cannon].screw_sprite.gameObject);
			}
		}
	}
	
	void Update()
	{
		// reset the chain if too much time has passed
		if (ms_chain_timer_in_use)
		{
			ms_chain_link_time += Time.deltaTime;
			
			// With the 1.5 s limit, a chain that gets no new link for 1.5 s of summed frame time
			// drops to 0. update_chain_numbers then hides the numbers and shows the screws again.
			if (ms_chain_link_time >= CHAIN_LINK_TIME_MAX)
			{
				ms_chain_timer_in_use = false;
				ms_chain_link_time = 0;
				ms_chain_count = 0;
				update_chain_numbers();
				
				debug_velvevio.log("Chain Time Ended");
			}
		}
	}
	
	void OnDestroy()
	{
		// Resetting the statics here lets the next instance start with no chain and refill both
		// pools.
		ms_chain_link_time = 0;
		ms_chain_timer_in_use = false;
		ms_chain_count = 0;
		ms_chain_bounus_score_text.Clear();
		ms_chain_bounus_score_text_in_use.Clear();
		ms_all_cannon_screws.Clear();
	}
	
	/// <summary>
	/// The first call only arms the timer, with count 0. Each later call within the limit adds one,
	/// so the third entry reaches count 2, which is MIN_CHAIN. Every call turns the screw yellow.
	/// While auto pilot is active, the chain is cancelled and the sprite is left as it is.
	/// </summary>
	public void try_continue_combo(tk2dSprite cannon_screw, tk2dTextMesh cannon_chain_text = null)
	{
		if (!worlds_common_auto_pilot.sm_active)
		{
			cannon_screw.SetSprite(YELLOW_SCREW_SPRITE_NAME);
			
			if (ms_chain_timer_in_use)
			{
				ms_chain_count++;
				ms_chain_link_time = 0;
				
				debug_velvevio.log("Chain @  ::::    " + ms_chain_count);
				
				if (ms_chain_count >= MIN_CHAIN)
				{
					// The table index is count minus MIN_CHAIN, and any count past the table's end
					// uses its last entry.
					if ((ms_chain_count - MIN_CHAIN < ms_chain_pitch_values.Length) && ((ms_chain_count - MIN_CHAIN) >= 0))
					{
						worlds_common_cannon.enter_cannon_pitch = (ms_chain_pitch_values[ms_chain_count - MIN_CHAIN]);
					}
					else
					{
						worlds_common_cannon.enter_cannon_pitch = (ms_chain_pitch_values[ms_chain_pitch_values.Length - 1]);
					}
				}
				
				update_chain_numbers(cannon_chain_text);
			}
			else
			{
				ms_chain_link_time = 0;
				ms_chain_count = 0;
				ms_chain_timer_in_use = true;
			}
		}
		else
		{
			ms_chain_timer_in_use = false;
			ms_chain_link_time = 0;
			ms_chain_count = 0;
		}
	}
	
	/// <summary>
	/// From MIN_CHAIN up, it hides the screws and shows every pooled text in white at base scale
	/// with count+1 capped at "9": count 2 shows "3" and count 12 shows "9". Below MIN_CHAIN it
	/// shows the screws and hides the texts.
	/// </summary>
	void update_chain_numbers(tk2dTextMesh cannon_chain_text = null)
	{
		if (ms_chain_count >= MIN_CHAIN)
		{
			// Turn off the screws that show when the player should jump
			if (ms_all_cannon_screws[0].activeSelf)
			{
				for (int cur_screw = 0; cur_screw < ms_all_cannon_screws.Count; cur_screw++)
				{
					ms_all_cannon_screws[cur_screw].SetActive(false);
				}
			}
			
			for (int cur_text = 0; cur_text < ms_chain_bounus_score_text.Count; cur_text++)
			{
				// Running scale or colour tweens are stopped first, so they cannot overwrite the
				// values reset just below.
				Go.killAllTweensWithTarget(ms_chain_bounus_score_text[cur_text].transform);
				Go.killAllTweensWithTarget(ms_chain_bounus_score_text[cur_text].transform.renderer.material);
				
				ms_chain_bounus_score_text[cur_text].gameObject.SetActive(true);
				ms_chain_bounus_score_text[cur_text].transform.renderer.material.color = Color.white;
				ms_chain_bounus_score_text[cur_text].transform.localScale = CHAIN_SCORE_TEXT_SCALE;
				ms_chain_bounus_score_text[cur_text].text = ms_chain_count + 1 > 9 ? "9" : (ms_chain_count + 1).ToString();
				ms_chain_bounus_score_text[cur_text].Commit();
				
				if (cannon_chain_text != null)
				{
					Go.killAllTweensWithTarget(cannon_chain_text.transform);
					
					// The given cannon text grows to the large scale over 0.25 s and then fades
					// its alpha to zero over 0.35 s.
					Go.to(cannon_chain_text.transform, 0.25f, new GoTweenConfig().scale(CHAIN_SCORE_TEXT_SCALE_LARGE, false).setEaseType(GoEaseType.SineOut).onComplete(c =>
					{
						cannon_chain_text.transform.renderer.material.colorTo(0.35f, new Color(1, 1, 1, 0), GoMaterialColorType.Color);
					}));
				}
			}
		}
		else
		{
			for (int cur_screw = 0; cur_screw < ms_all_cannon_screws.Count; cur_screw++)
			{
				ms_all_cannon_screws[cur_screw].SetActive(true);
			}
			
			for (int cur_text = 0; cur_text < ms_chain_bounus_score_text.Count; cur_text++)
			{
				ms_chain_bounus_score_text[cur_text].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns the first pooled text not in use, parented to the cannon 24 units above its origin.
	/// Returns null when all ten are lent.
	/// </summary>
	public tk2dTextMesh add_chain_number_to_cannon(Transform cannon_transform)
	{
		for (int cur_text = 0; cur_text < ms_chain_bounus_score_text.Count; cur_text++)
		{
			if (!ms_chain_bounus_score_text_in_use.Contains(ms_chain_bounus_score_text[cur_text]))
			{
				ms_chain_bounus_score_text_in_use.Add(ms_chain_bounus_score_text[cur_text]);
				
				ms_chain_bounus_score_text[cur_text].transform.parent = cannon_transform;
				ms_chain_bounus_score_text[cur_text].transform.localScale = CHAIN_SCORE_TEXT_SCALE;
				ms_chain_bounus_score_text[cur_text].transform.localPosition = new Vector3(0, 24, -1);
				return ms_chain_bounus_score_text[cur_text];
			}
		}
		return null;
	}
	
	public void remove_chain_number_from_cannon(tk2dTextMesh text)
	{
		// A null text is ignored. A returned text keeps its parent but moves to the parking spot
		// and can be lent again.
		if (text != null)
		{
			text.transform.position = new Vector3(-400, 0, -22);
			ms_chain_bounus_score_text_in_use.Remove(text);
		}
	}
}
