using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Enemies and level objects, met in a level built by gameplay_scene. Physics is not simulated: the kid moves by
// his Rigidbody velocity (fly), and the collisions and triggers that the physics would raise are delivered through the
// engine's message dispatch (collide, trigger).
public class enemy_tests : IDisposable
{
	gameplay_scene.level m_level;
	/// <summary>
	/// Events sent before the test began: last_event ignores them and Dispose removes only those
	/// after them.
	/// </summary>
	int m_events_before;

	public enemy_tests()
	{
		game_host.start();
		game_host.boot();
		m_events_before = Apsalar.sent_events.Count;
	}

	public void Dispose()
	{
		gameplay_scene.forget();
		// The static material would otherwise carry into the next test.
		worlds_common_bump_block.m_tv_screen_material = null;
		Apsalar.sent_events.RemoveRange(m_events_before, Apsalar.sent_events.Count - m_events_before);
	}

	worlds_common_player kid { get { return m_level.player; } }

	// The parameters of the last analytics event of that name sent during the test.
	Dictionary<string, object> last_event(string name)
	{
		// FindLastIndex gives -1 when there is no such event, so the next check fails then too.
		int i = Apsalar.sent_events.FindLastIndex(e => e.name == name);
		Assert.True(i >= m_events_before, "no " + name + " event was sent");
		return Apsalar.sent_events[i].parameters;
	}

	// The level chosen and loaded, as the level button does, then the kid, placed on the start cannon, touches it.
	void play_level(game_manager.game_worlds world)
	{
		game_manager.set_current_world(world);
		game_manager.set_current_level(game_manager.game_levels.ONE);
		// For example, "world_<n>_level_1", where n is the world's enum value.
		string scene = "world_" + (int)world + "_level_1";
		// The loader builds the level only for this scene's name.
		Engine.sceneLoader = name => { if (name == scene) m_level = gameplay_scene.build(); };
		Application.LoadLevel(scene);
		Engine.RunFrame();
		kid.gameObject.SendMessage("OnTriggerEnter", m_level.start_cannon.collider);
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON), "the kid is not in the cannon");
	}

	void fly(float seconds)
	{
		// The kid moves 1/60 of his velocity per frame. fly(0.1f) runs about 6 or 7 frames, since
		// the float sum of 1/60 may fall just short of the bound. In the cannon the body is
		// kinematic and he stays put.
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			if (!kid.rigidbody.isKinematic)
				kid.transform.position += kid.rigidbody.velocity / 60f;
			Engine.RunFrame();
		}
	}

	// The physics' part: a runs into b at velocity v (relative to b); each is told of the other, with the other's
	// velocity relative to itself.
	static void collide(Component a, Component b, Vector3 v = default(Vector3))
	{
		a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>(), -v));
		b.gameObject.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>(), v));
	}

	static GameObject scene_object(string name, string tag, Vector3 position)
	{
		GameObject go = new GameObject(name);
		// The object is inactive while its components are filled in. SetActive(true) then wakes
		// the scripts with every field set.
		go.SetActive(false);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	// An enemy as the level places it: sprite, renderer, box, kinematic body, sound; woken by the activation volume.
	T enemy<T>(string name, Vector3 position) where T : worlds_common_ai_enemy
	{
		GameObject go = scene_object(name, "enemy", position);
		go.AddComponent<tk2dAnimatedSprite>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 50f);
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<ConstantForce>();
		go.AddComponent<sound_player>();
		T script = go.AddComponent<T>();
		script.m_movement_paths = new List<GoDummyPath>();
		go.SetActive(true);
		// The activation volume is how the level wakes an enemy; without it, the enemy stays
		// asleep.
		go.SendMessage("OnTriggerEnter", m_level.manager.m_activation_collider.collider);
		return script;
	}

	static worlds_common_bump_block bump_block(Vector3 position)
	{
		GameObject go = scene_object("bump_block", "bump_block", position);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(64f, 64f, 64f);
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<sound_player>();
		worlds_common_bump_block block = go.AddComponent<worlds_common_bump_block>();
		block.m_tv_screen_material_prefab = new Material((Shader)null);
		go.SetActive(true);
		return block;
	}

	// Bobby, standing on a bump block above the start cannon, kills the kid who touches him: the death goes to analytics
	// with its cause, and the kid respawns on his cannon. The kid then bumps the block from below: it jumps into Bobby,
	// who dies and scores an enemy's points.
	[Fact]
	public void an_enemy_kills_the_kid_who_touches_it_and_dies_to_a_bumped_block()
	{
		play_level(game_manager.game_worlds.BAMBOO);
		worlds_common_bump_block block = bump_block(new Vector3(384f, 440f, 0f));
		world_1_common_ai_bobby_enemy bobby = enemy<world_1_common_ai_bobby_enemy>("bobby", new Vector3(384f, 500f, 0f));
		game_host.run(0.5f);
		Assert.True(bobby.is_active);

		game_host.press(kid);
		fly(0.1f);
		collide(kid, bobby, kid.rigidbody.velocity);
		Assert.Equal(worlds_common_player.player_state.DEAD, kid.get_player_state());
		Assert.Equal("bobby", last_event("player_death")["cause_of_death"]);
		// Cannons are counted from 0, so the start cannon is "0" and the second cannon is "1".
		Assert.Equal("0", last_event("player_death")["cannon"]);
		// The limit is 30000 frames because the death freezes the game for a while of real time.
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON, 30000), "the kid did not respawn");
		Assert.Equal(m_level.start_cannon, kid.attached_cannon);
		// 3 lives minus this death gives 2.
		Assert.Equal(2, game_manager.get_lives());

		game_host.press(kid);
		fly(0.05f);
		collide(kid, block, kid.rigidbody.velocity);
		Assert.False(block.rigidbody.isKinematic);	// the block jumps up, and so meets the enemy standing on it
		// The default velocity is zero: Bobby only stands on the block.
		collide(block, bobby);
		Assert.Equal(worlds_common_ai_enemy.enemy_state.DEATH, bobby.current_state);
		Assert.Equal(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.ENEMIES], game_manager.get_recent_score());
		game_host.run(0.5f);
		// After 0.5 s the block is back where it was, at y 440, to one decimal place.
		Assert.Equal(440f, block.transform.position.y, 1);
		game_host.no_script_errors();
	}

	// A prefab that an enemy throws: an object under the level's inactive "prefabs" root.
	GameObject prefab(string name, string tag)
	{
		GameObject go = new GameObject(name);
		// A child of the inactive root does not run. Only its copies do.
		go.transform.parent = m_level.prefabs.transform;
		go.tag = tag;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<sound_player>();
		return go;
	}

	static List<GoDummyPath> path(params Vector3[] nodes)
	{
		GoDummyPath dummy = new GameObject("attack_path").AddComponent<GoDummyPath>();
		dummy.nodes.AddRange(nodes);
		return new List<GoDummyPath> { dummy };
	}

	// The penguin attacks: his boomerang flies out along his attack path from his hand, kills the kid it meets, and at
	// the path's end is gone.
	[Fact]
	public void the_penguins_boomerang_flies_its_path_kills_the_kid_it_meets_and_ends()
	{
		play_level(game_manager.game_worlds.MOUNTAIN_PEAKS);
		world_3_common_script_ai_penguin_enemy penguin = enemy<world_3_common_script_ai_penguin_enemy>("pinguinito", new Vector3(150f, 500f, 0f));
		penguin.m_attack_weight = 100f;
		Vector3 end = new Vector3(650f, 450f, 0f);
		penguin.m_attack_paths = path(new Vector3(280f, 520f, 0f), new Vector3(384f, 300f, 0f), end);
		penguin.m_boomerang_prefab = prefab("boomerang", "enemy_weapon");
		penguin.m_boomerang_prefab.AddComponent<world_3_common_script_ai_penguin_boomerang>();
		world_3_common_script_ai_penguin_boomerang boomerang = null;
		// 120 frames is the wait for the first attack.
		Assert.True(game_host.run_until(() => (boomerang = UnityEngine.Object.FindObjectOfType<world_3_common_script_ai_penguin_boomerang>()) != null, 120), "no boomerang was thrown");
		// The throw starts at the first node of the attack path.
		Assert.Equal(new Vector3(280f, 520f, 0f), boomerang.transform.position);	// thrown from his hand, towards the kid

		game_host.run(0.2f);
		boomerang.gameObject.SendMessage("OnTriggerEnter", kid.collider);
		Assert.Equal(worlds_common_player.player_state.DEAD, kid.get_player_state());
		Assert.Equal("pinguinito_boomerang", last_event("player_death")["cause_of_death"]);
		Vector3 last = boomerang.transform.position;	// (the death freezes the game for a while of real time)
		// `last` keeps the boomerang's position from the frame before it was destroyed.
		Assert.True(game_host.run_until(() => { if (boomerang == null) return true; last = boomerang.transform.position; return false; }, 30000), "the boomerang did not end");
		// It ends within 5 units of the path's last node.
		Assert.InRange(Vector3.Distance(end, last), 0f, 5f);
		game_host.no_script_errors();
	}

	// Bobby throws his net; the net catches the kid flying from the second cannon and carries him back three cannons
	// (no further back than the first), where he is let go in the cannon. The catch goes to analytics.
	[Fact]
	public void bobbys_net_catches_the_kid_and_carries_him_back_three_cannons()
	{
		play_level(game_manager.game_worlds.BAMBOO);
		game_host.press(kid);
		fly(0.5f);
		kid.gameObject.SendMessage("OnTriggerEnter", m_level.cannon.collider);
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON), "the kid is not in the second cannon");
		world_1_common_ai_bobby_enemy bobby = enemy<world_1_common_ai_bobby_enemy>("bobby", new Vector3(600f, 950f, 0f));
		bobby.m_attack_weight = 100f;
		bobby.m_attack_paths = path(new Vector3(470f, 970f, 0f), new Vector3(384f, 900f, 0f), new Vector3(100f, 600f, 0f));
		bobby.m_net_prefab = prefab("net", "attach");
		bobby.m_net_prefab.AddComponent<tk2dAnimatedSprite>();
		bobby.m_net_prefab.AddComponent<world_1_common_ai_bobby_net>();
		world_1_common_ai_bobby_net net = null;
		Assert.True(game_host.run_until(() => (net = UnityEngine.Object.FindObjectOfType<world_1_common_ai_bobby_net>()) != null, 120), "no net was thrown");

		game_host.press(kid);
		fly(0.1f);
		kid.gameObject.SendMessage("OnTriggerEnter", net.collider);
		Assert.Equal(worlds_common_player.player_state.IN_NET, kid.get_player_state());
		game_host.run(0.2f);
		Assert.Equal("bobby_net", last_event("gameplay_effect")["gameplay_effect"]);
		Assert.Equal("1", last_event("gameplay_effect")["cannon"]);
		// Three cannons back from the second stops at the first, the start cannon.
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON, 600), "the net did not let the kid go in a cannon");
		Assert.Equal(m_level.start_cannon, kid.attached_cannon);
		Assert.True(net == null, "the net was not gone");
		game_host.no_script_errors();
	}

	// The kid smashes a breakable block: it scores a breakable's points, falls into three bricks, and is gone when they
	// have faded.
	[Fact]
	public void a_breakable_block_smashed_by_the_kid_scores_and_is_gone()
	{
		play_level(game_manager.game_worlds.MOUNTAIN_BASE);
		GameObject brick = prefab("brick", "Untagged");
		brick.AddComponent<Rigidbody>();
		brick.AddComponent<tk2dSprite>();
		GameObject go = scene_object("breakable", "breakable", new Vector3(384f, 450f, 0f));
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<tk2dSprite>().SetSprite("world_2_common_collection_breakable");
		go.AddComponent<sound_player>();
		worlds_common_block_breakable block = go.AddComponent<worlds_common_block_breakable>();
		block.m_prefab_brick = brick.transform;
		block.block_broken_particle_prefab = prefab("block_particles", "Untagged").AddComponent<ParticleSystem>();
		go.SetActive(true);

		game_host.press(kid);
		fly(0.1f);
		collide(kid, block, kid.rigidbody.velocity);
		Assert.Equal(constants.SCORE_VALUES[(int)constants.SCORE_TYPE.BREAKABLES], game_manager.get_recent_score());
		Assert.False(go.activeSelf);
		// Copies made by Instantiate are named "<name>(Clone)".
		tk2dSprite[] bricks = Array.FindAll((tk2dSprite[])UnityEngine.Object.FindObjectsOfType(typeof(tk2dSprite)), s => s.name == "brick(Clone)");
		Assert.Equal(new[] { "world_2_common_collection_brick_01", "world_2_common_collection_brick_02", "world_2_common_collection_brick_03" },
			Array.ConvertAll(bricks, s => s.CurrentSprite.name));
		// 1.6 s covers the bricks fading out.
		game_host.run(1.6f);
		Assert.True(block == null && bricks[0] == null, "the block and its bricks were not gone");
		game_host.no_script_errors();
	}

	// The kid flies into a warp door: it shrinks him away and sends him into the cannon it warps to.
	[Fact]
	public void a_warp_door_sends_the_kid_to_its_cannon()
	{
		play_level(game_manager.game_worlds.SPACE);
		GameObject go = scene_object("warp_door", "warp_door", new Vector3(384f, 450f, 0f));
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<sound_player>();
		go.AddComponent<world_5_common_script_warp_door>().m_cannon_warp_to = m_level.final_cannon.gameObject;
		go.SetActive(true);

		game_host.press(kid);
		fly(0.1f);
		kid.gameObject.SendMessage("OnTriggerEnter", go.collider);
		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.IN_CANNON, 300), "the kid was not warped into a cannon");
		Assert.Equal(m_level.final_cannon, kid.attached_cannon);
		// After two more seconds he is still in that cannon, back at full scale.
		game_host.run(2f);
		Assert.Equal(m_level.final_cannon, kid.attached_cannon);
		Assert.Equal(Vector3.one, kid.transform.localScale);
		// He may sit from 100 below to 200 above the cannon's centre.
		Assert.InRange(kid.transform.position.y, m_level.final_cannon.transform.position.y - 100f, m_level.final_cannon.transform.position.y + 200f);
		game_host.no_script_errors();
	}

	// Juan beams at the kid's cannon, turns it upside down so the kid falls out (sent to analytics), then it rights itself.
	[Fact]
	public void juan_flips_the_kids_cannon_and_it_rights_itself()
	{
		play_level(game_manager.game_worlds.SPACE);
		GameObject pulse = prefab("pulse", "Untagged");
		pulse.AddComponent<tk2dSprite>();
		pulse.AddComponent<world_5_common_script_ai_juan_pulse>();
		world_5_common_script_ai_juan juan = enemy<world_5_common_script_ai_juan>("juan", new Vector3(600f, 450f, 0f));
		new GameObject("pivot").transform.parent = juan.transform;
		juan.m_attack_weight = 100f;
		juan.m_prefab_pulse = pulse;

		Assert.True(game_host.run_until(() => kid.get_player_state() == worlds_common_player.player_state.FALLING, 600), "the kid did not fall out of his cannon");
		// The cannon is upside down, within 3° of 180.
		Assert.InRange(m_level.start_cannon.transform.eulerAngles.z, 177f, 183f);
		Assert.Equal("juan_cannon_flip", last_event("gameplay_effect")["gameplay_effect"]);
		game_host.run(2f);
		// Repeat maps the angle to -180..180 and the test takes the distance from 0. With
		// precision 0 that distance must round to 0: z 359.7 gives Repeat(539.7, 360) - 180 =
		// -0.3, which passes.
		Assert.Equal(0f, Mathf.Abs(Mathf.Repeat(m_level.start_cannon.transform.eulerAngles.z + 180f, 360f) - 180f), 0);
		// The cannon can take the kid again.
		Assert.True(m_level.start_cannon.collider.enabled);
		game_host.no_script_errors();
	}
}
