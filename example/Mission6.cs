/*
 * Builds the scene in one pass: a camera, two background quads whose scroll scripts are handed to
 * the player's movement script, the player with its collision script, child explosion animators
 * and sounds, a falling object, and the round's Mission_6, which is given the player and the
 * falling object.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_6's scene: the round's common objects; the player low on the screen, following the
	/// pointer's x over two scrolling background layers; the pooled falling prefab tagged
	/// "FallingStuff", which drops from y 7 to -7 in the lanes Mission_6.boundary gives.
	/// </summary>
	static void BuildMission6()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);

		BackgroundScroll[] layers = new BackgroundScroll[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject layer = Obj(i == 0 ? "BackgroundNear" : "BackgroundFar", new Vector3(0, 0, 8 + 2 * i));
			// Each quad fills the view: 2 × 5 × aspect wide and 10 high, so an aspect of 1.6 gives
			// 16 by 10.
			layer.transform.localScale = new Vector3(2 * 5 * cam.aspect, 10, 1);
			MeshOn(layer, "m6_background_" + i);
			layers[i] = layer.AddComponent<BackgroundScroll>();
		}

		GameObject player = Obj("Player", new Vector3(0, -3.5f, 0));
		SpriteOn(player, "m6_player");
		Animator animator = player.AddComponent<Animator>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.backgroundScroll1 = layers[0];
		movement.backgroundScroll2 = layers[1];
		PlayerCollision collision = player.AddComponent<PlayerCollision>();
		collision.animator = animator;
		// Both explosions are children of the player, 0.5 above it and 0.1 nearer the camera, so
		// they move with it.
		collision.goodExplosion = Obj("GoodExplosion", new Vector3(0, 0.5f, -0.1f), player.transform).AddComponent<Animator>();
		collision.badExplosion = Obj("BadExplosion", new Vector3(0, 0.5f, -0.1f), player.transform).AddComponent<Animator>();
		collision.boomSound = Clip("m6_boom");
		collision.itemSound = Clip("m6_item");
		collision.boingSound = Clip("m6_boing");
		player.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);

		GameObject stuff = Obj("FallingStuff", new Vector3(0, 7, 0), null, "FallingStuff");
		SpriteOn(stuff, "m6_man_0");
		stuff.AddComponent<Rigidbody2D>();
		stuff.AddComponent<Collider2D>().size = new Vector2(2, 2);
		FallingStuff falling = stuff.AddComponent<FallingStuff>();
		falling.manSprites = new[] { SpriteAsset("m6_man_0"), SpriteAsset("m6_man_1") };
		falling.goodSprites = new[] { SpriteAsset("m6_good_0"), SpriteAsset("m6_good_1") };
		falling.badSprites = new[] { SpriteAsset("m6_bad_0"), SpriteAsset("m6_bad_1") };
		// It is made a prefab only after its sprite arrays are set, so copies made from it carry
		// them, while the object itself stays out of the frame loop.
		EngineHost.MakePrefab(stuff);

		Mission_6 mission = Round(cam, "music_mission6", 5000).AddComponent<Mission_6>();
		mission.player = player;
		mission.stuff = stuff;
	}
}
