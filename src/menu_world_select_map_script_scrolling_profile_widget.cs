using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class menu_world_select_map_script_scrolling_profile_widget : menus_common_script_scrolling_widget
{
  //================================Private Fields===============================//

  private string m_selected_world_level;
  private Transform loading;
  private GameObject m_network_error_box;
  private GameObject m_map_store_reference;
  private List<player_info> m_leaderboard_list;
  private static worlds_common_script_audio_manager.channel_properties ms_channle_properties = new worlds_common_script_audio_manager.channel_properties();
  private static readonly Vector3 VIEWPORT_CENTER = new Vector3(0.5f, 0.5f, 0.0f);
  public tk2dTextMesh m_level_text;
  private bool m_double_login_recieved;
  private bool m_waiting_for_server = true;
  private float m_server_time_out_duration;   //The Amount of time it will take for the server to simply time out... 

	//================================Public Funtions===================================//
  public AudioClip m_button_press_audio;

  //================================Unity Funtions==================================//

  void Awake()
  {
    Go.pauseAllTweens();

    m_scrolling_panel_prefab  = Resources.Load("menu_world_select_map_script_profile_list_panel") as GameObject;
    m_scroll_parent           = transform.FindChild("scroll_parent");
    m_mask_top                = transform.FindChild("mask_top").gameObject;
    m_mask_bottom             = transform.FindChild("mask_bottom").gameObject;
    m_scroll_bg               = transform.FindChild("scroll_bg").gameObject;

    m_widget_type = menus_common_script_scrolling_widget.scrolling_widget_type.PROFILE_LEADERBOARD;
  }

  public void should_render(bool yes_or_not)
  {
    MeshRenderer[] mrs = transform.GetComponentsInChildren<MeshRenderer>();

    for (int i = 0; i != mrs.Length; ++i)
    {
      mrs[i].renderer.enabled = yes_or_not;
    }
  }

  public override void create_scrolling_list()
  {
    Vector3 tmpVect;

    tmpVect = common_script_camera.instance.camera.ViewportToWorldPoint(VIEWPORT_CENTER);
    tmpVect.z = -120.0f;
    transform.localScale = Vector3.one;
    transform.position = tmpVect;
  }

  //Overridable in child classes.
  public override void initialize_scrolling_panel(GameObject panel_object, int which_panel)
  {
    menu_world_select_map_script_profile_list_panel this_panel = panel_object.GetComponent<menu_world_select_map_script_profile_list_panel>();

    if ((m_leaderboard_list[which_panel].user_id == game_db.instance.m_facebook_db.user_info.user_id))
    {
      if (which_panel == 0)
      {
        scroll_to_place = 0;
      }
      else if (which_panel == m_leaderboard_list.Count - 1)
      {
        if(m_widget_type == menus_common_script_scrolling_widget.scrolling_widget_type.PROFILE_LEADERBOARD)
        {
          if (m_leaderboard_list.Count > 4)
          {
            scroll_to_place = (which_panel - 2);
          }
          else if (m_leaderboard_list.Count == 4)
          {
            scroll_to_place = 1;
          }
          else
          {
            scroll_to_place = 0;
          }
        }
        else
        {
          if (m_leaderboard_list.Count > 3)
          {
            scroll_to_place = (which_panel - 2);
          }
          else
          {
            scroll_to_place = 0;
          }
        }
      }
      else
      {
        scroll_to_place = which_panel - 1;
      }
    }
    
    this_panel.initialize(m_leaderboard_list[which_panel].user_id, which_panel + 1, m_leaderboard_list[which_panel].m_level_score, m_leaderboard_list[which_panel].m_costume);
  }
  
  protected void Start ()
  {
    base.Start();

    if (GetComponent<sound_player>().using_sound == true)
    {
      GetComponent<sound_player>().load(load_complete);
    }
    else
    {
      ms_channle_properties.audio_clip = m_button_press_audio;
    }

    ms_channle_properties.single_channel = false;
  }

  public void load_complete()
  {
    ms_channle_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
  }

  //Overridable in child classes for functionality when a player is selected.
  //But must be over ridden ...
  public override void panel_selected(GameObject panel_object)
  {
  }

  //================================Main Function====================================//
  public void complete_scrolling_list()
  {
    draw_scrolling_list(m_leaderboard_list.Count);
    
    scroll_list_from_top_to_place();
  }

  //Get the friends list...
  public void initialize(string level_selected, string world_selected, GameObject map_store = null)
  {
    m_transform             = transform;
    m_mask_top_transform    = m_mask_top.transform;
    m_mask_bottom_transform = m_mask_bottom.transform;
    m_selected_world_level  = world_selected;

    //Using "Friend" scenario
    if (map_store != null)
    {
      m_map_store_reference = map_store;
      m_map_store_reference.gameObject.SetActive(false);
    }

    m_server_time_out_duration  = constants.SERVER_TIME_OUT_DURATION;
    m_waiting_for_server        = true;

    game_db.instance.get_friend_level_scores(level_selected, get_friend_list_callback);
  }

  //================================Unity Functions==========================================//
  void Update()
  {
    base.Update();

    //check to see if the time_out duration less than 0... 
    //Run the actions once to disable all the items on the menu...
    if (m_waiting_for_server == true && m_server_time_out_duration >= 0)
    {
      //Continue to decrement the time_out_duration until it reaches 0... once it reaches 0 we time activate 
      //the network error message once and do not allow the server to return anything...
      m_server_time_out_duration -= Time.deltaTime;
      if (m_server_time_out_duration < 0)
      {
        m_waiting_for_server = false;

        debug_velvevio.log("get friends list callback not recieved", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
			  common_script_dialog_box_base box_base_script;
			  box_base_script = GetComponent<common_script_dialog_box_base>();
			  box_base_script.animation_loading_stop(); //Remove the loading Icon from the Map.

        m_network_error_box = game_db.instance.create_dialog_with_message(true, "");

        //Get that classes dialog box script
        box_base_script = m_network_error_box.GetComponent<common_script_dialog_box_base>();

        //Set it up as a genaric network error
        box_base_script.set_up_as_genaric_error("", locale.NETWORK_ERROR_MESSAGE, null, true);

        box_base_script.button_1_button_script.targetObject = this.gameObject;
        box_base_script.button_x_button_script.targetObject = this.gameObject;
        box_base_script.button_1_button_script.messageName = "error_ok";
        box_base_script.button_x_button_script.messageName = "error_ok";

        //Set the delegate calls to call the error_ok function...
        box_base_script.button_1_button_script.ButtonPressedEvent += delegate (tk2dButton source)
			  {
				  box_base_script.shutdown();
			  };

        //Set the close button to also call this
        box_base_script.button_x_button_script.ButtonPressedEvent += delegate (tk2dButton source)
			  {
				  box_base_script.shutdown();
			  };

        //Disable scrolling menu with the letter of the scrolls background image...
        transform.renderer.enabled = false;

        //Disable the other items of the scrolling menu...
        int num_children = base.transform.childCount;
        for (int i = 0; i < num_children; i++)
        {
          base.transform.GetChild(i).gameObject.SetActive(false);
        }
      }
    }
  }

  public void get_friend_list_callback(List<player_info> score_list)
  {
    // This object will be DELETED when this is called, so if it's null, get out!
    if (this == null)
    {
      return;
    }

    debug_velvevio.log("get friends list callback recieved", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

    if (m_waiting_for_server == false)
    {
      return;
    }

	m_waiting_for_server = false;
	common_script_dialog_box_base box_base_script;
	box_base_script = GetComponent<common_script_dialog_box_base>();
	box_base_script.animation_loading_stop(); //Remove the loading Icon from the Map.

	if (score_list == null || score_list.Count < 1)
	{
	m_box_base_script.button_layout_single_center(); //We have at least the user's own score, but we want them to connect to facebook.

	if (score_list == null)
	{
		//Enable scrolling menu so that it can be clipped by the dialog that we are displaying..
		m_box_base_script.scrolling_widget_auto_layout(false, false);

		debug_velvevio.log("score_list was null", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		
		m_network_error_box = game_db.instance.create_dialog_with_message(true, "");

		//Get that classes dialog box script
		box_base_script = m_network_error_box.GetComponent<common_script_dialog_box_base>();

		//Set it up as a genaric network error
		box_base_script.set_up_as_genaric_error("", locale.NETWORK_ERROR_MESSAGE, null, true);

		box_base_script.button_1_button_script.targetObject = this.gameObject;
		box_base_script.button_x_button_script.targetObject = this.gameObject;
		box_base_script.button_1_button_script.messageName = "error_ok";
		box_base_script.button_x_button_script.messageName = "error_ok";

		//Set the delegate calls to call the error_ok function...
		box_base_script.button_1_button_script.ButtonPressedEvent += delegate (tk2dButton source)
			{
			box_base_script.shutdown();
			};

		//Set the close button to also call this
		box_base_script.button_x_button_script.ButtonPressedEvent += delegate (tk2dButton source)
			{
			box_base_script.shutdown();
			};

		//Disable scrolling menu with the letter of the scrolls background image...
		transform.renderer.enabled = false;

		//Disable the other items of the scrolling menu...
		int num_children = base.transform.childCount;
		for (int i = 0; i < num_children; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	else if (score_list.Count < 1)
	{
		play_button(); //The player has no friends, or was never logged in.
	}
	}
	else if (score_list.Count == 1 && score_list[0].user_id == "flag") //We want to auto-logout.
	{
	debug_velvevio.log("player facebook id is logged in elsewhere", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

	//Display an alert. - Since the dialog_box_prefab is NOT active the code will be called further down the...
	m_network_error_box = game_db.instance.create_dialog_with_message(true, "");

	//Get that classes dialog box script
	box_base_script = m_network_error_box.GetComponent<common_script_dialog_box_base>();

	//Set it up as a genaric network error
	box_base_script.set_up_as_genaric_error("", locale.DOUBLE_ACCOUNT_LOGIN, null, true);

	m_double_login_recieved = true;

	box_base_script.button_1_button_script.targetObject = this.gameObject;
	box_base_script.button_x_button_script.targetObject = this.gameObject;
	box_base_script.button_1_button_script.messageName = "error_ok";
	box_base_script.button_x_button_script.messageName = "error_ok";

	//Set the delegate calls to call the error_ok function...
	box_base_script.button_1_button_script.ButtonPressedEvent += delegate (tk2dButton source)
		{
		box_base_script.shutdown();
		};

	//Set the close button to also call this
	box_base_script.button_x_button_script.ButtonPressedEvent += delegate (tk2dButton source)
		{
		box_base_script.shutdown();
		};

	//Disable scrolling menu with the letter of the scrolls background image...
	transform.renderer.enabled = false;

	//Disable the other items of the scrolling menu...
	int num_children = base.transform.childCount;
	for (int i = 0; i < num_children; i++)
	{
		base.transform.GetChild(i).gameObject.SetActive(false);
	}
	}
	else
	{
	m_leaderboard_list = score_list;

	complete_scrolling_list();
	}
  }

  private void active_self(bool to_active)
  {
    if (gameObject != null)
    {
      if (to_active == true)
      {
        gameObject.SetActive(true);
      }
      else
      {
        gameObject.SetActive(false);
      }
    }
  }

  public void cancel_button()
  {
    //Play Audio
    game_manager.world_audio_script.play(ms_channle_properties);

    //Tell the world select map menu that the friends list is finished...
    menus_world_select_map_script script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
    
    script.current_state = menus_world_select_map_script.MAP_STATE.DONE;

    //Destroy the friends button to get access again when the game continues.
    if (m_map_store_reference != null)
    {
      DestroyImmediate(m_map_store_reference);
    }

		destroy_scrolling_menu(false);
		Go.unpauseAllTweens();
  }

  public void play_button()
  {
    //Play Audio
    game_manager.world_audio_script.play(ms_channle_properties);

    destroy_scrolling_menu(false);
    final_destroy();
		Go.unpauseAllTweens();
    
    //Bring up the map store on top of the friends_list menu.
    GameObject storeDialogBox = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_frontend");
    common_script_dialog_box_base sp = storeDialogBox.GetComponent<common_script_dialog_box_base>();
    sp.setup_as_map_store(true, m_selected_world_level);  //<- By default setting up as map store causes get_current_level to pull back szDONT_DISPLAY_LEVEL...
  }

  private void error_ok()
  {
    if (m_double_login_recieved)
    {
      game_db.instance.facebook_disconnect();
      GameObject.Find("map").transform.GetComponent<menus_world_select_map_script>().clear_intro_sequence();
    }

    //Close the error dialog box..
    if (m_network_error_box != null)
    {
      DestroyImmediate(m_network_error_box);
      debug_velvevio.log("network_error_box destroyed.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
    }
    else
    {
      debug_velvevio.log("network_error_box is null. this is bad.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
    }

    //Simpley play the game.
    play_button();
  }
}
