/*
 * Holds a level's saved state: a vertical range for objects, the last cannon id, and the ids of
 * objects in the save region, kept as ints in an ArrayList. SerializeToString writes it as
 * "min;max;cannon;id<id<", and DeserializeFromString parses that same layout back or returns null
 * if any part fails.
 */
using System;
using System.Collections;

public class level_save_info
{
    public float m_min_object_y;
    public float m_max_object_y;
    public int m_last_cannon_id;
    public ArrayList m_objects_in_save_region;

    // constructor
    public level_save_info()
    {
        m_objects_in_save_region = new ArrayList();
    }

    // functions to convert this info to/from a string 
    public static string SerializeToString(level_save_info info)
    {
        // For example, min 10.5, max 200, cannon 4 and ids 7 and 9 give "10.5;200;4;7<9<", where
        // each id carries a trailing '<'.
        string info_string = info.m_min_object_y + ";" + info.m_max_object_y + ";" + info.m_last_cannon_id + ";";
        foreach (int scene_object_id in info.m_objects_in_save_region)
        {
            info_string += scene_object_id + "<";
        }
        return info_string;
    }
    public static level_save_info DeserializeFromString(string data)
    {
        level_save_info info = new level_save_info();
        try
        {
            string[] split_data = data.Split(new char[] { ';' });
            info.m_min_object_y = float.Parse(split_data[0]);
            info.m_max_object_y = float.Parse(split_data[1]);
            info.m_last_cannon_id = int.Parse(split_data[2]);
            string[] split_collectibles = split_data[3].Split(new char[] { '<' });
            foreach (string collectible_string in split_collectibles)
            {
                // Splitting "7<9<" yields "7", "9" and a trailing empty piece, which is skipped;
                // with no ids the fourth field is empty and the list stays empty.
                if (collectible_string.Length > 0)
                {
                    info.m_objects_in_save_region.Add(int.Parse(collectible_string));
                }
            }
        }
        catch (Exception e)
        {
            // A missing field or an unparsable number ends up here, so callers get null rather
            // than a half-filled object.
            debug_velvevio.log(e.ToString(), true, true, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            info = null;
        }
        return info;
    }
}
