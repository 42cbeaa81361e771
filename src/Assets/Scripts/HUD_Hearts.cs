using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_hud_hearts : MonoBehaviour
{
	const string SPRITE_NAME_HEART_FILLED = "in_game_hud_heart_full";
	const string SPRITE_NAME_HEART_EMPTY = "in_game_hud_heart_dark";
	
	/// <summary>
	/// Seven slots: the first five form the top row, the last two a second row 25.5 units lower.
	/// The array length must equal MAX_HEARTS because Awake reads one entry per heart.
	/// </summary>
	private readonly Vector2[] HEART_POSITIIONS	=
	{
		new Vector2 (-231.0f, 12.5f),
		new Vector2 (-211.0f, 12.5f),
		new Vector2 (-192.0f, 12.5f),
		new Vector2 (-172.0f, 12.5f),
		new Vector2 (-152.0f, 12.5f),
		new Vector2 (-213.0f, -13.0f),
		new Vector2 (-193.0f, -13.0f)
	};
	
	const int MAX_HEARTS = 7;
	public GameObject m_prefabs_hud_heart = null;
	
	/// <summary>
	/// m_hearts_unlocked is a count; m_heart_count is the index of the last filled heart, so -1
	/// means none are filled.
	/// </summary>
	int m_hearts_unlocked;
	int m_heart_count;
	
	List<tk2dSprite> m_list_of_haert_sprites = new List<tk2dSprite>();
	
	public int heart_count { get { return m_heart_count; } }
	public int hearts_unlocked { get { return m_hearts_unlocked; } }
	
	void Awake()
	{
		// get_initial_lives must be at most MAX_HEARTS, or the loop filling unlocked hearts
		// indexes past the seven sprites.
		m_hearts_unlocked = game_manager.get_initial_lives();
		m_heart_count = m_hearts_unlocked - 1; // NOTE: hearts_unlocked is the count not the index so have to subtract one
		
		for (int cur_heart = 0; cur_heart < MAX_HEARTS; cur_heart++)
		{
			GameObject heart = GameObject.Instantiate(m_prefabs_hud_heart, Vector3.zero, Quaternion.identity) as GameObject;
			heart.transform.parent = transform;
			heart.transform.localPosition = HEART_POSITIIONS[cur_heart];
			
			m_list_of_haert_sprites.Add(heart.GetComponent<tk2dSprite>());
		}
		
		for (int cur_heart = 0; cur_heart < m_hearts_unlocked; cur_heart++)
		{
			m_list_of_haert_sprites[cur_heart].gameObject.SetActive(true);
			m_list_of_haert_sprites[cur_heart].SetSprite(SPRITE_NAME_HEART_FILLED);
		}
		
		// Slots beyond the unlocked count stay hidden until a refill or add turns them on.
		for (int cur_heart = m_hearts_unlocked; cur_heart < MAX_HEARTS; cur_heart++)
		{
			m_list_of_haert_sprites[cur_heart].gameObject.SetActive(false);
		}
		
	}
	
	public void set_unlocked_hearts(int amount_of_unlocked_hearts, bool should_refill_hearts = true)
	{
		debug_velvevio.log("UNLOCKED HEARTS SET TO :: " + amount_of_unlocked_hearts);
		
		// Only the upper bound is clamped; an input of 9 stores 7.
		if (amount_of_unlocked_hearts >= MAX_HEARTS)
			m_hearts_unlocked = MAX_HEARTS;
		else
			m_hearts_unlocked = amount_of_unlocked_hearts;

		// Without a refill, newly unlocked slots stay hidden.
		if (should_refill_hearts)
			refill_hearts(); //NOTE: perma add hearts / changing world maybe max out hearts
	}
	
	public void refill_hearts()
	{
		int hearts_added = 0;
		debug_velvevio.log("REFILLING ALL HEARTS :: " + (m_heart_count+1) + "/" + m_hearts_unlocked + " -> " + m_hearts_unlocked + "/" + m_hearts_unlocked);
		m_heart_count = 0;
		
		// NOTE:turn on the hearts currently available
		do
		{
			m_list_of_haert_sprites[m_heart_count].SetSprite(SPRITE_NAME_HEART_FILLED);
			m_list_of_haert_sprites[m_heart_count].gameObject.SetActive(true);
			m_heart_count++; hearts_added++;
		}while (hearts_added <= m_hearts_unlocked - 1);
		
		// NOTE: heart count is an index, the loop leaves it one past the last heart
		m_heart_count--;
	}
	
	public void add_hearts(int amount)
	{
		// dont add hearts if player is at max (should never happen like this)
		if(m_heart_count >=  m_hearts_unlocked - 1) return;
		
		int hearts_added = 0;
		debug_velvevio.log("ADDING HEARTS :: +" + amount);
		
		// A negative amount is treated as adding that many hearts.
		amount = Mathf.Abs(amount);
		if (m_heart_count < 0)
			m_heart_count = 0;
		else
			m_heart_count++; // NOTE: move to the first empty heart
		
		// NOTE: if adding more hearts then player has and then some
		if (amount + m_heart_count > m_hearts_unlocked)
		{
			// With index 1 and 5 unlocked, adding 10 moves to slot 2 and clamps to 3 hearts,
			// filling slots 2 to 4; the index ends at 4.
			amount = m_hearts_unlocked - m_heart_count;
			debug_velvevio.log("adding more hearts then player has earned, setting hearts = to hearts unlocked (" + m_hearts_unlocked + ")");
		}
		
		do
		{
			if (m_heart_count >= m_list_of_haert_sprites.Count)
			{
				debug_velvevio.log("HEART ERROR: ADDING TOO MANY HEARTS!");
				break;
			}
			
			//NOTE:if hearts are being updated but the 'unlocked value' has not changed
			// turn on the heart
			m_list_of_haert_sprites[m_heart_count].SetSprite(SPRITE_NAME_HEART_FILLED);
			m_list_of_haert_sprites[m_heart_count].gameObject.SetActive(true);
			m_heart_count++; hearts_added++;
		}while (hearts_added <= amount - 1);
		
		//NOTE: the 'hearts added' if still going through the while loop will be amount + 1 so need to subtract one
		// have to do that for when adding between 1-hearts unlocked (also need to make sure hearts_added isnt zero!)
		if (m_heart_count > 0)
			m_heart_count--;
	}
	
	public void remove_hearts(int amount)
	{
		// make sure the player wont go negative beyond the inital hearts given (shouldnt happen anyway).
		if (m_heart_count < 0)
			return;
		
		int hearts_removed = 0;
		debug_velvevio.log("REMOVING HEARTS :: -" + amount);
		
		//NOTE: if removing more hearts then player has and then some
		if (m_heart_count - amount < 0)
		{
			// With index 2, removing 5 clamps to 2 and empties slots 2 and 1, leaving the index at
			// 0.
			amount = m_heart_count;
			debug_velvevio.log("removing more hearts then player has, setting hearts to remove = to heart count 0 (" + m_heart_count + ")");
		}
		
		// Being a do-while, this empties one heart even when amount is 0.
		do
		{
			m_list_of_haert_sprites[m_heart_count].SetSprite(SPRITE_NAME_HEART_EMPTY);
			m_list_of_haert_sprites[m_heart_count].gameObject.SetActive(true);
			m_heart_count--; hearts_removed++;
		}while (hearts_removed <= amount - 1);
	}
}
