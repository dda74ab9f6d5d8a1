/*
 * Equipment that only records the EMP duration in myEMPTime, which the base Update counts down.
 */
using UnityEngine;

public class ShieldScript : equipmentObject {

	
	[RPC] void getEMPd_GLOBAL(float time)
	{
		myEMPTime = time;
	}
}
