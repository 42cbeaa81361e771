/*
 * A MonoBehaviour with two static methods whose empty bodies make calls to them have no effect.
 */
using UnityEngine;

public class game_map_data : MonoBehaviour
{
    public static void db_login()
    {
    }
    
    public static void map_visited()
    {
    }
}
