/*
 * Holds prefab references set in the inspector, plus a public canister count.
 */
using UnityEngine;

public class GameObjectDatabase : MonoBehaviour 
{
	public int totalCanisters = 0;
	
	public GameObject ext_ResourceCanister;
	public GameObject ai_ObjectAvoidanceZone;
	
	public GameObject[] ArmorRagdolls = new GameObject[2];
}
