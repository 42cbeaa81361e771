/*
 * Breaks a block into three brick pieces and a particle effect when a player or lunar lander hits
 * it, adds the score, plays the break sound, and then fades the pieces out and destroys
 * everything. Start picks the sound clip in one of two ways: it uses m_audio_clip directly, or it
 * asks sound_player to load a clip and lets load_complete fill the channel later. The pieces fade
 * through the block_piece_alpha property, which a tween drives from smash_block. When the tween
 * finishes, destroy_all removes the pieces, the particle instance and the block itself.
 */
using UnityEngine;

public class worlds_common_block_breakable : MonoBehaviour {
	public AudioClip m_audio_clip;
	public Transform m_prefab_brick;
	public ParticleSystem block_broken_particle_prefab;
	/// <summary>
	/// Index i gives the start offset of piece i, which shows sprite brick_0(i+1). Two pieces start
	/// above the block to the right and left, and one starts below it. All three are shifted -20 on
	/// z.
	/// </summary>
	readonly Vector3[] m_BRICK_OFFSET_POSITIONS = new[] {
		new Vector3(+20f, +20f, -20f), new Vector3(-20f, +20f, -20f), new Vector3(+00f, -25f, -20f), }; 
	Transform[] m_bricks = new Transform[3];
	tk2dSprite[] m_sprites = new tk2dSprite[3];
	int m_world_number;
	Transform m_transform;
	worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();
	
	/// <summary>
	/// The getter reads only the first piece, on the basis that the setter always gives all three
	/// pieces the same alpha. The sprites are only filled in by smash_block, which must run first.
	/// </summary>
	public float block_piece_alpha { get { return m_sprites[0].color.a; }
		set { foreach(tk2dSprite bit in m_sprites) { bit.color = new Color(bit.color.r, bit.color.g, bit.color.b, value); } } }
	
	void Start() {
		if(this.GetComponent<sound_player>().using_sound) {
			this.GetComponent<sound_player>().load(load_complete);
		} else {
			channle_properties.audio_clip = m_audio_clip;
		}

		channle_properties.single_channel = true;
		m_world_number = (int)game_manager.get_current_world();
		m_transform = transform;
	}
	
	public void load_complete() {
		m_audio_clip = this.GetComponent<sound_player>().get_audio_clip();
		channle_properties.audio_clip = m_audio_clip;
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.transform.CompareTag( "Player" ) || collision.transform.CompareTag( "lunar_lander" ) || collision.transform.CompareTag( "lunar_lander_foot" )) {
			smash_block();
		}
	}
	
	void OnTriggerEnter(Collider collider_info)
	{
		if ( collider_info.CompareTag( "Player" ) )
		{
			smash_block();
		}
	}
	
	public void smash_block() {
		game_manager.current_level_manager.display_and_add_to_score( m_transform.position, constants.SCORE_TYPE.BREAKABLES );
		game_manager.world_audio_script.play(channle_properties);
		this.renderer.enabled = false;
		this.collider.enabled = false;
		GetComponent<BoxCollider>().gameObject.SetActive(false);
		// This picks the sprite naming scheme. For a world-specific block in world 2, piece i=0
		// gets "world_2_common_collection_brick_01".
		var using_common_sprites = GetComponent<tk2dSprite>().CurrentSprite.name.IndexOf("worlds_common") != -1;

		for(int i = 0; i < m_bricks.Length; i++) {
			//1 if random number is less than 500, else -1;  random direction;
			var random_direction = ( Random.Range( 0, 1000 ) < 500 ? 1 : -1 );
			m_bricks[i] = Instantiate(m_prefab_brick, m_transform.position + m_BRICK_OFFSET_POSITIONS[i], Quaternion.identity) as Transform;
			// Each piece gets a sideways push of 5000–9000 and an upward push of 9500–10000. Its
			// spin uses the same sign as the push.
			m_bricks[i].rigidbody.AddForce( new Vector3( Random.Range( 5000.0f, 9000.0f ) * random_direction, Random.Range( 9500.0f, 10000.0f ), 0 ) );
			m_bricks[i].rigidbody.AddTorque( 0, 0, 500.0f * random_direction );
			m_sprites[i] = m_bricks[i].GetComponent<tk2dSprite>();
			
			if(using_common_sprites) { m_sprites[i].SetSprite( "worlds_common_collection_brick_0"+(i+1) ); }
			else { m_sprites[i].SetSprite( "world_"+m_world_number+"_common_collection_brick_0"+(i+1) ); }
		}
		
		
		// The instance overwrites the prefab field, so destroy_all removes this spawned copy. It
		// is rotated -90 on x.
		block_broken_particle_prefab = Instantiate ( block_broken_particle_prefab, m_transform.position , Quaternion.Euler(-90, 0, 0) ) as ParticleSystem;
		
		// The tween finds the property by its name string, so this name must match
		// block_piece_alpha. After a 0.5 s delay the pieces fade out over 1 s.
		Go.to( this, 1.0f, new GoTweenConfig().floatProp( "block_piece_alpha", 0.0f ).setDelay( 0.5f ).onComplete( delegate(AbstractGoTween c) {
			 destroy_all();
			}
		) );
	}
	
	void destroy_all() {
		foreach( Transform bit in m_bricks ) { Destroy(bit.gameObject); }
		Destroy(block_broken_particle_prefab.gameObject);
		Destroy(gameObject);
	}
}
