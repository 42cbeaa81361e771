using UnityEngine;

// Holds, in the boot scene, the secret from which the save data's encryption key is derived.
public class common_script_data : MonoBehaviour
{
	public string data = "super_kid_cannon_user_data";
}
