// The pickups a match drops (pickupsManager): a dropped weapon, health and the colour, emblem and accessory items, each
// with the "triggerArea" child the player's trigger code reads, and the rising "Found ..." text; with blank art.
using UnityEngine;

public static partial class Scenes
{
	static void Pickups(pickupsManager pm) {
		pm.pickupPrefab = Host.MakePrefab("pckup_Weapon", go => {
			Physical(go, new Vector3(1, 0.5f, 2));
			go.AddComponent<WeaponPickupScript>();
		});
		pm.healthPickup = Item("pckup_Health"); pm.colorPickup = Item("pckup_Color");
		pm.emblemPickup = Item("pckup_Emblem"); pm.accessoryPickup = Item("pckup_Accessory");
		pm.pickupConfirmationObj = Confirmation("pickupConfirmation"); pm.healthConfirmationObj = Confirmation("healthConfirmation");
	}

	// A networked body that falls and rests on the ground, with the pickup trigger around it.
	static void Physical(GameObject go, Vector3 size) {
		go.AddComponent<NetworkView>(); go.AddComponent<MeshRenderer>(); go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>().size = size;
		var area = Child(go, "triggerArea", typeof(SphereCollider));
		area.tag = "GamePickup"; var s = area.GetComponent<SphereCollider>(); s.isTrigger = true; s.radius = 1.5f;
	}
	static GameObject Item(string name) => Host.MakePrefab(name, go => { Physical(go, Vector3.one * 0.5f); go.AddComponent<pckup_Script>(); });
	static GameObject Confirmation(string name) => Host.MakePrefab(name, go => {
		go.AddComponent<TextMesh>(); go.AddComponent<MeshRenderer>();
		go.AddComponent<pickupConfirmation>().myColor = Color.white;
	});
}
