/*
 * Keeps the host-side registry of AI bots. Init scans the scene once for path nodes, objects
 * tagged Player and spawn spots, and later calls draw on those lists. ai_SpawnNewAI creates a bot
 * near a random spawn spot, wires it to the shared managers, records it in ai_Entries by view ID
 * and mirrors it to other peers through the send_ai_to_newClient RPC. Bots choose targets from the
 * shared aiList_potentialTargets, and death cleanup drops a bot's entry and lowers the extraction
 * manager's AI count. Init must run before spawning, because the spawn-spot list stays empty until
 * then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-node scratch data: inovUpdate refreshes the distance to targetTrans and compares it against
/// node_sensitivity.
/// </summary>
public class CS_Node
{
	public GameObject GO;
	public float distToTarget;
	public bool canSeeTarget;
}

/// <summary>
/// Links a spawned bot's object and script to the view ID used to find it again in Get_AiData.
/// </summary>
public class AI_Data
{
	public GameObject GO;
	public ai_ExtBoT BOTScript;
	public NetworkViewID ai_ViewID;
}

public class ai_ManagementScript : MonoBehaviour
{
	public GameObject targetNode;
	public Transform targetTrans;
	public ArrayList NodeEntries = new ArrayList();
	public ArrayList ai_Entries = new ArrayList();
	public LayerMask pathObstacles;
	public LayerMask sightObstacles;
	private int indexer;
	/// <summary>
	/// Distance in world units within which inovUpdate sphere-casts from a node toward the target.
	/// </summary>
	private float node_sensitivity = 50f;
	private float closestNodesDist = 9999f;
	public GameMODE hostedGameMode;
	public ExtractionGameManager EXTScript;
	public GameObject[] ai_enemyTypes = new GameObject[5];
	public _globalGameSetup GAMEManagement_Script;
	public weapons_manager WEAPONManagement_Script;
	public _NetworkManagement NETManagement_Script;
	private RaycastHit rayResult;
	public LayerMask ai_tracerTargets;
	private List<GameObject> aiList_spawnSpots = new List<GameObject>();
	public List<GameObject> aiList_potentialTargets = new List<GameObject>();
	private int[] possibleEquipment_types = new int[4]{ 0, 2, 3, 5 };
	
	
	/// <summary>
	/// Pulls the weapon and network managers and the active game mode from the object named
	/// _GlobalGameSetup.
	/// </summary>
	private void Start()
	{
		GAMEManagement_Script = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		WEAPONManagement_Script = GAMEManagement_Script.WEAPONManagement_Script;
		NETManagement_Script = GAMEManagement_Script.NETManagement_Script;
		hostedGameMode = GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode];
	}

	public void Init()
	{
		// Each object falls into at most one list; a node test comes first, so an object named
		// node is never also added as a target.
		GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject gameObject in array)
		{
			if (gameObject.name == "node")
			{
				CS_Node cS_Node = new CS_Node();
				cS_Node.GO = gameObject;
				NodeEntries.Add(cS_Node);
			}
			else if (gameObject.tag == "Player")
			{
				aiList_potentialTargets.Add(gameObject);
			}
			else if (gameObject.name == "ai_SpawnSpot")
			{
				aiList_spawnSpots.Add(gameObject);
			}
		}
	}

	public void ai_SpawnNewAI(int aiClass, int Module)
	{
		// The integer overload of Random.Range excludes its upper bound, so every spawn spot can
		// be chosen and each offset falls in -10..9.
		Transform transform = aiList_spawnSpots[UnityEngine.Random.Range(0, aiList_spawnSpots.Count)].transform;
		Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		position.x += UnityEngine.Random.Range(-10, 10);
		position.z += UnityEngine.Random.Range(-10, 10);
		// Two IDs are needed: the first belongs to the bot's own network view, the second to its
		// weapon system; both go out in the RPC so every peer binds the same pair.
		NetworkViewID networkViewID = Network.AllocateViewID();
		NetworkViewID networkViewID2 = Network.AllocateViewID();
		GameObject gameObject = UnityEngine.Object.Instantiate(ai_enemyTypes[Module], position, Quaternion.identity) as GameObject;
		gameObject.networkView.viewID = networkViewID;
		ai_ExtBoT component = gameObject.GetComponent<ai_ExtBoT>();
		component.WEAPSys_viewID = networkViewID2;
		component.ai_Class = aiClass;
		component.ai_Module = Module;
		component.ai_StartWeap = aiClass;
		component.ai_viewID = networkViewID;
		component.char_EQUIPMENTType = possibleEquipment_types[UnityEngine.Random.Range(0, possibleEquipment_types.Length - 1)];
		// Difficulty falls with the wave number: wave 0 gives 5.5, wave 2 gives 4.5, and from wave
		// 5 on the value stays at the clamp floor of 3.
		component.ai_Ease = Mathf.Clamp(5.5f - (float)EXTScript.ext_CurrentWave * 0.5f, 3f, 6f);
		component.MOVEScript.currentTarget = ai_GetNewTarget();
		component.EXTScript = EXTScript;
		component.AI_ManagementScript = this;
		component.GAMEManagement_Script = GAMEManagement_Script;
		component.hostedGameMode = hostedGameMode;
		// Starts the bot only after all references above are set.
		component.StartCoroutine("inovStart");
		base.networkView.RPC("send_ai_to_newClient", RPCMode.Others, networkViewID, networkViewID2, component.ai_Class, component.ai_Module, component.ai_Ease, component.ai_StartWeap, component.char_EQUIPMENTType, component.playerHealth, true);
		AI_Data aI_Data = new AI_Data();
		aI_Data.GO = gameObject;
		aI_Data.BOTScript = component;
		aI_Data.ai_ViewID = networkViewID;
		ai_Entries.Add(aI_Data);
	}

	/// <summary>
	/// Linear search by view ID; returns null and logs when no entry matches.
	/// </summary>
	public AI_Data Get_AiData(NetworkViewID ai_ID)
	{
		foreach (AI_Data ai_Entry in ai_Entries)
		{
			if (ai_Entry.ai_ViewID == ai_ID)
			{
				return ai_Entry;
			}
		}
		Debug.LogError("Get_AiData requested AI_Data of non exisiting AI");
		return null;
	}

	public void ai_DoDeathCleanup(NetworkViewID ai_id)
	{
		// If no entry matches, removing null from the ArrayList does nothing, but the AI count is
		// still reduced.
		ai_Entries.Remove(Get_AiData(ai_id));
		EXTScript.reduceAiCount();
	}

	public GameObject ai_GetClosestTarget(Vector3 aiPos)
	{
		int num = 0;
		GameObject result = null;
		float num2 = 9999999f;
		for (num = 0; num < aiList_potentialTargets.Count; num++)
		{
			if (aiList_potentialTargets[num] != null)
			{
				float num3 = Vector3.Distance(aiPos, aiList_potentialTargets[num].transform.position);
				// Destroyed targets and targets whose name starts with _camo are skipped; the
				// result is null when nothing qualifies.
				if (num3 < num2 && !aiList_potentialTargets[num].name.StartsWith("_camo"))
				{
					result = aiList_potentialTargets[num];
					num2 = num3;
				}
			}
		}
		return result;
	}

	public GameObject ai_GetNewTarget()
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < aiList_potentialTargets.Count; i++)
		{
			if (aiList_potentialTargets[i] != null)
			{
				list.Add(aiList_potentialTargets[i]);
			}
			else
			{
				// Destroyed entries are pruned in place, and i is stepped back so the element
				// shifted into slot i is not skipped.
				aiList_potentialTargets.RemoveAt(i);
				i--;
			}
		}
		// Needs at least one live target; with an empty list the index 0 is out of range and
		// throws.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public void OnTargetDeath(GameObject Obj)
	{
		if (Obj != null)
		{
			for (int i = 0; i < aiList_potentialTargets.Count; i++)
			{
				if (aiList_potentialTargets[i] == Obj)
				{
					aiList_potentialTargets.Remove(Obj);
				}
			}
		}
	}

	public void ai_addNewTarget(GameObject Obj)
	{
		// Skips the add when the object is already listed, so targets stay unique.
		for (int i = 0; i < aiList_potentialTargets.Count; i++)
		{
			if (aiList_potentialTargets[i] == Obj)
			{
				return;
			}
		}
		aiList_potentialTargets.Add(Obj);
	}

	[RPC]
	private void send_ai_to_newClient(NetworkViewID viewID, NetworkViewID AiWeapID, int Class, int Module, float Ease, int Weap, int Equipment, float Health, bool spwnAnim)
	{
		// Rejects module indexes that would fall outside ai_enemyTypes or hit an empty prefab
		// slot.
		if (Module < 0 || Module >= ai_enemyTypes.Length || ai_enemyTypes[Module] == null)
		{
			Debug.LogError("send_ai_to_newClient received unknown AI module " + Module);
			return;
		}
		// The client copy takes the host's values instead of rolling its own, so both sides match;
		// it spawns at the origin.
		GameObject gameObject = UnityEngine.Object.Instantiate(ai_enemyTypes[Module], Vector3.zero, Quaternion.identity) as GameObject;
		gameObject.networkView.viewID = viewID;
		ai_ExtBoT component = gameObject.GetComponent<ai_ExtBoT>();
		component.WEAPSys_viewID = AiWeapID;
		component.ai_Class = Class;
		component.ai_Module = Module;
		component.ai_StartWeap = Class;
		component.ai_viewID = viewID;
		component.char_EQUIPMENTType = Equipment;
		component.ai_Ease = Ease;
		component.EXTScript = EXTScript;
		component.AI_ManagementScript = this;
		component.GAMEManagement_Script = GAMEManagement_Script;
		component.hostedGameMode = hostedGameMode;
		component.StartCoroutine("inovStart");
	}

	private void OnNewPlayerConnect(NetworkViewID newPlayer)
	{
		// The local player's own view is skipped; for a remote player, the matching player's
		// object is added without a duplicate check.
		if (!newPlayer.isMine)
		{
			PlayerData playerData = NETManagement_Script.GetPlayerData(newPlayer.owner);
			aiList_potentialTargets.Add(playerData.playerScript.gameObject);
		}
	}

	private void inovUpdate()
	{
		foreach (CS_Node nodeEntry in NodeEntries)
		{
			if (nodeEntry.distToTarget < closestNodesDist && nodeEntry.canSeeTarget)
			{
				closestNodesDist = nodeEntry.distToTarget;
				targetNode = nodeEntry.GO;
			}
			else
			{
				closestNodesDist = nodeEntry.distToTarget;
			}
			nodeEntry.distToTarget = Vector3.Distance(nodeEntry.GO.transform.position, targetTrans.position);
			if (nodeEntry.distToTarget < node_sensitivity)
			{
				// The cast uses the node-to-target distance as its length, so it can reach the
				// target but nothing behind it.
				Physics.SphereCast(nodeEntry.GO.transform.position, 1f, targetTrans.position - nodeEntry.GO.transform.position, out rayResult, Vector3.Distance(nodeEntry.GO.transform.position, targetTrans.position), pathObstacles);
				// Red marks a node whose cast reaches the target, yellow one whose cast is
				// blocked, and green one beyond node_sensitivity.
				if (rayResult.transform == targetTrans)
				{
					nodeEntry.GO.renderer.material.color = Color.red;
				}
				else
				{
					nodeEntry.GO.renderer.material.color = Color.yellow;
				}
			}
			else
			{
				nodeEntry.GO.renderer.material.color = Color.green;
			}
		}
	}

	private void Update()
	{
	}
}
