/*
 * Manages a fixed pool of Unity AudioSources for sound effects and music, plus a separate coin
 * channel that repeats one clip and a stream channel that swaps tracks and can later resume
 * earlier ones. Callers describe a sound with channel_properties. play matches pooled channels by
 * the hash of the clip name, and either reuses a channel, skips the sound under single_channel, or
 * defers it through a polling Invoke until the clip loads. A priority list of entries keeps its
 * head audible and silences or pauses the entries below it; removing the head resumes the next
 * one. Several volume properties are driven by name by Go tweens. A category that game_manager
 * reports as disabled is muted by setting volume to float.MinValue, and the clip still plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_audio_manager : MonoBehaviour
{
	//const
	const float TWEEN_DURATION = 2;
	const float SFX_LENGTH_THRESHOLD = 5;
	/// <summary>
	/// Ten sources in all: the pooled array gets this total minus RESERVED_CHANNELS (8), and the
	/// coin and stream channels are the two kept apart from it.
	/// </summary>
	const uint TOTAL_CHANNELS_ALLOWED = 10;
	const uint RESERVED_CHANNELS = 2;
	
	/// <summary>
	/// Used only by play_coin and repeat_coin_audio. Its reference count tracks how many coin plays
	/// are still owed.
	/// </summary>
	channel m_coin_channel = new channel();
	/// <summary>
	/// Plays one track at a time for play_stream and stop_stream. Its position is saved into
	/// m_stream_queue when a newer track replaces it.
	/// </summary>
	channel m_stream_channel = new channel();	
	
	/// <summary>
	/// Priority-ordered list kept by add_to_queue, where index 0 is the entry meant to be audible.
	/// all_volume and all_music_volume only touch music channels whose clip name equals the head's.
	/// Awake replaces this list, so a level load empties it.
	/// </summary>
	List<channel_properties> m_channel_queue;
	/// <summary>
	/// Stack of stream tracks. The last entry is the current track and index 0 is the base track
	/// that stop_stream never removes.
	/// </summary>
	List<queue_data> m_stream_queue = new List<queue_data>();
	channel[] m_channels = new channel[TOTAL_CHANNELS_ALLOWED-RESERVED_CHANNELS];
	/// <summary>
	/// Channels whose clip was not ready when play configured them. play_when_loaded starts each
	/// one once its clip has loaded.
	/// </summary>
	List<channel> m_pending_channels = new List<channel>();
	/// <summary>
	/// True while a repeat_coin_audio call is scheduled through Invoke. It decides whether
	/// play_coin adds a reference or starts over.
	/// </summary>
	bool m_invoked = false;
	
	///////////////
	//CHANNEL
	///////////////
	private class channel
	{
		/// <summary>
		/// Wraps one AudioSource with a reference count, a paused flag, a sound-effect or music
		/// category and the volume ceiling given at play time. Channels are compared by id, so two
		/// clips with the same name count as the same sound.
		/// </summary>
		AudioSource m_audio_source;
		uint m_reference_count = 0;
		bool m_is_paused = false;
		float m_max_volume = 0;
		bool m_is_sound_effect = true;

		/// <summary>
		/// Ceiling taken from channel_properties.volume. The volume setters cap or skip writes
		/// against it.
		/// </summary>
		public float max_volume
		{
			get
			{
				return m_max_volume;
			}
			set
			{
				m_max_volume = Mathf.Max(float.MinValue,value);
			}
		}
		
		public int refrence_count
		{
			get
			{
				return (int)m_reference_count;
			}
		}

		public AudioSource audio_source
		{
			get
			{
				return m_audio_source;
			}
			set
			{
				m_audio_source = value;
			}
		}
		
		public bool paused
		{
			get
			{
				return m_is_paused;
			}
			set
			{
				m_is_paused = value;
			}
		}
		
		/// <summary>
		/// Go tweens target this property by name. When the source is gone, the getter and setter
		/// remove every tween on this channel, and the getter returns 0, so a running tween has
		/// nothing left to drive.
		/// </summary>
		public float volume
		{
			get
			{
				if(m_audio_source == null)
				{
					Go.killAllTweensWithTarget(this);	
				}
				else
				{			
					return m_audio_source.volume;
				}					
				return 0;
			}
			set
			{
				if(m_audio_source == null)
				{
					Go.killAllTweensWithTarget(this);	
				}
				else
				{
					m_audio_source.volume = value;
				}				
			}
		}
		
		/// <summary>
		/// Hash of the clip name, or -1 with no source or clip. play, stop and the pause methods
		/// find channels by comparing this value against the hash of a properties clip name.
		/// </summary>
		public int id
		{
			get
			{
				if(m_audio_source == null || m_audio_source.clip == null)
				{
					return -1;
				}	
				else
				{
					return m_audio_source.clip.name.GetHashCode();
				}
			}
		}
		
		/// <summary>
		/// At a count of one the source is stopped and the count stays at one. Above one it only
		/// decrements, and at zero nothing happens. Callers therefore see the sound stop when the
		/// last reference is released, for example a count of 3 needs two calls to reach 1 and a
		/// third call to stop.
		/// </summary>
		public void decrement_refrence_count()
		{
			if(m_reference_count == 1)
			{
				m_audio_source.Stop();
			}
			else if(m_reference_count > 0)
			{
				m_reference_count--;
			}
		}
		
		public void increment_refrence_count()
		{
			m_reference_count++;
		}
		
		public void set_refrence_count_to_one()
		{
			m_reference_count = 1;
		}		
		
		/// <summary>
		/// A channel without a clip reports false, so it is treated as music by the music and sfx
		/// filters.
		/// </summary>
		public bool is_sound_effect
		{
			get
			{
				if(audio_source.clip != null)
				{
					return m_is_sound_effect;
				}
				return false;
			}
			set
			{
				m_is_sound_effect = value;
			}
		}
		
		/// <summary>
		/// True only while an assigned clip is not yet ready to play. play and play_when_loaded use
		/// it to decide between playing now and deferring.
		/// </summary>
		public bool loading
		{
			get
			{
				if(audio_source.clip != null)
				{
					return !audio_source.clip.isReadyToPlay;
				}
				return false;
			}
		}
		
	}
	
	//////////////////////
	//CHANNEL_PROPERTIES
	//////////////////////
	public class channel_properties
	{
		/// <summary>
		/// Caller-owned description of a sound. remove_from_queue finds entries by reference, so
		/// callers must pass the same instance they queued.
		/// </summary>
		public AudioClip audio_clip = null;
		public bool m_is_coin = false;
		public bool single_channel = false;
		public bool is_sound_effect = true;
		public bool is_loop = false;
		public uint priority = 0;
		public float volume = 1.0f;
		public float pitch = 1.0f;
	}
	
	///////////////
	//QUEUE_DATA
	///////////////
	public class queue_data
	{
		/// <summary>
		/// Track position, in seconds, when a newer stream replaced this one. It is recorded by
		/// play_stream.
		/// </summary>
		public float track_time_paused = 0;
		/// <summary>
		/// Position stop_stream restarts this track from when it becomes current again.
		/// </summary>
		public float track_time_continue = 0;
		
		/// <summary>
		/// Time.time at the moment of replacement. stop_stream adds the elapsed game time to the
		/// paused position so a resumed track seems to have kept going.
		/// </summary>
		public float game_time_paused = 0;
		
		public channel_properties channel_property;
	}

	/// <summary>
	/// Shared single_channel, non-looping sound-effect description used by play_button_press_audio.
	/// Start fills in its clip.
	/// </summary>
	channel_properties button_press_properties = new channel_properties();
	AudioClip button_press_audio_clip;
	
	/// <summary>
	/// Builds a new channel and a GameObject with an AudioSource for each pool slot. Effects,
	/// reverb zones and listener effects are bypassed, and nothing plays on awake. It also gives
	/// the coin and stream channels their sources.
	/// </summary>
	void Awake() 
	{
		m_channel_queue = new List<channel_properties>();
		///////////////////
		//MAIN
		///////////////////
		for(int index = 0; index < m_channels.Length; index++)
		{
			m_channels[index] = new channel();
			m_channels[index].audio_source = new GameObject("audio_"+ index).AddComponent<AudioSource>();
			m_channels[index].audio_source.bypassEffects = true;
			m_channels[index].audio_source.bypassReverbZones = true;
			m_channels[index].audio_source.bypassListenerEffects = true;
			m_channels[index].audio_source.playOnAwake = false;					
		}
		///////////////
		//COINB
		///////////////
		m_coin_channel.audio_source = new GameObject("audio_coinb_channel").AddComponent<AudioSource>();
		m_coin_channel.audio_source.bypassEffects = true;
		m_coin_channel.audio_source.bypassReverbZones = true;
		m_coin_channel.audio_source.bypassListenerEffects = true;
		m_coin_channel.audio_source.playOnAwake = false;					
		///////////////
		//STREAM
		///////////////
		m_stream_channel.audio_source = new GameObject("audio_streaming_channel").AddComponent<AudioSource>();
		m_stream_channel.audio_source.bypassEffects = true;
		m_stream_channel.audio_source.bypassReverbZones = true;
		m_stream_channel.audio_source.bypassListenerEffects = true;
		m_stream_channel.audio_source.playOnAwake = false;					
	}
	
	void Start()
	{
		// Loaded from a Resources folder by name. If the asset is missing, the clip stays null and
		// play returns early.
		button_press_audio_clip = Resources.Load("button_press",typeof(AudioClip)) as AudioClip;
		button_press_properties.audio_clip = button_press_audio_clip;
		button_press_properties.is_loop = false;
		button_press_properties.single_channel = true;
		button_press_properties.is_sound_effect = true;
	}
	
	void OnDestroy()
	{
		debug_velvevio.log("Audio manager being destroyed");
	}
	
	///////////////
	//UTIL
	///////////////
	void OnLevelWasLoaded(int level)
	{
		// Rerunning Awake replaces every pooled channel and the priority list, and gives the coin
		// and stream channels new sources. m_stream_queue and m_pending_channels keep their
		// contents.
		Awake();
	}
	
	/// <summary>
	/// Polled every 0.2 s by the InvokeRepeating in play. Each channel whose clip has finished
	/// loading is muted if its category is disabled, then played and dropped from the pending list.
	/// </summary>
	void play_when_loaded()
	{
		bool all_loaded = true;
		// Walks backwards so RemoveAt does not shift entries that are still to be visited.
		for(int index = m_pending_channels.Count-1; index >= 0; index--)
		{
			channel c = m_pending_channels[index];
			if(!c.loading)
			{
				if((!game_manager.get_is_audio_sfx_enabled() && c.is_sound_effect) ||
				   (!game_manager.get_is_audio_music_enabled() && !c.is_sound_effect))
				{
					c.audio_source.volume = float.MinValue;
				}
				c.audio_source.Play();
				m_pending_channels.RemoveAt(index);
			}
			else
			{
				all_loaded = false;
			}
		}
		if(all_loaded)
		{
			// CancelInvoke by name stops every repeat that play has started, including repeats
			// started more than once.
			CancelInvoke("play_when_loaded");
		}	
	}
	
	/// <summary>
	/// Consumes one coin reference and plays the clip if sound effects are enabled. It reschedules
	/// itself after one clip length while more than one reference remains. Trace from play_coin
	/// with a count of 1: the decrement stops the source and leaves 1, the clip plays, 1 is not
	/// above 1, and m_invoked is cleared.
	/// </summary>
	void repeat_coin_audio()
	{
		m_coin_channel.decrement_refrence_count();
				
		if(game_manager.get_is_audio_sfx_enabled())
		{
			m_coin_channel.audio_source.Play();
		}
		
		if(m_coin_channel.refrence_count > 1)
		{
			Invoke("repeat_coin_audio",m_coin_channel.audio_source.clip.length);
		}
		else
		{
			m_invoked = false;
		}		
	}	
	
	public void play_button_press_audio()
	{
		play(button_press_properties);
	}
	
	/// <summary>
	/// Picks a pooled channel and starts the clip on it. The first channel already holding the same
	/// clip name wins and stops the search. Otherwise the last empty or idle channel found is used,
	/// and if none exists the sound is dropped. Example: slot 0 is playing A, slot 1 is empty and
	/// slot 2 holds B stopped. play(C) skips slot 0, notes slot 1, then replaces that with slot 2,
	/// so C goes on slot 2.
	/// </summary>
	public void play(channel_properties properties)
	{				
		if(properties.audio_clip == null)
		{
			return;
		}
		
		int id = properties.audio_clip.name.GetHashCode();		
		channel new_channel = null;
		
		foreach(channel c in m_channels)
		{			
			if(c.audio_source.clip != null)
			{
				if(c.id == id)
				{
					// A matching channel that is already sounding, or is paused music, is left
					// alone under single_channel: a reference is added and nothing restarts.
					// Without single_channel, the clip restarts on that same channel.
					if(c.audio_source.isPlaying || (c.paused && !c.is_sound_effect))
					{
						if(properties.single_channel)
						{
							// Music gains a reference only from zero, so repeated single_channel
							// requests for music hold at most one reference.
							if(c.is_sound_effect || (!c.is_sound_effect && c.refrence_count == 0))
							{
								//only add reference on sound effects
								c.increment_refrence_count();
							}													
							new_channel = null;
							break;
						}
					}					
					new_channel = c;
					break;
				}
				else if(c.audio_source.isPlaying == false && c.loading == false && c.paused == false)
				{
					new_channel = c;
				}							
			}
			else
			{
				new_channel = c;
			}
		}
		
		if(new_channel != null)
		{	
			new_channel.audio_source.clip = properties.audio_clip;
			new_channel.audio_source.loop = properties.is_loop;
			new_channel.audio_source.pitch = properties.pitch;
			// Every fresh play resets the count to one and discards any references left from
			// earlier plays of this channel.
			new_channel.set_refrence_count_to_one();	
			new_channel.is_sound_effect = properties.is_sound_effect;			
			new_channel.max_volume = properties.volume;
			new_channel.audio_source.volume = Mathf.Max(float.MinValue,properties.volume);			
			
			if(new_channel.audio_source.clip.isReadyToPlay)
			{	
				// A disabled category still plays, but at float.MinValue volume, so the clip keeps
				// its timing and can be raised later by set_audio_clip_volume.
				if((!game_manager.get_is_audio_sfx_enabled() && new_channel.is_sound_effect) ||
				   (!game_manager.get_is_audio_music_enabled() && !new_channel.is_sound_effect))
				{
					new_channel.audio_source.volume = float.MinValue;
				}
				
				new_channel.audio_source.Play();				
			}
			else
			{
				//start routine to play once it is loaded
				if(!m_pending_channels.Contains(new_channel))
				{
					m_pending_channels.Add(new_channel);
				}
				// Each deferred play calls InvokeRepeating again. play_when_loaded cancels all
				// these repeats at once when nothing is left pending.
				InvokeRepeating("play_when_loaded",0,.2f);			
			}			
		}
		
		return;
	}
	
	/// <summary>
	/// Plays a coin clip on the dedicated coin channel. The first branch only adds a reference,
	/// while the scheduled loop is active and the source is playing. Otherwise the clip is set, the
	/// count is reset to one and repeat_coin_audio is called.
	/// </summary>
	public void play_coin(channel_properties properties)
	{		
		if(properties.audio_clip == null)
		{
			return;
		}
		
		//are we already playing a coin audio
		if(m_coin_channel.audio_source.isPlaying && m_invoked)
		{
			//add to the reference so no new instances are created
			m_coin_channel.increment_refrence_count();
		}
		else if(!m_invoked)
		{
			m_invoked = true;
			//new audio source
			m_coin_channel.audio_source.clip = properties.audio_clip;
			m_coin_channel.set_refrence_count_to_one();
			repeat_coin_audio();
		}
	}	
	
	/// <summary>
	/// Pushes a new track onto the stream stack and plays it from 0 s. The track it replaces has
	/// its position and the game time saved so stop_stream can resume it. A clip whose name matches
	/// the base track at index 0 is ignored.
	/// </summary>
	public void play_stream(channel_properties properties,bool set_main_stream = false)
	{
		if(properties.audio_clip == null)
		{
			return;
		}
		
		queue_data new_data = new queue_data();
		new_data.channel_property = properties;
		
		//don't queue the same song unless a new instance
		if(m_stream_queue.Count >= 1 && m_stream_queue[0].channel_property.audio_clip.name.GetHashCode() == properties.audio_clip.name.GetHashCode())
		{			
			return;
		}
		
		//insert into queue to keep track of stream
		m_stream_queue.Add(new_data);
		
		//we want to make sure we know the intial start time
		int index = m_stream_queue.LastIndexOf(new_data);
		int previous_index = index - 1;
		
		//index is off due to level loading it doesn't have a reference
		//to the temp clip
		if(index > 0)
		{
			//set where we are in the clip we are about to change
			m_stream_queue[previous_index].track_time_paused = m_stream_channel.audio_source.time;
			//game time to restore in case we increment and decrement
			m_stream_queue[previous_index].game_time_paused = Time.time;
			
			//stop old stream if playing
			if(m_stream_channel.audio_source.isPlaying)
			{
				m_stream_channel.audio_source.Stop();
			}
		}
		
		
		m_stream_channel.audio_source.clip = properties.audio_clip;
		m_stream_channel.audio_source.loop = properties.is_loop;
		//no pitching for stream
		m_stream_channel.audio_source.pitch = 1.0f;
		m_stream_channel.is_sound_effect = properties.is_sound_effect;
		m_stream_channel.max_volume = properties.volume;
		m_stream_channel.audio_source.time = 0.0f;
		m_stream_channel.audio_source.Play();		
	}
	
	/// <summary>
	/// Removes the newest matching stream entry above the base track, then decides what plays next.
	/// Example with [A, B, C] and C current: stopping C leaves B at the end. If B was paused at 30
	/// s at game time 100 and it is now 112, B restarts at 42 s. Stopping B instead leaves C
	/// playing. With [A, B], stopping B resumes A at its saved position without adding elapsed
	/// time.
	/// </summary>
	public void stop_stream(channel_properties properties)
	{
		if(m_stream_channel == null ||
		   m_stream_channel.audio_source == null ||
		   !m_stream_channel.audio_source.isPlaying ||
		   properties == null ||
		   properties.audio_clip == null ||
		   properties.audio_clip.name == null)
		{
			return;
		}
		
		int queude_index = -1;
		channel_properties temp_properties = null;
		queue_data temp_data = null;
		
		//find index in queue (list) traverse backwards
		//to get last item in list which would be the most recent
		//song that got to app
		for(int index = m_stream_queue.Count-1; index > 0; index--)
		{
			temp_properties = m_stream_queue[index].channel_property;
			if(temp_properties.audio_clip.name.GetHashCode() == properties.audio_clip.name.GetHashCode())
			{
				queude_index = index;
				m_stream_queue.RemoveAt(index);
				break;
			}
		}
		
		//if we didn't find it return
		if(queude_index == -1)
		{
			return;
		}
		
		//if it is the first one, get the stored time we reported
		//when it was it paused
		if(m_stream_queue.Count == 1)
		{
			//only one item in list
			temp_data = m_stream_queue[0];
			temp_data.track_time_continue = temp_data.track_time_paused;			
		}
		//if it was the most recent, get the last reported time
		//when it was paused + the time difference between
		//then and now
		else if(queude_index == m_stream_queue.Count)
		{
			//are at list at the end of the list
			temp_data = m_stream_queue[m_stream_queue.Count-1];
			temp_data.track_time_continue = temp_data.track_time_paused + (Time.time - temp_data.game_time_paused);
			//underflow check
			if(temp_data.track_time_continue < 0)
			{
				temp_data.track_time_continue = 0;
			}
		}
		//this was the first song
		else if(queude_index < m_stream_queue.Count)
		{
			//stay playing first one
			return;		      
		}
		
		m_stream_channel.audio_source.Stop();
		m_stream_channel.audio_source.clip = temp_data.channel_property.audio_clip;
		m_stream_channel.audio_source.time = temp_data.track_time_continue;
		m_stream_channel.audio_source.loop = temp_data.channel_property.is_loop;
		//no pitching for stream
		m_stream_channel.audio_source.pitch = 1.0f;
		m_stream_channel.is_sound_effect = temp_data.channel_property.is_sound_effect;
		m_stream_channel.max_volume = temp_data.channel_property.volume;
		m_stream_channel.audio_source.Play();		
	}

	/// <summary>
	/// Drops the whole stream stack, including the base track, and stops the stream channel.
	/// </summary>
	public void stop_stream()
	{
		m_stream_queue.Clear();
		
		if(m_stream_channel.audio_source.isPlaying && m_stream_channel.audio_source != null)
		{
			m_stream_channel.audio_source.Stop();
		}
	}	
	
	/// <summary>
	/// Stops the first pooled channel whose clip name matches, ending any fade on it, and leaves
	/// its reference count untouched.
	/// </summary>
	public void stop_sound_effect(channel_properties properties)
	{
		if(properties.audio_clip == null)
		{
			return;
		}
		
		int id = properties.audio_clip.name.GetHashCode();
		foreach(channel c in m_channels)
		{			
			if(c.audio_source.clip != null && c.id == id)
			{					
				Go.killAllTweensWithTarget(c);
				c.audio_source.Stop();
				return;
			}
		}
	}
	
	/// <summary>
	/// Like stop_sound_effect, but also releases one reference, so a later single_channel play
	/// starts from a lower count.
	/// </summary>
	public void stop(channel_properties properties)
	{			
		if(properties.audio_clip == null)
		{
			return;
		}
		
		int id = properties.audio_clip.name.GetHashCode();
		foreach(channel c in m_channels)
		{			
			if(c.audio_source.clip != null && c.id == id)
			{	
				Go.killAllTweensWithTarget(c);
				c.audio_source.Stop();
				
				if(c.refrence_count > 0)
				{
					c.decrement_refrence_count();
				}				
				return;
			}
		}
		
	}
	
	/// <summary>
	/// Releases one reference on the first matching channel, which stops a sound effect only when
	/// its last reference goes. A music channel is always removed from the priority list and
	/// stopped. remove_from_queue can reach here again through fade_channel, but by then the entry
	/// is already gone, so that second pass changes nothing in the list.
	/// </summary>
	public void stop_if_reference_is_zero(channel_properties properties)
	{
		if(properties.audio_clip == null)
		{
			return;
		}
		
		int id = properties.audio_clip.name.GetHashCode();
		foreach(channel c in m_channels)
		{
			if(c.audio_source != null && c.audio_source.clip != null && c.id == id)
			{
				c.decrement_refrence_count();
				if(!c.is_sound_effect)
				{
					remove_from_queue(properties);
					Go.killAllTweensWithTarget(c);
					c.audio_source.Stop();
				}
				
				return;
			}
		}
		
	}	
	
	/// <summary>
	/// Checks only the pooled channels. Stream tracks are answered by is_playing_on_stream.
	/// </summary>
	public bool is_playing(channel_properties properties)
	{			
		if(properties.audio_clip == null)
		{
			return false;
		}
		
		int id = properties.audio_clip.name.GetHashCode();
		foreach(channel c in m_channels)
		{
			if(c.audio_source != null && c.audio_source.clip != null && c.id == id && c.audio_source.isPlaying)
			{
				return true;
			}
		}
			
		return false;
	}
	
	public bool is_playing_on_stream(channel_properties properties)
	{
		if(properties.audio_clip == null)
		{
			return false;
		}
		
		// Compares against the current, newest stream entry, whether or not the stream source is
		// actually playing.
		if(m_stream_queue.Count-1 >= 0 && properties.audio_clip.name.GetHashCode() == m_stream_queue[m_stream_queue.Count-1].channel_property.audio_clip.name.GetHashCode())
		{
			return true;
		}
		
		return false;
	}
	
	/////////////////////////////////////
	//MANIPULATE CHANNEL
	/////////////////////////////////////
	public float all_volume
	{
		// Reads the volume of the first music channel in the pool, or 0.7 when there is none.
		get
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && !c.is_sound_effect)
				{
					return c.volume;	
				}
			}
			return 0.7f;
		}
		set
		{
			foreach(channel c in m_channels)
			{
				// Only channels whose ceiling is above the new value are written, so this setter
				// can lower volumes but never raise one past max_volume. Music channels change
				// only when they hold the head clip of the priority list.
				if(c.audio_source != null && value < c.max_volume)
				{
					if(c.is_sound_effect)
					{
						c.volume = (value < c.max_volume)? value:c.max_volume;
					}
					else if(c.audio_source.clip != null && m_channel_queue.Count > 0 && c.audio_source.clip.name == m_channel_queue[0].audio_clip.name)
					{
						c.volume = (value < c.max_volume)? value:c.max_volume;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Getter as in all_volume. The setter caps at each channel's max_volume and only affects music
	/// channels playing the head clip of the priority list.
	/// </summary>
	public float all_music_volume{
		get
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && !c.is_sound_effect)
				{
					return c.volume;	
				}
			}
			return 0.7f;
		}
		set
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && !c.is_sound_effect && c.audio_source.clip != null && m_channel_queue.Count > 0 && c.audio_source.clip.name == m_channel_queue[0].audio_clip.name)
				{
					c.volume = (value < c.max_volume)? value:c.max_volume;
				}
			}
		}
	}	
	
	/// <summary>
	/// Write-only. Each sound-effect channel whose ceiling is above the value takes it, and other
	/// channels are unchanged.
	/// </summary>
	public float all_sfx_volume
	{
		set
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.is_sound_effect && value < c.max_volume)
				{
					c.volume = Mathf.Max(float.MinValue,value);
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only while the stream channel holds music. Writes are capped at the stream's
	/// max_volume, and 0.7 is returned otherwise.
	/// </summary>
	public float stream_volume
	{
		get
		{
			if(m_stream_channel.audio_source != null && !m_stream_channel.is_sound_effect)
			{
				return m_stream_channel.volume;	
			}
			return 0.7f;
		}
		set
		{
			if(m_stream_channel.audio_source != null && !m_stream_channel.is_sound_effect)
			{
				m_stream_channel.volume = (value < m_stream_channel.max_volume)? value:m_stream_channel.max_volume;
			}
		}
	}
	
	/// <summary>
	/// The string in floatProp names the property to tween, so renaming all_volume breaks this
	/// fade. Only the timed fade pauses everything at the end. A zero or negative duration silences
	/// channels at once and leaves them playing.
	/// </summary>
	public void fade_out_all_channles(float duration)
	{
		if(duration > 0)
		{
			Go.to(this, duration,new GoTweenConfig().floatProp("all_volume", float.MinValue).onComplete((c)=>
			                                                        		{
				pause_all_audio();
																			
			}));
		}
		else
		{
			all_volume = float.MinValue;	
		}
	}
	
	/// <summary>
	/// Tweens all_music_volume to the target, or sets it directly when duration is zero or
	/// negative. Channels outside the setter's filter are untouched.
	/// </summary>
	public void fade_all_music_channels(float duration, float volume)
	{
		if(duration > 0)
		{
			Go.to(this, duration,new GoTweenConfig().floatProp("all_music_volume",volume));
		}
		else
		{
			all_music_volume = Mathf.Max(float.MinValue,volume);
		}
	}
	
	/// <summary>
	/// Same pattern as fade_all_music_channels, applied to stream_volume.
	/// </summary>
	public void fade_stream_channel(float duration, float volume)
	{
		if(duration > 0)
		{
			Go.to(this, duration,new GoTweenConfig().floatProp("stream_volume",volume));
		}
		else
		{
			stream_volume = Mathf.Max(float.MinValue,volume);
		}
	}	
	
	/// <summary>
	/// Fades the first matching pooled channel to silence over 3 s, then releases it through
	/// stop_if_reference_is_zero. Earlier tweens on the channel are removed first so two fades do
	/// not fight over its volume.
	/// </summary>
	public void fade_channel(channel_properties properties)
	{
		if(properties.audio_clip != null)
		{
			int id = properties.audio_clip.name.GetHashCode();
			foreach(channel c in m_channels)
			{
				if(c.audio_source == null)
				{
					continue;
				}
				
				if(c.audio_source.clip != null && c.id == id)
				{
					Go.killAllTweensWithTarget(c);
					Go.to(c, 3,new GoTweenConfig().floatProp("volume", float.MinValue).onComplete((gt)=>
				    {
						stop_if_reference_is_zero(properties);   
					}));
					break;
				}
			}
		}
	}
	
	/////////////////////////////////////////
	// PAUSE	
	/////////////////////////////////////////	
	public void pause_all_audio(float delay)
	{
		// Schedules the parameterless overload by name after delay seconds.
		Invoke("pause_all_audio",delay);
	}	
	
	/// <summary>
	/// Marks every playing pooled channel as paused before pausing it, since play and resume rely
	/// on that flag, then pauses the stream.
	/// </summary>
	public void pause_all_audio()
	{
		foreach(channel c in m_channels)
		{
			if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.isPlaying)
			{				
			   c.paused = true;
			   c.audio_source.Pause();
			}
		}
		
		pause_stream_channel();
	}	
	

	/// <summary>
	/// Reads audio_source.clip without a null check, so the source must hold a clip. Only the first
	/// pooled channel with that clip name is considered; the stream channel is also paused if it is
	/// playing the same name.
	/// </summary>
	public void pause(AudioSource audio_source)
	{
		if(audio_source != null)
		{
			int id = audio_source.clip.name.GetHashCode();
			foreach(channel c in m_channels)
			{
				if(c.id == id)
				{
					if(c.audio_source.isPlaying)
					{				
						c.paused = true;
						c.audio_source.Pause();
					}
					break;
				}
			}
			
			if(m_stream_channel.audio_source != null && m_stream_channel.audio_source.clip != null && m_stream_channel.audio_source.isPlaying && id == m_stream_channel.audio_source.clip.name.GetHashCode())
			{
				m_stream_channel.paused = true;
				m_stream_channel.audio_source.Pause();
			}			
		}
	}	
	
	/// <summary>
	/// Pauses playing music channels and the stream channel. Sound effects keep playing.
	/// </summary>
	public void pause_music()
	{		
		foreach(channel c in m_channels)
		{
			if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.isPlaying && !c.is_sound_effect)
			{				
				c.paused = true;
			    c.audio_source.Pause();
			}
		}
		
		pause_stream_channel();
	}	
	
	
	/// <summary>
	/// Counterpart of pause_music for sound-effect channels. The stream channel is not touched.
	/// </summary>
	public void pause_sfx()
	{
		foreach(channel c in m_channels)
		{
			if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.isPlaying && c.is_sound_effect)
			{		
			   c.paused = true;
			   c.audio_source.Pause();
			}
		}
	}
	
	/////////////////////////////////////////
	// MANIPULATE AUDIO CLIP
	/////////////////////////////////////////
	
	public void set_audio_clip_volume(channel_properties properties)
	{
		// Forwards the clip and the volume from properties, so a caller can apply a new volume by
		// changing properties.volume first.
		set_audio_clip_volume(properties.audio_clip,properties.volume);
	}
	
	/// <summary>
	/// Matches the clip object itself, not its name hash. It writes to the first matching channel
	/// unless that channel's category is disabled, in which case a muted clip stays muted.
	/// </summary>
	void set_audio_clip_volume(AudioClip audio_clip, float volume)
	{
		if(audio_clip != null)
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.clip == audio_clip)
				{					
					if(c.is_sound_effect && !game_manager.get_is_audio_sfx_enabled())
					{
						return;
					}
					else if(!c.is_sound_effect && !game_manager.get_is_audio_music_enabled())
					{
						return;
					}
					c.audio_source.volume = volume;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Finds the channel by clip name and pauses it through pause, which also pauses the stream
	/// channel if it holds that name. A null clip does nothing.
	/// </summary>
	public void pause_audio_clip(AudioClip audio_clip = null)
	{		
		if(audio_clip != null)
		{
			//search for passed in clip
			int id = audio_clip.name.GetHashCode();
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.clip.name.GetHashCode() == id)
				{
					pause(c.audio_source);
					break;
				}				
			}			
		}
	}

	/// <summary>
	/// With a source, acts on the first channel matching its clip name. Without one, acts on every
	/// paused pooled channel and then on the stream. In both cases Play is called, but the paused
	/// flag clears only when the channel's category is enabled.
	/// </summary>
	public void resume(AudioSource audio_source = null)
	{		
		if(audio_source != null)
		{
			int id = audio_source.clip.name.GetHashCode();
			foreach(channel c in m_channels)
			{
				if(c.id == id)
				{
					if(c.audio_source != null && c.audio_source.clip != null && c.paused)
					{
						if((!c.is_sound_effect && game_manager.get_is_audio_music_enabled() || (c.is_sound_effect && game_manager.get_is_audio_sfx_enabled())))
						{					
							c.paused = false;
						}
						c.audio_source.Play();
					}
					break;
				}				
			}
		}	
		else
		{			
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.audio_source.clip != null && c.paused)
				{					
					if((!c.is_sound_effect && game_manager.get_is_audio_music_enabled() || (c.is_sound_effect && game_manager.get_is_audio_sfx_enabled())))
					{					
						c.paused = false;
					}
					c.audio_source.Play();
				}
			}
			
			resume_stream_channel();
		}
	}
	
	/// <summary>
	/// Plays the stream channel only if it was marked paused, then clears the flag.
	/// </summary>
	public void resume_stream_channel()
	{
		if(m_stream_channel.audio_source != null && m_stream_channel.audio_source.clip != null && m_stream_channel.paused)
		{						
			m_stream_channel.audio_source.Play();
			m_stream_channel.paused = false;
		}		
	}
	
	/// <summary>
	/// Pauses the stream channel only while it is playing, and marks it so resume_stream_channel
	/// can pick it up.
	/// </summary>
	public void pause_stream_channel()
	{
		if(m_stream_channel.audio_source != null && m_stream_channel.audio_source.clip != null && m_stream_channel.audio_source.isPlaying)
		{		
			m_stream_channel.paused = true;
		    m_stream_channel.audio_source.Pause();
		}
	}	
	
	
	/// <summary>
	/// Finds the channel holding this exact clip object and hands its source to resume.
	/// </summary>
	public void resume_audio_clip(AudioClip audio_clip = null)
	{
		if(audio_clip != null)
		{
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.clip == audio_clip)
				{
					resume(c.audio_source);
					break;
				}
			}
		}
	}	
	
	/// <summary>
	/// With a source, the matching channel is paused rather than stopped, and its paused flag is
	/// not set. Without one, every playing sound effect is stopped.
	/// </summary>
	public void stop_sound_effects(AudioSource audio_source = null)
	{
		if(audio_source != null)
		{
			int id = audio_source.clip.name.GetHashCode();
			foreach(channel c in m_channels)
			{
				if(c.id == id)
				{
					if(c.audio_source.isPlaying)
					{
						c.audio_source.Pause();
					}
					break;
				}
			}		
		}
		else
		{			
			foreach(channel c in m_channels)
			{
				if(c.audio_source != null && c.audio_source.clip != null && c.audio_source.isPlaying && c.is_sound_effect)
				{
					c.audio_source.Stop();
				}
			}
		}	
	}
	
	//////////////////////////
	// AUDIO CLIP QUEUE
	//////////////////////////
	public void add_to_queue(channel_properties properties,bool pause_if_queued = false)
	{	
		debug_velvevio.log(" audio_manager.add_to_queue " + properties.audio_clip +" count: " + m_channel_queue.Count);
		
		//make sure we insert it in the correct place
		uint index = 0;
		// Stops at the first entry with strictly lower priority, so new entries go after existing
		// ones of equal priority. Example: with priorities [5, 3, 3], a new 3 goes to index 3 and
		// a new 4 goes to index 1.
		for(;index < m_channel_queue.Count; index++)
		{
			if(properties.priority > m_channel_queue[(int)(index)].priority)
			{
				break;
			}
		}
		
		m_channel_queue.Insert((int)index,properties);
			
		// Plays before deciding audibility, so the channel exists for the pause or silence calls
		// below.
		play(properties);
		// A new head silences the previous head, now at index 1. Entries behind the head are
		// either paused or left playing silently.
		if(index == 0)
		{
			//we are just added audio_clip played without pausing
			//clip, so that means we have to silence the OLD clip which is 1
			if(m_channel_queue.Count > 1)
			{
				//immdiately set it to silence
				set_audio_clip_volume(m_channel_queue[1].audio_clip,float.MinValue);
			}
		}
		else if(pause_if_queued)
		{			
			//take this new clip and pause it 
			pause_audio_clip(properties.audio_clip);
			debug_velvevio.log(" pausing audio clip " + properties.audio_clip);
		}
		else
		{
			//immdiately set it to silence
			set_audio_clip_volume(properties.audio_clip,float.MinValue);
		}
	}
	
	/// <summary>
	/// Removes an entry by reference and fades out its channel. If it was the head and another
	/// entry follows, the next one is resumed first and set to 0.7 when music is enabled.
	/// </summary>
	public void remove_from_queue(channel_properties properties)
	{	
		if(m_channel_queue.Count == 0)
		{
			return;
		}
		
		if(m_channel_queue.Count > 1 && properties == m_channel_queue[0])
		{
			//resume the clip			
			resume_audio_clip(m_channel_queue[1].audio_clip);
			if(game_manager.get_is_audio_music_enabled())
			{			
				set_audio_clip_volume(m_channel_queue[1].audio_clip,0.7f);
			}
			debug_velvevio.log("resuming  " + m_channel_queue[1].audio_clip);
		}
		
		//remove yourself
		for(int index = 0; index < m_channel_queue.Count; index++)
		{
			if(m_channel_queue[index] == properties)
			{
				debug_velvevio.log("audio_manager.remove_from_queue " + m_channel_queue[index].audio_clip +" count: " + m_channel_queue.Count);
				m_channel_queue.RemoveAt(index);
				fade_channel(properties);
				return;
			}
		}	
	}
	
	/////////////////////////////////////////
	// AUTO MOVE (tahititude)
	/////////////////////////////////////////
	public void queue_change(channel_properties properties)
	{
		// Plays the clip and drops it from the priority list, without the fade or the resume of
		// the next entry that remove_from_queue does.
		play(properties);
		debug_velvevio.log("queue_change " + properties.audio_clip +" count: " + m_channel_queue.Count);
		m_channel_queue.Remove(properties);
	}
	
	/////////////////////////////////////////
	// ON SCREEN ONLY SOUNDS
	/////////////////////////////////////////
	/// <summary>
	/// If object was on screen and is now off screen
	/// Then stop the sound
	/// 
	/// If the object is on screen and the sound is not playing
	/// Then start the sound
	/// </summary>
	/// <returns>
	/// Whether the object is on screen after update
	/// </returns>
	/// <param name='position'>
	/// Position of the object.
	/// </param>
	/// <param name='properties'>
	/// Sound properties.
	/// </param>
	/// <param name='is_on_screen'>
	/// Is on screen.
	/// </param>
	/// <param name='sprite_hlaf_size'>
	/// Half size of the sprite.
	/// </param>
	public bool update_on_screen_only_sound(Vector3 position, channel_properties properties, bool is_on_screen,float sprite_hlaf_size = 0)
	{	   
	    // The caller keeps the returned value and passes it back as is_on_screen, so these two
	    // flags show the transition since the last call.
	    bool is_currently_playing = is_playing(properties);
		bool is_on_screen_update = game_manager.current_level_manager.is_on_screen(position,sprite_hlaf_size);
		
		if(is_on_screen)
		{
			if(!is_on_screen_update)// // off screen now
			{	
				//stop it, using this call to make sure reference counts are taken care of
				game_manager.world_audio_script.stop_if_reference_is_zero(properties);
			}
			else if(!is_currently_playing && !game_manager.is_game_paused() )//  // on stage for the first time
			{
				game_manager.world_audio_script.play(properties);
			}
		}
		else if(is_on_screen_update) // on screen for the first time
		{
			game_manager.world_audio_script.play(properties);
		}
		
		return is_on_screen_update;
	}
	
	/////////////////////////////////////////
	// CHANGE PITCH
	/////////////////////////////////////////
	public void change_speed(channel_properties properties, float speed)
	{		
		// Sets the pitch on the first pooled channel holding this clip name. The next play of the
		// clip resets the pitch from properties.pitch.
		if(properties.audio_clip == null)
		{
			return;
		}		
		
		foreach(channel c in m_channels)
		{			
			if(c.audio_source != null && c.audio_source.clip != null && c.id ==  properties.audio_clip.name.GetHashCode())
			{
				c.audio_source.pitch = speed;
				break;
			}
		}		
	}	
}
