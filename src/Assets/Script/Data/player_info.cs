/// <summary>
/// Stores a player's costume, UTC timestamps, current level score and one score per level. Each
/// starts at uint.MaxValue as a "not set" marker. IsAllInitialized logs and returns false at the
/// first field still holding that marker, checking the per-level scores last, and otherwise defers
/// to the base class.
/// </summary>
public class player_info : basic_user_info
{
    public uint m_costume = uint.MaxValue;
    /// <summary>
    /// The ulong timestamps also use uint.MaxValue (4294967295) rather than ulong.MaxValue as their
    /// marker, matching the comparisons in IsAllInitialized.
    /// </summary>
    public ulong m_utc_started = uint.MaxValue;
    public ulong m_utc_last_played = uint.MaxValue;
    public ulong m_utc_daily_gift = uint.MaxValue;

    public uint m_level_score = uint.MaxValue;
    public uint[] m_all_level_scores = new uint[30];

    public player_info()
    {
        for (int i = 0; i != m_all_level_scores.Length; ++i)
	    {
            m_all_level_scores[i] = uint.MaxValue;
	    }
    }
    
    public override bool IsAllInitialized()
    {
        if (m_costume == uint.MaxValue)
        {
            debug_velvevio.log("costume not been initialized");
            return false;
        }
        if (m_utc_started == uint.MaxValue)
        {
            debug_velvevio.log("utc started not been initialized");
            return false;
        }
        if (m_utc_last_played == uint.MaxValue)
        {
            debug_velvevio.log("utc last played not been initialized");
            return false;
        }
        if (m_utc_daily_gift == uint.MaxValue)
        {
            debug_velvevio.log("utc daily gift not been initialized");
            return false;
        }
        if (m_level_score == uint.MaxValue)
        {
            debug_velvevio.log("level score not been initialized");
            return false;
        }
        // Each of the 30 entries must be set; a single leftover marker fails the whole check.
        for (int i = 0; i != m_all_level_scores.Length; ++i)
        {
            if (m_all_level_scores[i] == uint.MaxValue)
            {
                debug_velvevio.log("all level scores not been initialized");
                return false;
            }
        }

        return base.IsAllInitialized();
    }
}
