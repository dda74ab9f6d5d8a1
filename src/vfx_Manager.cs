/*
 * Toggles emission on a particle system and on every particle system beneath it, since
 * GetComponentsInChildren includes the object itself.
 */
using UnityEngine;

public class VFX_Manager : MonoBehaviour
{
	public GameObject char_BloodSplash;
	
	public void CompoundEmit(ParticleSystem Obj, bool State)
	{
		ParticleSystem[] matches = Obj.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem Test in matches)
		{
			Test.enableEmission = State;
		}
	}
}
