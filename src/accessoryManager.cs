/*
 * Attaches an accessory to a character's "head" joint (or "spine3" when accessType is 1) and, for
 * owners whose first ability is camo, drives its fade. init finds that joint, copies its layer
 * onto the accessory and parents the accessory there. The characterScript overload also records
 * the owner and collects the materials that use a Custom/Bump shader. Start then launches
 * inovUpdate, which each frame hides the helper objects while ability 0 is on and writes the
 * owner's ability percentage into every collected material's _Cutoff. The characterScript init
 * must run before Start, or the camo loop never starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class accessoryManager : MonoBehaviour 
{
	[System.NonSerialized]
	public characterScript myOwner;
	
	//0=head, 1=peripheral
	public int accessType;
	/// <summary>
	/// Lower bound on the cutoff written while camo is on; for example, 0.3 turns an ability
	/// percentage of 0.1 into 0.3.
	/// </summary>
	public float minCutOut;
	public GameObject[] helperGameObjects;
	
	private Transform pl_jointTransform;
	private int indexer;
	private float cutOut;
	private List<Material> myMaterials = new List<Material>();
	/// <summary>
	/// Starts at -1 so the first cutoff computed while camo is on gets written unless it happens to
	/// equal -1.
	/// </summary>
	private float STAMP_cutOut = -1.0f;
	private bool camoActivateStatusSTAMP;
	
	private void getMaterials()
	{
		int i = 0;
		foreach(Transform obj in this.GetComponentsInChildren<Transform>())
		{
			if(obj.gameObject.renderer != null && obj.gameObject.renderer.material.shader.name.StartsWith("Custom/Bump"))
			{
				myMaterials.Add(obj.gameObject.renderer.material);
				i++;
			}
		}
	}
	
	public void init(GameObject owner)
	{
		string findString = "head";
		if(accessType == 1)
		{
			findString = "spine3";
		}
		
		// The loop does not stop at a match, so the last child named findString in hierarchy order
		// becomes the joint.
		foreach(Transform obj in owner.transform.GetComponentsInChildren<Transform>())
		{
			if(obj.name == findString)
			{
				pl_jointTransform = obj;
				this.gameObject.setLayer_all(pl_jointTransform.gameObject.layer);
			}
		}
		setPosition(pl_jointTransform);
	}
	
	public void init(characterScript owner)
	{
		myOwner = owner;
		string findString = "head";
		if(accessType == 1)
		{
			findString = "spine3";
		}
		
		foreach(Transform obj in owner.transform.GetComponentsInChildren<Transform>())
		{
			if(obj.name == findString)
			{
				pl_jointTransform = obj;
				this.gameObject.setLayer_all(pl_jointTransform.gameObject.layer);
			}
		}
		
		getMaterials();
		setPosition(pl_jointTransform);
	}
	
	public void setPosition(Transform attachLoc)
	{
		this.transform.position = attachLoc.position;
		this.transform.parent = attachLoc;
		this.transform.localRotation = Quaternion.identity;
	}
	
	public void setColor()
	{
		
	}
	
	private void Start()
	{
		if(myOwner != null && myOwner.abilityArray[0] != null && myOwner.abilityArray[0].type == "camo")
		{
			StartCoroutine("inovUpdate");
		}
	}
	
	private IEnumerator inovUpdate()
	{	
		while(true)
		{
			// camoActivateStatusSTAMP starts false, so if the ability starts off, the helpers keep
			// their initial active state until it is first switched on.
			if(camoActivateStatusSTAMP != myOwner.charAbilityEnabled[0])
			{
				camoActivateStatusSTAMP = myOwner.charAbilityEnabled[0];
				if(camoActivateStatusSTAMP)
				{ 
					foreach(GameObject helperVFX in helperGameObjects)
					{
						helperVFX.SetActive(false);
					}
				}
				else
				{
					foreach(GameObject helperVFX in helperGameObjects)
					{
						helperVFX.SetActive(true);
					}
				}
				
			}
			
			if(myOwner.charAbilityEnabled[0])
			{
			cutOut = myOwner.ability_PercentageValue;
			if(cutOut < minCutOut)
				cutOut = minCutOut; 
			if(STAMP_cutOut != cutOut && myOwner.abilityArray[0].type == "camo")
			{
				foreach(Material mat in myMaterials)
				{
					mat.SetFloat("_Cutoff", cutOut);
				}	
				STAMP_cutOut = cutOut;
			}
			}
			yield return null;
		}
	}
}
