/*
 * Fills one leaderboard row with a rank, a localized score label, a score, a costume sprite, and a
 * name and picture found by user id. initialize runs these setters in a fixed order and hides the
 * row's own renderer in the map and result scenes. Names and pictures come from the logged-in
 * user's data or the matching friend entry. A placeholder picture child is used when no texture
 * exists, and set_profile_name trims the name to the text mesh's wrap width. set_stars and
 * show_rank are separate calls that initialize does not make.
 */
using UnityEngine;
using System;
using System.Text;

public class menu_world_select_map_script_profile_list_panel : MonoBehaviour
{
	//================================Public Variables===============================//

	public menus_common_script_maskable m_sprite_mask_script;

  public tk2dSprite m_active_skin_sprite;
  public tk2dTextMesh m_score_text_localized;
  public tk2dTextMesh m_score_value;
  public tk2dTextMesh m_player_rank;
  /// <summary>
  /// Quad whose material receives the profile texture.
  /// </summary>
  public GameObject m_profile_picture;
  /// <summary>
  /// Frame object that holds the "faux_profile_pic" placeholder child.
  /// </summary>
  public GameObject m_profile_picture_frame;

  /// <summary>
  /// Star objects switched on by set_stars; star_1 is the first to appear.
  /// </summary>
  public GameObject star_1;
  public GameObject star_2;
  public GameObject star_3;

  //If the text is currently being displayed as the profile name.
  private bool m_is_displaying_profile_name = true;
  
  //================================Public Funtions=================================//
  public bool is_displaying_profile_name
  {
    get
    {
      return m_is_displaying_profile_name;
    }
  }

  public void initialize(string user_id, int rank, uint score, uint costume)
  {
    m_score_text_localized.text = locale.SCORE_LOCALIZED;
    // Each tk2dTextMesh change needs Commit before the mesh shows it.
    m_score_text_localized.Commit();

    m_player_rank.text = rank.ToString();
    m_player_rank.Commit();

    set_profile_pic(user_id);
    set_score(score);
    set_skin(costume);

    // Matches the scene "world_select_map" or any scene whose name contains
    // "level_results_scene_".
    if (Application.loadedLevelName == "world_select_map" ||
        (Application.loadedLevelName.Contains("level_results_scene_")))
    {
      renderer.enabled = false;
    }
  }

  public void set_profile_pic(string user_id)
  {
    // "Fake_ID" rows show the placeholder picture and the name "Fake Name".
    if (user_id == "Fake_ID" && m_profile_picture_frame != null)
    {
      Transform fauxProPic = m_profile_picture_frame.transform.FindChild("faux_profile_pic");
      if (fauxProPic == null)
      {
        debug_velvevio.log("faux_profile_pic was null. couldn't find child!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
      }
      else
      {
        fauxProPic.gameObject.SetActive(true);
        set_profile_name("Fake","Name");
      }
    }
    else if (user_id == game_db.instance.m_facebook_db.user_info.user_id)
    {
      set_profile_name(  game_db.instance.m_facebook_db.user_info.m_user_first_name
                        ,game_db.instance.m_facebook_db.user_info.m_user_last_name );

      if (game_db.instance.m_facebook_db.user_info.user_profile_picture != null)
      {
        m_profile_picture.renderer.material.mainTexture = game_db.instance.m_facebook_db.user_info.user_profile_picture;
      }
      else
      {
        m_profile_picture_frame.transform.FindChild("faux_profile_pic").gameObject.SetActive(true);
      }
    }
    else
    {
      // Linear search of the friend list; the first id match wins, and an id with no match leaves
      // the row's name and picture unchanged.
      for (int i = 0; i != game_db.instance.m_facebook_db.user_info.friends_count; ++i)
      {
        if (user_id == game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_id)
        {
          set_profile_name( game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_first_name
                           ,game_db.instance.m_facebook_db.user_info.get_friend_at(i).m_user_last_name );

          if (game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture != null)
          {
            if (m_profile_picture != null)
            {
              m_profile_picture.renderer.material.mainTexture = game_db.instance.m_facebook_db.user_info.get_friend_at(i).user_profile_picture;
            }
            else
            {
              debug_velvevio.log("m_profile_picture was null. reference lost!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
          }
          else if (m_profile_picture_frame != null)
          {
            Transform fauxProPic = m_profile_picture_frame.transform.FindChild("faux_profile_pic");
            if (fauxProPic == null)
            {
              debug_velvevio.log("faux_profile_pic was null. couldn't find child!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
            else
            {
              fauxProPic.gameObject.SetActive(true);
            }
          }
          else
          {
            debug_velvevio.log("m_profile_picture_frame was null. reference lost!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
          }

          break;
        }
      }
    }
  }

  public void set_score(uint score)
  {
    if (m_score_value != null)
    {
      m_score_value.text = score.ToString();
      m_score_value.Commit();
    }
  }

  public void set_stars(uint score)
  {
    // Star count comes from the score alone, with INVALID world and level passed in.
    int num_stars = game_manager.instance.get_num_stars_score((int)score, game_manager.game_worlds.INVALID, game_manager.game_levels.INVALID);

    // Stars are only switched on here, so with 0 stars, or fewer than before, the objects keep
    // whatever state they had.
    if (num_stars == 3)
    {
      star_3.SetActive(true);
      star_2.SetActive(true);
      star_1.SetActive(true);
    }
    else if (num_stars == 2)
    {
      star_2.SetActive(true);
      star_1.SetActive(true);
    }
    else if (num_stars == 1)
    {
      star_1.SetActive(true);
    }
  }

  public void set_skin(uint costume)
  {
    // costume indexes SKIN_PURCHASABLE_SPRITES, and that entry's string form is the sprite name.
    m_active_skin_sprite.SetSprite(constants.SKIN_PURCHASABLE_SPRITES[(int)costume].ToString());
  }

  public void show_rank(bool show)
  {
    m_player_rank.gameObject.SetActive(show);

    // Hiding also switches off the frame's MeshRenderer; showing again does not switch it back on.
    if (!show)
    {
      MeshRenderer tmp = m_profile_picture_frame.GetComponent<MeshRenderer>();
      if (tmp != null)
      {
        tmp.enabled = false;
      }
    }
  }

  /// <summary>
  /// Writes "first last" into the "profile_name" child, cut to fit the wrap width, then activates
  /// that child even when a name is null.
  /// </summary>
  public void set_profile_name(string first_name, string last_name)
  {
    Transform profileNameTrans  = transform.FindChild("profile_name");
    if (profileNameTrans != null)
    {
      tk2dTextMesh tm = profileNameTrans.GetComponent<tk2dTextMesh>();
      if (tm != null)
      {
        if (first_name != null && last_name != null)
        {
          string message = first_name+ " " +last_name;
          
          tk2dFontData font           = tm.font;
          // Available width: the font's texel width times the mesh's wordWrapWidth.
          float ptSize                = font.texelSize.x * tm.wordWrapWidth;
          float currentLineWidth      = 0;
          int three_character_break   = -1;
          
          StringBuilder targetText = new StringBuilder(message.Length);
          for (int i = 0; i < message.Length; ++i)
          {
            char c = message[i];
            tk2dFontChar tkChar;
            // A character the font lacks is replaced by char 0 in both lookup modes, and char 0 is
            // what gets appended.
            if (font.useDictionary)
            {
              if (!font.charDict.ContainsKey(c))
                c = (char)0;
              tkChar  = font.charDict[c];
            }
            else
            {
              if (c >= font.chars.Length)
                c = (char)0;
              tkChar = font.chars[c];
            }
            
            // A space that would overflow ends the text before it; otherwise its index is
            // recorded.
            if (c == ' ')
            {
              if (currentLineWidth + tkChar.p1.x * tm.scale.x > ptSize)
              {
                break;
              }
              
              currentLineWidth    += tkChar.advance * tm.scale.x;
              three_character_break = i;
            }
            else
            {
              // A letter whose glyph edge (p1.x times scale) overflows stops the loop and keeps
              // the text built so far. Example: width 100, 95 used, edge 8 gives 103 > 100, so
              // that letter and the rest are dropped.
              if (currentLineWidth + tkChar.p1.x * tm.scale.x > ptSize)
              {
                currentLineWidth = 0;
                i = three_character_break;
                break;
              }
              
              currentLineWidth    += tkChar.advance * tm.scale.x;
            }
            targetText.Append(c);
          }
          tm.text = targetText.ToString();
          tm.Commit();
        }
      }
      profileNameTrans.gameObject.SetActive(true);
      m_is_displaying_profile_name = true;
    }
  }

  //================================Main Funtions===================================//
}
