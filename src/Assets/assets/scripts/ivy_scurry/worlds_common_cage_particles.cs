/*
 * Shows a hit reaction when the player collides with the cage: m_khan plays "hit", the hand sprite
 * is hidden and the hit particles play. The particle system is only created when a trigger tagged
 * obj_act is entered, and the collision check reads it, so that trigger has to fire first. While
 * the particles are still playing, further hits do nothing.
 */
using UnityEngine;

public class worlds_common_cage_particles : MonoBehaviour {
	public ParticleSystem on_cage_hit_particle_prefab;
	public tk2dAnimatedSprite m_khan;
	public tk2dSprite m_khan_hand;

	ParticleSystem m_on_cage_hit_particles;

	/// <summary>
	/// This callback runs when any animation completes, including "hit". It switches back to "idle"
	/// and shows the hand again.
	/// </summary>
	void Start() { m_khan.animationCompleteDelegate = on_animation_complete;	}
	
	void OnCollisionEnter(Collision collision_event) {
		if(collision_event.gameObject.CompareTag("Player") && !m_on_cage_hit_particles.isPlaying) {
			m_khan_hand.color = Color.clear;
			m_khan.Play("hit");
			m_on_cage_hit_particles.Play();
		}
	}
	
	public void on_animation_complete(tk2dAnimatedSprite animated_sprite, int n) {
		m_khan.Play("idle");
		m_khan_hand.color = Color.white;
	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.CompareTag("obj_act")) {		
			m_khan.Play("idle");
			m_on_cage_hit_particles = Instantiate ( on_cage_hit_particle_prefab, transform.position, Quaternion.identity ) as ParticleSystem;
			m_on_cage_hit_particles.playOnAwake = false;
			m_on_cage_hit_particles.transform.parent = transform;
			m_on_cage_hit_particles.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		}
	}
}
