/*
 * Runs a bot's decision-making and movement on the server, and its spine aim on every peer. On the
 * server, Start seeds timers from BOTScript.ai_Ease and the starting weapon, then starts two
 * coroutines: one counts nearby dangerous objects and the other tracks ground contact and line of
 * sight to currentTarget. Update refreshes the target, periodically restarts updatePersonality to
 * pick newMovePosition, fires, melees and drives the rigidbody. Shared fields such as
 * distanceToTarget, TimeSinceTargetSeen and isGrounded are written by one routine and read by the
 * others. Melee rage (ai_needToMelee) rising above zero starts a sprinting rampage that ends by
 * restarting updatePersonality.
 */
using UnityEngine;
using System.Collections;


public class ai_BodyController : MonoBehaviour {
	
	public float ai_FearValue=0f;
	private float ai_movementSpeed=11;
	private float ai_sprintingSpeed=17;
	public float ai_TauntTime=0f;
	public float ai_DodgeTime=0f;
	public float ai_AbilityTime=0f;
	private float ai_JumpTime=0f;
	private float ai_EquipmentUseTime=0f;
	/// <summary>
	/// Counts failed sight checks and resets to 0 on a sighting; above 50 it raises the odds of
	/// revenge targeting, and at 100 Update forces a closest-target lookup.
	/// </summary>
	private float ai_NeedNewTarget=0f;
	[System.NonSerialized]
	public float ai_targetDistance=0;
	
	[System.NonSerialized]
	public float distanceToTarget=0f;
	
	/// <summary>
	/// Per-tick increments set in Start for the matching timers; each timer fires its action once
	/// it passes 100.
	/// </summary>
	private float ai_toJumpRate=0f;
	private float ai_toMeleeRate=0f;
	private float ai_toAbilityRate=0f;
	private float ai_toEquipmentRate=0f;
	
	private int ai_dangerousObjectsFound=0;
	
	
	
	
	public GameObject currentTarget;
	public Vector3 currentTargetPos;
	public  ai_ExtBoT BOTScript;
	[System.NonSerialized]
	public bool ai_is_SPRINTING;
	[System.NonSerialized]
	public bool  ai_is_WALKING;
	[System.NonSerialized]
	public Vector3 movePosition;
	private Vector3 newMovePosition;
	private Transform plTrans;
	private float jumpHeight=23;
	/// <summary>
	/// Used only while airborne, as a downward force term scaled by deltaTime.
	/// </summary>
	public float pl_Gravity=90000;
	[System.NonSerialized]
	public int  isGrounded;
	float lastGroundDist;
	RaycastHit rayResult;
	RaycastHit moveCheckResult;
	public LayerMask levelOnlyCollisionMask;
	
	
	[System.NonSerialized]
	public float ai_attackDistance=75.5f;
	[System.NonSerialized]
	public float ai_snipeOffset=17.5f;
	[System.NonSerialized]
	public float ai_preferredDistance=15;
	private float ai_MaxStrafeDistance=20;
	/// <summary>
	/// Melee rage: negative means calm, and any rise above 0 starts a rampage. For example, ai_Ease
	/// 2 adds 37.5 to 100 in Start, giving -62.5 to 0.
	/// </summary>
	public float ai_needToMelee=-100;
	private float meleeRampageRange=20;
	
	//Personality related variables
	public float personalityUpdateRate=0;
	private bool isSEARCHING=false;
	public float TimeSinceTargetSeen=1;
	private int movement_Forward=1;
	private int movement_Strafe=2;
	
	
	//Visual Related Variables
	float vis_searchRotSpeed=100;
	private Quaternion targetRot;
	private Quaternion actualRot;
	public Quaternion pl_lookDirection;
	
	
	void Start (){
		
		plTrans=transform;
		if(Network.isServer){
			// Higher ai_Ease gives smaller head starts; for example, ai_Ease 5 adds 10 to 20 to
			// the jump timer.
			ai_JumpTime+=Random.Range(50/BOTScript.ai_Ease,100/BOTScript.ai_Ease);
			ai_EquipmentUseTime+=Random.Range(75/BOTScript.ai_Ease,200/BOTScript.ai_Ease);
			ai_needToMelee+=Random.Range(75/BOTScript.ai_Ease,200/BOTScript.ai_Ease);
			meleeRampageRange+=Random.Range(0,14);
			
			// For example, ai_Ease 5 gives rates 3, 6, 6, 6, and ai_Ease 1 clamps them to 7, 9, 9,
			// 9.
			ai_toJumpRate=Mathf.Clamp(15/BOTScript.ai_Ease,1,7);
			ai_toMeleeRate=Mathf.Clamp(30/BOTScript.ai_Ease,2,9);
			ai_toAbilityRate=Mathf.Clamp(30/BOTScript.ai_Ease,3,9);
			ai_toEquipmentRate=Mathf.Clamp(30/BOTScript.ai_Ease,3,9);
			
			
			// Ranges come from the starting weapon, and snipe-capable weapons push both out by
			// ai_snipeOffset.
			ai_attackDistance=BOTScript.WEAPONScript.weapArray[BOTScript.ai_StartWeap].ai_MaxUseageRange;
			ai_preferredDistance=BOTScript.WEAPONScript.weapArray[BOTScript.ai_StartWeap].ai_prefferedDistance;
			
			if(BOTScript.WEAPONScript.weapArray[BOTScript.ai_StartWeap].weapCanSnipe){
				ai_attackDistance+=ai_snipeOffset;
				ai_preferredDistance+=ai_snipeOffset;
			}
			

			// AI coroutines run only on the server; the physics setup below runs on every peer.
			StartCoroutine(updateInteractableObjectsCheck());
			StartCoroutine(updateCalculations());
		}
		BOTScript.plRigidbody.collider.enabled=true;
		BOTScript.plRigidbody.isKinematic=false;
		BOTScript.plRigidbody.useGravity=true;
	}
	
	//Called by weapon script to tell us we were attacked (Revenge!)
	public void ai_takeDamage(GameObject attacker){
		// The odds of switching to the attacker are 1 in chance. They start at 1 in 10 and improve
		// to 1 in 8 or 1 in 6 when the current target has gone unseen for a while or the attacker
		// is closer, or when there is no current target.
		int chance=10;
		if(ai_NeedNewTarget>50){
			
			chance-=2;
		}
		if(currentTarget==null || Vector3.Distance(plTrans.position,attacker.transform.position)<Vector3.Distance(plTrans.position,currentTarget.transform.position)){
			chance-=2;
		}
		
		// The integer Random.Range excludes its upper bound, so chance 6 means 0 comes up 1 time
		// in 6.
		if(Random.Range(0,chance)==0){
			currentTarget=attacker;
		}
	}
	
	/// <summary>
	/// Server only: touching a player makes it the target, touching an SP_enemy picks a new move,
	/// and any other contact pushes the jump timer toward 100.
	/// </summary>
	void OnCollisionEnter(Collision Col){
		GameObject Obj=Col.gameObject;
		if(Network.isServer){
			if(Obj.tag=="Player"){
				currentTarget=Obj;
			}else if(Obj.tag=="SP_enemy"){
				// Unity's string-based StopCoroutine only stops coroutines started by name, so the
				// restart also uses the string form.
				StopCoroutine("updatePersonality");
				StartCoroutine("updatePersonality");
			}else{
				ai_JumpTime+=4/BOTScript.ai_Ease;
				
			}
		}
	}
	//+++++++++++++++++++++++++++++++++++++++++++++
	//						EVENT HANDLING
	//+++++++++++++++++++++++++++++++++++++++++++++
	void OnGotStick(){
		updateMeleeRage(25,75);
	}
	void OnMineStep(){
		ai_JumpTime+=Random.Range(25,50);
		updateMeleeRage(15,50);
	}
	void OnNewPlayerConnect(NetworkViewID newPlayer){
		PlayerData P;
		P= BOTScript.GAMEManagement_Script.NETManagement_Script.GetPlayerData(newPlayer.owner);
		Transform TargetTrns=P.playerScript.transform;
		
		// && binds tighter than ||, so this retargets with a 1 in 4 chance when the newcomer is
		// within 20, or else with a 1 in 3 chance at any distance. The new target comes from
		// ai_GetNewTarget, not necessarily the newcomer.
		if(Vector3.Distance(TargetTrns.position,plTrans.position)<20 && Random.Range(0,4)==0 || Random.Range(0,3)==0){
			currentTarget=BOTScript.AI_ManagementScript.ai_GetNewTarget();
		}
	}
	/// <summary>
	/// Adds a random amount in [MIN, MAX); the float overload below adds an exact amount. Both halt
	/// updatePersonality and rampage once rage is positive.
	/// </summary>
	public void updateMeleeRage(int MIN,int MAX){
		ai_needToMelee+=Random.Range(MIN,MAX);
		if(ai_needToMelee>0){
			StopCoroutine("updatePersonality");
			StartCoroutine(ai_mood_doMeleeRampaging());
		}
		
		
	}
	public void updateMeleeRage(float Val){
		ai_needToMelee+=Val;
		if(ai_needToMelee>0){
			StopCoroutine("updatePersonality");
			StartCoroutine(ai_mood_doMeleeRampaging());
		}
		
		
	}
	
	//+++++++++++++++++++++++++++++++++++++++++++++
	//						SERVER SIDE STUFF
	//+++++++++++++++++++++++++++++++++++++++++++++
	IEnumerator updatePersonality(){
		// Makes one decision pass. It exits early while rampaging, advances equipment and ability
		// timers, then tries candidate move points one frame apart. It stops when a candidate lies
		// at least 6 units from movePosition with an unobstructed path.
		int lastStrafeDirection=0;
		if(ai_needToMelee>0){yield break;}
		// Equipment is considered only if the target was seen in the last 0.5 seconds, then at a 1
		// in 3 chance once the timer passes 100.
		if(TimeSinceTargetSeen<0.5f){
			ai_EquipmentUseTime+=ai_toEquipmentRate;
			if(ai_EquipmentUseTime>100 && !BOTScript.ai_doEquipment && Random.Range(0,3)==0){
				ai_action_doEquipment();
				ai_EquipmentUseTime=0;
			}
		}
		if(BOTScript.ai_Module!=0){
			// Shield charges inside attack range and twice as fast inside preferred range. Camo
			// charges when the target was recently seen and again when it is 1 to 3 attack ranges
			// away or health is below 50.
			if(BOTScript.abilityArray[0].type=="shield" && distanceToTarget<ai_attackDistance){
				ai_AbilityTime+=ai_toAbilityRate;
				if(distanceToTarget<ai_preferredDistance){
					ai_AbilityTime+=ai_toAbilityRate;
				}
			}
			if(BOTScript.abilityArray[0].type=="camo" && TimeSinceTargetSeen < 1){
				ai_AbilityTime+=ai_toAbilityRate;
				if((distanceToTarget> ai_attackDistance && distanceToTarget< ai_attackDistance*3)||BOTScript.playerHealth<50 ){
					ai_AbilityTime+=ai_toAbilityRate;
				}
			}
			
			// Activates on every peer through the RPC, but only once char_ABILITYTime has fallen
			// to minus the recharge time.
			if(ai_AbilityTime>100 && BOTScript.char_ABILITYTime <=-BOTScript.abilityArray[0].abilityRechargeTime ){
				BOTScript.myNetworkView.RPC("ability_ACTIVATE",RPCMode.All);
				updateMeleeRage(25,65);
				ai_AbilityTime=0;
			}
			
			
			
		}
		
		
		//For melee combatants
		if(distanceToTarget < meleeRampageRange && TimeSinceTargetSeen<0.1f){
			ai_needToMelee+=ai_toMeleeRate;
			if(ai_needToMelee>0){
				StartCoroutine(ai_mood_doMeleeRampaging());
				yield return null;
			}
		}
		
		bool pathClear=false;
		do{
			pathClear=false;
			int MovementType=movement_Forward;
			
			
			// Strafing is only considered inside preferred distance.
			if(distanceToTarget<=ai_preferredDistance){
				if((TimeSinceTargetSeen>0.1f && distanceToTarget< ai_attackDistance) || (TimeSinceTargetSeen<0.1f && Random.Range(0,2)!=0)){
					MovementType=movement_Strafe;
				}
			}
			if(!isSEARCHING){
				if(MovementType==movement_Forward){
					ai_targetDistance=0;
					if(TimeSinceTargetSeen<0.1f){
						// Aims to stop near preferred range. For example, distance 40 and
						// preferred 15 with integer noise of -5 to 4 puts the point 20 to 29 units
						// ahead, with up to 0.55 sideways drift per unit.
						ai_targetDistance=-ai_preferredDistance+Random.Range(-5,5);
					}else{					
						// With the target unseen, this overwrites distanceToTarget so the bot
						// advances its preferred distance; Update recomputes the true value each
						// frame.
						distanceToTarget=ai_preferredDistance;
						ai_targetDistance=0;
					}
					newMovePosition=plTrans.TransformPoint((new Vector3(Random.Range(-0.55f,0.55f),0,1)*(distanceToTarget+ai_targetDistance)));
				}else if (MovementType==movement_Strafe){
					// Random.Range(-1,2) yields -1, 0 or 1; a 0 puts the point on the bot itself,
					// so the distance test makes the loop try again.
					newMovePosition=plTrans.TransformPoint(new Vector3(Random.Range(-1,2),0,0)*ai_MaxStrafeDistance);

				}
			}else{
				distanceToTarget=ai_preferredDistance;
				// While searching, the side flips each attempt, giving a zigzag of 10-unit steps.
				if(lastStrafeDirection==0){lastStrafeDirection=Random.Range(-1,2);}
				newMovePosition=plTrans.TransformPoint(new Vector3(lastStrafeDirection,0,Random.Range(0.1f,1))*10);
				lastStrafeDirection*=-1;
			}
			
			
			Ray Ray = new Ray( plTrans.position, (newMovePosition-plTrans.position));
			// A radius-1 sweep along the path. A hit on d_Terrain still counts as clear; any other
			// hit while the target is unseen switches to searching.
			Physics.SphereCast(Ray,1,out moveCheckResult,Vector3.Distance(plTrans.position,newMovePosition),BOTScript.AI_ManagementScript.pathObstacles);
			yield return null;
			if(moveCheckResult.collider!=null){
				if(moveCheckResult.collider.name=="d_Terrain"){
					pathClear=true;
				}else{
					if(TimeSinceTargetSeen>0.1f){
						isSEARCHING=true;
					}
				}
			}else{
				pathClear=true;
			}
			
		}while(Vector3.Distance(newMovePosition,movePosition)<6 || !pathClear) ;
		isSEARCHING=false;
	}
	
	//+++++++++++++++++++++++++++++++++++++++++++++
	//						ACTIONS
	//+++++++++++++++++++++++++++++++++++++++++++++
	void ai_action_doEquipment(){
		BOTScript.ai_doEquipment=true;
		BOTScript.playGlobalAudio("audioEvent_grenadeThrow");
	}
	/// <summary>
	/// Holds the melee flag for 0.25 to 1 seconds and spends 75 to 99 rage.
	/// </summary>
	IEnumerator ai_action_doMelee(){
		
		BOTScript.ai_doMelee=true;
		ai_needToMelee-=Random.Range(75,100);
		yield return new WaitForSeconds(Random.Range(0.25f,1));
		
		
		BOTScript.ai_doMelee=false;
	}
	/// <summary>
	/// Every 2 to 3 seconds, while the bot has a module, it counts layer-28 colliders within 30
	/// units. Impulse and speed abilities gain 15 times the rate per such object.
	/// </summary>
	IEnumerator updateInteractableObjectsCheck(){
		ai_dangerousObjectsFound=0;
		while(BOTScript.ai_Module!=0){
			Collider[] Found=Physics.OverlapSphere(plTrans.position,30);
			for(int i=0;i<Found.Length;i++){
				if(Found[i].gameObject.layer==28){
					ai_dangerousObjectsFound++;
					if(BOTScript.abilityArray[0].type=="impulse" || BOTScript.abilityArray[0].type=="speed"){
						ai_AbilityTime+=ai_toAbilityRate*15;
					}
				}
			}
			yield return new WaitForSeconds(Random.Range(2f,3f));
		}
	}
	
	
	/// <summary>
	/// Each cycle first finds ground distance with a downward sweep, then checks line of sight a
	/// frame later, then waits 0.1 seconds.
	/// </summary>
	IEnumerator updateCalculations(){
		while(true){
			
			if(currentTarget!=null){
				Physics.SphereCast(plTrans.position,1.5f,-plTrans.up,out rayResult,100,levelOnlyCollisionMask);
				float goundDist=rayResult.distance;
				if(goundDist >1.5f ||	rayResult.transform==null){
					// A gap that grows by more than 0.2 from grounded plays the jump sound; one
					// that shrinks by more than 0.2 while airborne plays the fall sound.
					if(isGrounded==1 && lastGroundDist-goundDist<-0.2f){
						BOTScript.AnimEventScript.animEvent_doJumpSound();
					}
					isGrounded=0;
				}else{
					BOTScript.AnimEventScript.belowGroundSurface=rayResult.collider.name;
					if (isGrounded==0 && lastGroundDist-goundDist>0.2f){
						BOTScript.AnimEventScript.animEvent_doFallSound();
					}
					isGrounded=1;
				}
				lastGroundDist=goundDist;
				
				yield return null;
				
				bool TargetSeen=false;

				// The sweep is capped at attack range, and the first thing hit must be the target
				// itself.
				Physics.SphereCast(plTrans.position,1,currentTarget.transform.position-plTrans.position,out rayResult,ai_attackDistance,BOTScript.AI_ManagementScript.sightObstacles);
				if(rayResult.transform!=null && rayResult.transform==currentTarget.transform){

					
					if(!currentTarget.name.StartsWith("_camo")){
						
						TargetSeen=true;	
					}else{
						
						// Camo targets are spotted only by chance, only within range, and only
						// when the player's ability_PercentageValue exceeds 0.4.
						if(Random.Range(0,BOTScript.ai_Ease)<3 && distanceToTarget<=ai_attackDistance && currentTarget.tag=="Player" && currentTarget.GetComponent<PlayerScript_main>().ability_PercentageValue >0.4f){
							TargetSeen=true;
						}
					}
				}else{
					TargetSeen=false;
				}
				
				if(!TargetSeen){
					
					ai_NeedNewTarget+=1;
					// Advances by one frame's deltaTime per check, not by the whole wait.
					TimeSinceTargetSeen+=Time.deltaTime;
				}else{
					
					if(TimeSinceTargetSeen>0.5f && Random.Range(0,4)==1){
						BOTScript.playGlobalAudio("audioEvent_getNewTarget");
					}
					ai_NeedNewTarget=0;
					TimeSinceTargetSeen=0;
				}
				
				yield return new WaitForSeconds(0.1f);
			}else{
				yield return null;
			}
		}
	}
	

	void ai_attack_Jump(){
		
	}
	/// <summary>
	/// Rage is set to 100 and drained at 30 to 50 per second, so the sprint lasts about 2 to 3.3
	/// seconds. Rage then resets to -100 and movement planning resumes.
	/// </summary>
	IEnumerator ai_mood_doMeleeRampaging(){
		ai_is_SPRINTING=true;

		ai_needToMelee=100;
		while(ai_needToMelee>0){
			ai_needToMelee-=Random.Range(30,50)*Time.deltaTime;
			yield return null;
		}
		ai_needToMelee=-100;
		ai_is_SPRINTING=false;
		StopCoroutine("updatePersonality");
		StartCoroutine("updatePersonality");
	}
	
	void Update(){
		if(Network.isServer && BOTScript.playerHealth>0){
			if (currentTarget !=null){
				// While the target is unseen inside attack range, currentTargetPos keeps the last
				// known position.
				if (TimeSinceTargetSeen<0.1f || distanceToTarget >=ai_attackDistance){
					currentTargetPos=currentTarget.transform.position;
				}
				// Smooths movePosition toward the chosen point instead of jumping to it.
				movePosition=Vector3.Lerp(movePosition,newMovePosition,Time.deltaTime*3);
				
				if(Time.time>personalityUpdateRate){
					StopCoroutine("updatePersonality");
					StartCoroutine("updatePersonality");
					// Next replan time; for example, ai_Ease 5 schedules it 0.15 to 2.75 seconds
					// ahead.
					personalityUpdateRate=Time.time+Random.Range(BOTScript.ai_Ease*0.03f,BOTScript.ai_Ease*0.55f);
					if( Random.Range(0,10)==0 || ai_NeedNewTarget>=100){
						ai_NeedNewTarget=0;
						GameObject tempTarget;
						tempTarget=BOTScript.AI_ManagementScript.ai_GetClosestTarget(plTrans.position);
						if(tempTarget!=null){
							if(tempTarget!=currentTarget){
								if(Random.Range(0,4)==1){
									BOTScript.playGlobalAudio("audioEvent_getNewTarget");
								}
							}
							currentTarget=tempTarget;
							
						}
					}
				}
				// Fires roughly one frame in ai_Ease*7, for example 1 in 35 at ai_Ease 5, and
				// never while already firing or tossing an item.
				if(distanceToTarget<=ai_attackDistance && TimeSinceTargetSeen<0.1f && Random.Range(0,BOTScript.ai_Ease*7)<1 && !BOTScript.WEAPONScript.ai_alreadyFiring  && !BOTScript.anm_ItemToss.enabled){
					BOTScript.WEAPONScript.StartCoroutine("ai_SERVER_weaponDoUse",currentTargetPos);	
				}
				
				Vector3	moveVector=Vector3.zero;
				// Horizontal distance only; height differences are ignored.
				distanceToTarget=Vector2.Distance( new Vector2(plTrans.position.x,plTrans.position.z),new Vector2(currentTarget.transform.position.x,currentTarget.transform.position.z));
				if(TimeSinceTargetSeen<0.3f ||distanceToTarget>ai_attackDistance ){
					Quaternion targetRotation=Quaternion.LookRotation(currentTargetPos-plTrans.position);
					// Only yaw is applied, so the body stays upright.
					plTrans.rotation=Quaternion.Slerp(plTrans.rotation,Quaternion.Euler(new Vector3(0,targetRotation.eulerAngles.y,0)),Time.deltaTime*5);
					vis_searchRotSpeed*=-1;
				}
				if(!BOTScript.ai_doMelee && distanceToTarget<4 && TimeSinceTargetSeen<0.1f ){
					// A small chance that shrinks as ai_Ease grows, or a certain strike when rage
					// is positive.
					if(Random.Range(0,8+(BOTScript.ai_Ease*2))<0.5f || ai_needToMelee > 0){
						StopCoroutine("ai_action_doMelee");
						StartCoroutine("ai_action_doMelee");

					}

				}
				if(!isSEARCHING){
					
					// Sprinting heads straight at the target, while walking follows the smoothed
					// movePosition; within 4 units there is no horizontal push.
					if((ai_is_SPRINTING ||  BOTScript.playerAbilityBoosting )){
						if (Vector3.Distance(plTrans.position,currentTargetPos)>=4){
							moveVector=(currentTargetPos-plTrans.position).normalized*ai_sprintingSpeed;
						}	
					}else{
						if (Vector3.Distance(plTrans.position,movePosition)>=4){
							ai_is_WALKING=true;
							moveVector=(movePosition-plTrans.position).normalized*ai_movementSpeed;
						}else{
							ai_is_WALKING=false;
						}
					}
				}else{
					ai_is_WALKING=false;
					ai_is_SPRINTING=false;
					
				}
				
				 if (isGrounded==0 ){
					
					// In the air, steering is cut to a fifth and applied as a force together with
					// gravity.
					moveVector*=0.2f;
					moveVector.y= 	-pl_Gravity*Time.deltaTime;
					BOTScript.plRigidbody.AddForce(moveVector);
				}
				
				
				// Keeps the rigidbody's vertical speed unless a jump replaces it.
				moveVector.y =BOTScript.plRigidbody.velocity.y;
				ai_JumpTime+=ai_toJumpRate*Time.deltaTime;
			  
				// For example, at jump rate 3 with no other boosts, the timer needs about 33
				// seconds to pass 100.
				if(isGrounded==1 && ai_JumpTime>100){
					moveVector.y = jumpHeight;
					ai_JumpTime=0;
				}


				ai_AbilityTime+=ai_toAbilityRate*0.25f*Time.deltaTime;
				// Velocity is assigned only on the ground, so airborne motion comes solely from
				// the force above.
				if(isGrounded==1){
					BOTScript.plRigidbody.velocity=moveVector;
				}
			}else{
				// With no target, the manager is asked again every frame.
				currentTarget=BOTScript.AI_ManagementScript.ai_GetNewTarget();
			}
		}
		Debug.DrawLine(plTrans.position,newMovePosition,Color.green);

	}
	
	/// <summary>
	/// Runs after animation so the spine twist applies on top of the animated pose.
	/// </summary>
	void LateUpdate () {
		//Head
		if (Network.isServer){
			if(BOTScript.AnimEnt!=null){
				if (distanceToTarget >0.1f){
					
					targetRot=Quaternion.LookRotation(currentTargetPos-plTrans.position);
				}
				
				actualRot.eulerAngles=new Vector3(0,0,-targetRot.eulerAngles.x);
				
				// Combines the pitch toward the target with the body's current yaw.
				pl_lookDirection.eulerAngles=new Vector3(targetRot.eulerAngles.x,transform.eulerAngles.y,0);
				Quaternion tempPl_lookDirection=Quaternion.identity;
				tempPl_lookDirection.eulerAngles=new Vector3(0,0, -pl_lookDirection.eulerAngles.x);
				
				
				BOTScript.plSpineMain.Rotate(tempPl_lookDirection.eulerAngles);
				
			}
		}else{
			// Peers other than the server apply pl_lookDirection as it stands.
			Quaternion tempReturn=Quaternion.identity;
			tempReturn.eulerAngles=new Vector3(0,0,-pl_lookDirection.eulerAngles.x);
			BOTScript.plSpineMain.Rotate(tempReturn.eulerAngles);
		}
	}
	/// <summary>
	/// Reacts only if the dead object is the current target, and keeps the old reference when no
	/// replacement is found.
	/// </summary>
	public void OnTargetDeath(GameObject Obj){
		if (currentTarget!=null && currentTarget==Obj){
			
			GameObject tempTarget;
			tempTarget=BOTScript.AI_ManagementScript.ai_GetClosestTarget(plTrans.position);
			if(tempTarget!=null){
				currentTarget=tempTarget;
			}
			
			if(Random.Range(0,3)==1){
				BOTScript.playGlobalAudio("audioEvent_killedTarget");
			}
		}
		
	}
	
	public void OnFriendlyDied(Vector3 deathPos,int inClass){
		if(BOTScript.playerHealth>0 && plTrans!=null){
			if(Vector3.Distance(deathPos,plTrans.position)<=40){
				StopCoroutine("updatePersonality");
				StartCoroutine("updatePersonality");
				if(BOTScript.AI_ManagementScript.ai_Entries.Count>2){
					if(Random.Range(0,2)==1){
						BOTScript.playGlobalAudio("audioEvent_teammateDown");
					}
				}else{
					// With two or fewer AI entries, each nearby death pushes preferred distance
					// out by 10, and this adds up across deaths.
					ai_preferredDistance+=10;
				}
			}
		}
		
		
	}
	
	
	
}
