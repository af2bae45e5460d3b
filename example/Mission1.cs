using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_1's scene: the camera looks down (screen up is world +z) on six holes, each tagged
	/// SpawnPoint and the parent of an item tagged "Mole" that slides up along z from 10 below its
	/// hole, off screen. The holes face back (turned 180 about y), so MoleBeh's tween to local z 10
	/// sinks the item to where it hides. The wanted-item sign stands at the left, the flash in front
	/// of the camera.
	/// </summary>
	static void BuildMission1()
	{
		Camera cam = MainCamera(new Vector3(0, 30, 0), Quaternion.Euler(90, 0, 0), 5);
		cam.gameObject.AddComponent<CamShake>();
		GameObject controller = Round(cam, "music_mission1");
		Mission_1 mission = controller.AddComponent<Mission_1>();
		mission.okClick = Clip("ok_click");
		mission.badClick = Clip("bad_click");

		GameObject flash = Obj("Flash", new Vector3(0, 0, 0.8f), cam.transform, "Flash");
		flash.transform.localScale = new Vector3(2 * cam.orthographicSize * cam.aspect, 2 * cam.orthographicSize, 1);
		MeshOn(flash, "white", 0);
		flash.AddComponent<FlashThing>();

		Popups();

		GameObject sign = Obj("WantedSign", new Vector3(-6, 0, 0), null, "MoleIdentificatorImg");
		sign.transform.localScale = new Vector3(3, 1, 4);
		MeshOn(sign, "wanted_sign");
		ImgController img = sign.AddComponent<ImgController>();
		for (int i = 0; i < 6; i++) img.imageIdOffset[i] = new Vector3(0, 0.1f, i < 3 ? -0.05f : -0.1f);
		Item(Obj("WantedItem", img.imageIdOffset[0], sign.transform, "WantedItem"), "items").transform.localScale = new Vector3(0.6f, 1, 0.45f);

		for (int i = 0; i < 6; i++)
		{
			GameObject hole = Obj("Hole" + i, new Vector3(-2 + 3.5f * (i % 3), 0, i < 3 ? 1.5f : -2), null, "SpawnPoint");
			hole.transform.rotation = Quaternion.Euler(0, 180, 0);
			GameObject mole = Obj("Mole" + i, Vector3.zero, hole.transform, "Mole");
			mole.transform.localScale = new Vector3(2, 1, 2);
			Item(mole, "moles");
			BoxOn(mole, new Vector3(1, 0.2f, 1));
			mole.AddComponent<MoleBeh>().maxLife = 3;
			GameObject item = Item(Obj("WantedItem", new Vector3(0, 0.1f, -0.1f), mole.transform, "WantedItem"), "items");
			item.transform.localScale = new Vector3(0.5f, 1, 0.5f);
			item.renderer.enabled = false;
		}
	}

	/// <summary>A still cell of a 3 by 2 sheet: the items' and the sign's pictures.</summary>
	static GameObject Item(GameObject go, string sheet)
	{
		MeshOn(go, sheet);
		AnimatedSprite sprite = go.AddComponent<AnimatedSprite>();
		sprite.colCount = 3;
		sprite.rowCount = 2;
		sprite.totalCells = 1;
		return go;
	}
}
