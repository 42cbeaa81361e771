using UnityEngine;

//This is the class for the reusable user info
public class basic_user_info
{
	public const string DEFAULT_STRING_VALUE = "";
	//Added a default string value because previous version might have a crash bug
	private string m_user_id = string.Empty;
	public string m_user_full_name = string.Empty;
	public string m_user_first_name = string.Empty;
	public string m_user_last_name = string.Empty;
	private Texture m_user_profile_picture;

	//used for user invite and achievment
	public string user_id
	{
		get
		{
			if( m_user_id == string.Empty )
			{
                debug_velvevio.log("trying to use a user id that is invalid");
			}
			return m_user_id;
		}
		set
		{
			if( value == string.Empty )
			{
                debug_velvevio.log("trying to assign a invalid value to user id");
			}
			m_user_id = value;
		}
	}

	//used for achievment
	public Texture user_profile_picture
	{
		get
		{
			if( m_user_profile_picture == null )
			{
                debug_velvevio.log("trying to use a null user profile picture");
			}
			return m_user_profile_picture;
		}
		set
		{
			if( value == null )
			{
                debug_velvevio.log("assigning a null reference to user profile picture, this process will be ignored");
			}
			else
			{
				m_user_profile_picture = value;
			}
		}
	}

	//virtual function: to check whether the user info has been initialized, for derived class there are sub process to implement it.
	public virtual bool IsAllInitialized()
	{
		if( m_user_id == string.Empty )
		{
            debug_velvevio.log("user id not been initialized");
			return false;
		}
		if( m_user_full_name == string.Empty )
		{
            debug_velvevio.log("user full name not been initialized");
			return false;
		}
		if( m_user_first_name == string.Empty )
		{
            debug_velvevio.log("user first name not been initialized");
			return false;
		}
		if( m_user_last_name == string.Empty )
		{
            debug_velvevio.log("user last name not been initialized");
			return false;
		}
		if( m_user_profile_picture == null )
		{
			return false;
		}
		return true;
	}
	
	//reset info
	public void reset()
	{
		m_user_id = string.Empty;
		m_user_full_name = string.Empty;
		m_user_first_name = string.Empty;
		m_user_last_name = string.Empty;
		m_user_profile_picture = null;
	}
}
