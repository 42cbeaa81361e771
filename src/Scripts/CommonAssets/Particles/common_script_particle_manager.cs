/*
 * Keeps a pool of ten slots that remember particle systems by the hash code of their name, so
 * callers can start, stop or clear effects by passing the same systems again. play first picks one
 * slot per requested system, reusing the slot already bound to that name or else an empty or
 * finished slot, and starts them only if every request got a slot. stop_emitting, stop and pause
 * find slots by the same name hash, or act on every live, emitting slot when given null. Awake
 * fills the pool with empty slots, and OnLevelWasLoaded does so again after each scene load,
 * dropping bindings from the previous scene.
 */
using UnityEngine;

public class common_script_particle_manager : MonoBehaviour
{
	const int MAX_PARTICLE_SYSTEMS = 10;
	particle_effect[] m_particle_systems = new particle_effect[ MAX_PARTICLE_SYSTEMS ];

	/// <summary>
	/// One request: the system to drive, and whether to fire a single burst instead of restarting
	/// it.
	/// </summary>
	public struct particle_system_properties
	{
		public ParticleSystem m_particle_system;
		public bool just_emit_dont_play;
	}

	//helper class containing properties about the particle system
	class particle_effect
	{
		private ParticleSystem m_particle_system;
		private int m_id;
		//for when the game changes the emisison rate during play for reason
		private float m_starting_emission_rate;

		public ParticleSystem particle_system
		{
			get
			{
				return m_particle_system;
			}
			// Binding a system re-derives the lookup id from its name and records its emission
			// rate at bind time.
			set
			{
				m_particle_system = value;
				m_id = m_particle_system.name.GetHashCode();
				m_starting_emission_rate = m_particle_system.emissionRate;
			}
		}

		public int id
		{
			get
			{
				return m_id;
			}
		}

		public float starting_emission_rate
		{
			get
			{
				return m_starting_emission_rate;
			}
		}
	}

	private void OnLevelLoad( int level )
	{
	}

	// Use this for initialization
	void Awake ()
	{
		//initialize the particle system pool
		for( int i = 0; i < m_particle_systems.Length; i++ )
		{
			m_particle_systems[ i ] = new particle_effect();
		}
	}

	/// <summary>
	/// Fires one burst on each direct child that has a ParticleSystem; grandchildren are not
	/// visited.
	/// </summary>
	void emit_children( particle_effect particle )
	{
		Transform parent = particle.particle_system.transform;
		for( int i = 0; i < parent.childCount; i++ )
		{
			ParticleSystem system = parent.GetChild(i).GetComponent<ParticleSystem>();
			if( system != null )
			{
				// The burst size is the emission rate truncated to an int, so a rate of 30.7 emits
				// 30 particles.
				system.Emit( (int)system.emissionRate );
			}
		}
	}

	//after level load, there is a awake gets called again then our particle scripts get destroyed!
	void OnLevelWasLoaded( int level )
	{
		for( int i = 0; i < m_particle_systems.Length; i++ )
		{
			m_particle_systems[ i ] = new particle_effect();
		}
	}

	void check_particle_emissions()
	{
	}

	/// <summary>
	/// Slot choice: a slot whose id matches stops the scan, otherwise each empty or finished slot
	/// not yet taken overwrites the pick, so the last vacancy wins. With an empty pool and one
	/// request, slot index 9 is chosen.
	/// </summary>
	public void play( particle_system_properties[] particle_properties )
	{
		particle_effect[] marked_systems = new particle_effect[ particle_properties.Length ];
		int i = 0;

		foreach( particle_system_properties sys_prop in particle_properties )
		{
			int hash = sys_prop.m_particle_system.name.GetHashCode();

			//look for the particle system in the array of particle systems
			foreach( particle_effect p_e in m_particle_systems )
			{
				if( p_e.particle_system != null )
				{
					if( p_e.id == hash )
					{
						marked_systems[ i ] = p_e;
						if( p_e.particle_system.IsAlive( true ) && !sys_prop.just_emit_dont_play )
						{
							debug_velvevio.log( "reusing particle system before its done playing ::: " + p_e.particle_system.name);
						}
						break;
					}
					//found a vacancy in the hash table
					else if( !p_e.particle_system.IsAlive() && System.Array.IndexOf( marked_systems, p_e ) < 0 )
					{
						marked_systems[ i ] = p_e;
					}
				}
				//found a vacancy in the hash table
				else if( System.Array.IndexOf( marked_systems, p_e ) < 0 )
				{
					marked_systems[ i ] = p_e;
				}
			}
			i++;
		}

		// If any request found no slot, nothing is played at all, not even the requests that did
		// get one.
		foreach( particle_effect p_e in marked_systems )
		{
			//might happen if all systems are in use
			if( p_e == null )
			{
				return;
			}
		}

		i = 0;
		//start some particle systems!
		foreach( particle_effect p_e in marked_systems )
		{
			// Reassigning rebinds the slot, which can replace a finished system from an earlier
			// request.
			p_e.particle_system = particle_properties[i].m_particle_system;

			if( particle_properties[ i ].just_emit_dont_play )
			{
				p_e.particle_system.Emit( (int)p_e.particle_system.emissionRate );
				if( p_e.particle_system.transform.childCount > 0 )
				{
					emit_children( p_e );
				}
			}
			else
			{
				// Toggling the GameObject off and on restarts it before Play(true) starts the
				// system and its children.
				p_e.particle_system.gameObject.SetActive( false );
				p_e.particle_system.gameObject.SetActive( true );
				p_e.particle_system.enableEmission = true;
				p_e.particle_system.Play( true );
			}
			i++;
		}
		return;
	}

	//setting 'is_alive' to false, but doesn't destroy the connection --means particle system will be removed from hash table in time
	public void stop_emitting( particle_system_properties[] particle_properties )
	{
		//stopping specific particle systems
		if( particle_properties != null )
		{
			// Stops new particles but keeps existing ones alive until their lifetime ends. There
			// is no default argument, so callers pass null to target all slots.
			for( int i = 0; i < particle_properties.Length; i++ )
			{
				if( particle_properties[ i ].m_particle_system != null )
				{	
					int hash = particle_properties[ i ].m_particle_system.name.GetHashCode();
					foreach( particle_effect pe in m_particle_systems )
					{
						if( pe.id == hash )
						{
							if( pe.particle_system != null )
							{
								pe.particle_system.enableEmission = false;
								pe.particle_system.Stop( true );
							}
							break;
						}
					}
				}
			}
		}
		//stopping all particle systems
		else
		{
			foreach( particle_effect pe in m_particle_systems )
			{
				// Only systems that are still alive and emitting are touched.
				if( pe.particle_system != null && pe.particle_system.IsAlive( true ) && pe.particle_system.enableEmission )
				{
					pe.particle_system.enableEmission = false;
					pe.particle_system.Stop( true );
				}
			}
		}
	}

	public void stop( particle_system_properties[] particle_properties = null )
	{
		//stopping specific particle systems
		if( particle_properties != null )
		{
			for( int i = 0; i < particle_properties.Length; i++ )
			{
				if( particle_properties[ i ].m_particle_system != null )
				{	
					int hash = particle_properties[ i ].m_particle_system.name.GetHashCode();
					foreach( particle_effect pe in m_particle_systems )
					{
						if( pe.id == hash )
						{	
							if( pe.particle_system != null )
							{
								pe.particle_system.enableEmission = false;
								// Clear removes particles already on screen, so the effect
								// vanishes at once, unlike stop_emitting.
								pe.particle_system.Clear( true );
								pe.particle_system.Stop( true );
							}
							break;
						}
					}
				}
			}
		}

		//stopping all particle systems
		else
		{
			foreach( particle_effect pe in m_particle_systems )
			{
				if( pe.particle_system != null && pe.particle_system.IsAlive( true ) && pe.particle_system.enableEmission )
				{
					pe.particle_system.enableEmission = false;
					pe.particle_system.Clear( true );
					pe.particle_system.Stop( true );
				}
			}
		}
	}


	/// <summary>
	/// Runs the same disable, clear and stop steps as stop, so the effect's particles are removed
	/// rather than frozen.
	/// </summary>
	public void pause( particle_system_properties[] particle_properties = null )
	{
		//stopping specific particle systems
		if( particle_properties != null )
		{
			for( int i = 0; i < particle_properties.Length; i++ )
			{
				if( particle_properties[ i ].m_particle_system != null )
				{	
					int hash = particle_properties[ i ].m_particle_system.name.GetHashCode();
					foreach( particle_effect pe in m_particle_systems )
					{
						if( pe.id == hash )
						{	
							if( pe.particle_system != null )
							{
								pe.particle_system.enableEmission = false;
								pe.particle_system.Clear( true );
								pe.particle_system.Stop( true );
							}
							break;
						}
					}
				}
			}
		}
		
		//stopping all particle systems
		else
		{
			foreach( particle_effect pe in m_particle_systems )
			{
				if( pe.particle_system != null && pe.particle_system.IsAlive( true ) && pe.particle_system.enableEmission )
				{
					pe.particle_system.enableEmission = false;
					pe.particle_system.Clear( true );
					pe.particle_system.Stop( true );
				}
			}
		}
	}

}
