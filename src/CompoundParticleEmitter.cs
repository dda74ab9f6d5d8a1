using UnityEngine;

public class CompoundParticleEmitter : MonoBehaviour {
	public int [] ParticleEmissionRate = new int [3];
	public ParticleSystem [] ParticleSystemsList = new ParticleSystem[3];
	
	//#################### EMIT PARTICLES #######################
	public void doEmit() {
		// Loops by ParticleSystemsList length, so ParticleEmissionRate needs at least as many
		// entries or indexing throws.
		for (int MyCount=0, Length = ParticleSystemsList.Length ; MyCount < Length ; MyCount ++) // adjust the length from the amount of particle Systems
		{
			ParticleSystemsList[MyCount].Emit(ParticleEmissionRate[MyCount]); //MyCount indicates the array Row
		}
	}
	//#######################################################
}
