/*
 * Tracks a social-network user's profile-picture state and a list of friend records of the same
 * type. The friend accessors log and refuse out-of-range indexes or null friends instead of
 * throwing. IsAllInitialized adds its own check before deferring to the base class. The picture
 * creation date uses DateTime.MaxValue to mean "not set". destroy clears the friend list, restores
 * every field here to its starting value, and then calls the base reset.
 */
using System.Collections.Generic;

public class facebook_user_info : basic_user_info
{
    public bool m_user_has_profile_picture = false;
    public bool m_user_picture_loaded = false;
    public bool m_loaded_profile_picture_from_www = false;//(not from cache)
    private System.DateTime m_profile_picture_date_created = System.DateTime.MaxValue;
    public string m_user_profile_picture_url = string.Empty;
    private List<facebook_user_info> m_player_friends = new List<facebook_user_info>();

    public System.DateTime profile_picture_date_created
    {
        get
        {
            // This only logs and still returns MaxValue, so callers must compare against MaxValue
            // themselves to detect an unset date.
            if (m_profile_picture_date_created == System.DateTime.MaxValue)
            {
                debug_velvevio.log("tring to use user profile picture date created while its value not been initilized");
            }
            return m_profile_picture_date_created;
        }
        set
        {
            m_profile_picture_date_created = value;
        }
    }
    public int friends_count
    {
        get
        {
            return m_player_friends.Count;
        }
    }
    public string user_id_hash
    {
        get
        {
            // This is the decimal text of user_id's hash code, so it can carry a minus sign. For
            // example, a hash of -123 yields "-123".
            return user_id.GetHashCode().ToString();
        }
    }

    public override bool IsAllInitialized()
    {
        if (m_player_friends == null)
        {
            debug_velvevio.log("player friends are null");
            return false;
        }
        return base.IsAllInitialized();
    }

    public bool add_friend(facebook_user_info friend)
    {
        if(friend == null)
        {
            debug_velvevio.log("friend should not be null");
            return false;
        }
        // Duplicates are not checked, so the same friend can be added twice, and friends_count
        // then counts both entries.
        m_player_friends.Add(friend);
        return true;
    }
    public void clear_all_friends()
    {
        m_player_friends.Clear();
    }
    public bool remove_friend_at(int index)
    {
        // Valid indexes run from 0 to Count-1. With three friends, index 3 is rejected and false
        // is returned, leaving the list unchanged.
        if (index < 0 || index >= m_player_friends.Count)
        {
            debug_velvevio.log("index out of range");
            return false;
        }
        m_player_friends.RemoveAt(index);
        return true;
    }
    public facebook_user_info get_friend_at(int index)
    {
        if (index < 0 || index >= m_player_friends.Count)
        {
            debug_velvevio.log("index out of range");
            return null;
        }
        return m_player_friends[index];
    }
    /// <summary>
    /// This replaces an entry in place only, so it can never grow the list; add_friend is the only
    /// way to append.
    /// </summary>
    public bool set_friend_at(int index , facebook_user_info friend)
    {
        if (index < 0 || index >= m_player_friends.Count)
        {
            debug_velvevio.log("index out of range");
            return false;
        }
        if(friend == null)
        {
            debug_velvevio.log("friend is null");
            return false;
        }
        m_player_friends[index] = friend;
        return true;
        
    }
    public void destroy()
    {
        clear_all_friends();
        m_profile_picture_date_created = System.DateTime.MaxValue;
        m_user_profile_picture_url = string.Empty;

        m_user_has_profile_picture = false;
        m_user_picture_loaded = false;
        m_loaded_profile_picture_from_www = false;        
        reset();
    }
}
