/*
 * Runs a bot's decisions and movement on the network server. On the server, Start seeds its timers
 * and rates from BOTScript.ai_Ease and starts two loops: one counts nearby layer-28 colliders, and
 * the other checks ground distance and line of sight to currentTarget about every 0.1 s. While the
 * bot's health is positive, Update restarts updatePersonality at random intervals to choose a new
 * waypoint in newMovePosition. Update then eases movePosition toward that waypoint, turns the bot,
 * and writes the rigidbody velocity. Melee rage builds up in ai_needToMelee, and once it turns
 * positive a rampage coroutine sprints at the target before personality updates resume. LateUpdate
 * tilts the spine toward the target's pitch, and clients use whatever pl_lookDirection holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; using Type = System.Type;
using System;
using Object = UnityEngine.Object;

public class ai_MechController : MonoBehaviour {
	/// <summary>
	/// ai_Ease divides many rates and ranges below, so it must be nonzero; a larger value gives
	/// slower, weaker timers.
	/// </summary>
	public ai_Mech BOTScript; //link script

	public GameObject currentTarget;
	public Vector3 currentTargetPos;
	/// <summary>
	/// Horizontal (XZ) distance set each Update; updatePersonality overwrites it with
	/// ai_preferredDistance while the target is unseen or the bot is searching.
	/// </summary>
	[NonSerialized] public float distanceToTarget;
	[NonSerialized] public float ai_targetDistance;

	/// <summary>
	/// Timers below fire when they pass 100; ai_NeedNewTarget counts failed sight checks instead.
	/// </summary>
	public float ai_FearValue = 0;
	public float ai_TauntTime;
	public float ai_DodgeTime;
	public float ai_AbilityTime;
	private float ai_JumpTime;
	private float ai_EquipmentUseTime;
	private float ai_NeedNewTarget;

	/// <summary>
	/// Per-second or per-run growth rates for those timers, each clamped to [1, 7] in Start.
	/// </summary>
	private float ai_toJumpRate;
	private float ai_toMeleeRate;
	private float ai_toAbilityRate;
	private float ai_toEquipmentRate;

	private int ai_dangerousObjectsFound = 0;

	[NonSerialized]
	public bool ai_is_SPRINTING = false;
	[NonSerialized]
	public bool ai_is_WALKING = false;

	private float ai_movementSpeed = 7f;
	private float ai_sprintingSpeed = 13f;

	[NonSerialized]
	public Vector3 movePosition;
	private Vector3 newMovePosition;

	private Transform plTrans;
	private float jumpHeight = 23f;
	public float pl_Gravity = 90000f;

	[NonSerialized]
	public float ai_attackDistance = 32.5f;
	[NonSerialized]
	public float ai_snipeOffset = 20.5f;
	[NonSerialized]
	public float ai_preferredDistance = 15f;
	private float ai_MaxStrafeDistance = 15.0f;//Строфит влево вправо

	/// <summary>
	/// Starts at -100 and is raised in Start; rage only takes over once it turns positive. Example:
	/// with ai_Ease 2, Start adds 37.5 to 75, leaving it between -62.5 and -25.
	/// </summary>
	public float ai_needToMelee = -100.0f; //>0 == drop everything and melee nearest body!
	private float meleeRampageRange = 20f;

	[NonSerialized]
	public int isGrounded = 0; //0 == airborne, 1 = grounded.
	private float lastGroundDist = 0.0f;

	private RaycastHit rayResult;


	private RaycastHit moveCheckResult;
	public LayerMask levelOnlyCollisionMask;

	private float personalityUpdateRate = 0;
	public float TimeSinceTargetSeen = 1.0f;

	private bool isSEARCHING = false;

	private Quaternion targetRot;
	private Quaternion actualRot;
	public Quaternion pl_lookDirection;

	private int movement_Forward = 1;
	private int movement_Strafe = 2;


	private float vis_searchRotSpeed = 100f;


// Use this for initialization
	private void Start () {
		plTrans = transform;
		if (Network.isServer)
		{
			// Example: with ai_Ease 2, ai_JumpTime starts at 25 to 50 and ai_toJumpRate is 7, so
			// the first jump comes after about 7 to 11 seconds on the ground.
			ai_JumpTime += UnityEngine.Random.Range(50f/BOTScript.ai_Ease, 100f/BOTScript.ai_Ease);
			ai_EquipmentUseTime += UnityEngine.Random.Range(50f/BOTScript.ai_Ease, 150f/BOTScript.ai_Ease);
			ai_needToMelee += UnityEngine.Random.Range(75f/BOTScript.ai_Ease, 150f/BOTScript.ai_Ease);
			meleeRampageRange += UnityEngine.Random.Range(0,10);

			// Example: ai_Ease 2 gives jump 7 (clamped from 7.5), melee 5, ability 7 (clamped from
			// 10) and equipment 5.
			ai_toJumpRate = Mathf.Clamp(15f/BOTScript.ai_Ease, 1f, 7f);
			ai_toMeleeRate = Mathf.Clamp(10f/BOTScript.ai_Ease, 1f, 7f);
			ai_toAbilityRate = Mathf.Clamp(20f/BOTScript.ai_Ease, 1f, 7f);
			ai_toEquipmentRate = Mathf.Clamp(10f/BOTScript.ai_Ease, 1f, 7f);

			StartCoroutine(updateInteractableObjectsCheck());
			StartCoroutine(updateCalculations());
		}
		// Physics is switched on for every peer, not only the server.
		BOTScript.plRigidbody.collider.enabled = true;
		BOTScript.plRigidbody.isKinematic = false;
		BOTScript.plRigidbody.useGravity = true;
	}

	/// <summary>
	/// Retargets to the attacker with chance 1 in MCmpTo; both reductions give 1 in 6. The null
	/// check short-circuits, so no current target only lowers the odds.
	/// </summary>
	public void ai_takeDamage (GameObject attacker)
	{
		int MCmpTo = 10;
		if (ai_NeedNewTarget > 50f)
		{
			MCmpTo -= 2;
		}
		if (currentTarget == null || Vector3.Distance(plTrans.position, attacker.transform.position) < Vector3.Distance(plTrans.position, currentTarget.transform.position))	//Если атакуюший ближе значит взять его в качестве цели
		{
			MCmpTo -= 2;
		}
		if (UnityEngine.Random.Range(0, MCmpTo) == 0)
		{
			currentTarget = attacker;
		}
	}

	/// <summary>
	/// Only the server reacts; a Player contact takes over targeting at once, and an SP_enemy bump
	/// forces a fresh waypoint.
	/// </summary>
	private void OnCollisionEnter(Collision Col)
	{
		GameObject obj = Col.gameObject;
		if (Network.isServer)
		{
			if (obj.tag == "Player")
			{
				currentTarget = obj; //interrupt normal problems
			}
			else if(obj.tag == "SP_enemy")
			{
				StopCoroutine("updatePersonality");
				StartCoroutine("updatePersonality");
			}
			else {
				// Any other contact brings the next jump closer by 4/ai_Ease.
				ai_JumpTime += 4f/BOTScript.ai_Ease; //Собираем коробочки не спотыкаясь
			}
		}
	}

	private void OnGotStick()
	{
		// Integer Random.Range excludes its maximum, so this adds 25 to 74 rage.
		updateMeleeRage(25,75);//ПОЛУЧИЛ ПАЛКУ
	}

	private void OnMineStep()
	{
		// Adds 25 to 49 to the jump timer and 15 to 49 to rage.
		ai_JumpTime += UnityEngine.Random.Range(25,50);
		updateMeleeRage (15, 50);
	}

	private void OnNewPlayerConnect(NetworkViewID newPlayer)
	{
		PlayerData P_Data = BOTScript.GAMEManagement_Script.NETManagement_Script.GetPlayerData(newPlayer.owner);
		Transform PlTrans = P_Data.playerScript.transform;
		// Within 20 units the two rolls give a 1 in 2 chance, otherwise 1 in 3; the new target
		// comes from ai_GetNewTarget, not necessarily the connecting player.
		if ((Vector3.Distance(PlTrans.position, plTrans.position) < 20 && UnityEngine.Random.Range(0, 4) == 0) || UnityEngine.Random.Range(0, 3) == 0) //Берем цель если расстояние < 20 или сустпил новичок
		{
			currentTarget = BOTScript.AI_ManagementScript.ai_GetNewTarget();
		}
	}

	/// <summary>
	/// A positive result stops the personality update and hands control to the rampage coroutine.
	/// </summary>
	public void updateMeleeRage(int MIN, int MAX)
	{
		ai_needToMelee += UnityEngine.Random.Range(MIN, MAX);
		if (ai_needToMelee > 0)
		{
			StopCoroutine("updatePersonality");
			StartCoroutine(ai_mood_doMeleeRampaging());
		}
	}

	public void updateMeleeRage(float Val)
	{
		ai_needToMelee += Val;
		if (ai_needToMelee > 0)
		{
			StopCoroutine("updatePersonality");
			StartCoroutine(ai_mood_doMeleeRampaging());
		}
	}


	/// <summary>
	/// Runs once per start, choosing one waypoint. It is started by name so
	/// Stop/StartCoroutine("updatePersonality") can restart it.
	/// </summary>
	private IEnumerator updatePersonality () { //BOTSCRIPT
		int lastStrafeDirection = 0;
		if (ai_needToMelee > 0) //если ему хотят дать палку или шаг
		{
			// A positive rage value means a rampage is running, so no waypoint is chosen.
			yield break;
		}

		if (TimeSinceTargetSeen < 0.5f) //Если видели цель
		{
			// Grows once per run while the target was seen in the last 0.5 of TimeSinceTargetSeen.
			// Example: at rate 5 it passes 100 after 21 runs, then each run has a 1 in 10 chance
			// to trigger equipment.
			ai_EquipmentUseTime += ai_toEquipmentRate; 

			if (ai_EquipmentUseTime > 100)
			{
				if (!BOTScript.ai_doEquipment && UnityEngine.Random.Range(0,10) == 0)
				{
					ai_action_doEquipment();
					ai_EquipmentUseTime = 0;
				}
			}
		}

		// meleeRampageRange is 20 to 29 after Start.
		if (distanceToTarget < meleeRampageRange && TimeSinceTargetSeen < 0.1f) // Если цель близко и видно и ему нужно "ударить"
		{
			ai_needToMelee += ai_toMeleeRate;

			if (ai_needToMelee > 0)
			{
				StartCoroutine(ai_mood_doMeleeRampaging());
				// Waits one frame, then still goes on to pick a waypoint.
				yield return null;
			}
		}

		// Retries until the candidate is at least 6 units from the smoothed movePosition and the
		// sphere cast allows it, yielding one frame per try.
		bool pathClear = false;
		do {//outside pathfinder
			pathClear = false;

			int MovementType = movement_Forward;
			if (distanceToTarget <= ai_preferredDistance)
			{
				// Since distanceToTarget is at most 15 here, an unseen target always leads to
				// strafing; a seen one leads to strafing half the time.
				if ((TimeSinceTargetSeen > 0.1f && distanceToTarget < ai_attackDistance) || (TimeSinceTargetSeen < 0.1f && UnityEngine.Random.Range(0,2) != 0))
				{
					MovementType = movement_Strafe;
				}
			}

			if (!isSEARCHING)
			{
				if (MovementType == movement_Forward) //forward/sprint
				{
					ai_targetDistance = 0f;
					if (TimeSinceTargetSeen < 0.1f) //close
					{
						// Aims preferredDistance short of the target plus -5 to 4. Example: at 30
						// units with a roll of 2 the point is 17 ahead; at 10 units with a roll of
						// 0 it is 5 behind, so the bot backs off.
						ai_targetDistance = -ai_preferredDistance + UnityEngine.Random.Range(-5,5);
					}
					else {//Цели не видно
						// With the target unseen, the bot advances 15 units with slight sideways
						// jitter.
						distanceToTarget = ai_preferredDistance;
						ai_targetDistance = 0f;
					}
					newMovePosition = plTrans.TransformPoint(new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f),0,1) * (distanceToTarget + ai_targetDistance));
				}
				else if (MovementType == movement_Strafe) //Strafe
				{
					// X is -1, 0 or 1 times 15: left, right, or the bot's own position.
					newMovePosition = plTrans.TransformPoint(new Vector3(UnityEngine.Random.Range(-1,2),0,0) * ai_MaxStrafeDistance);
				}
			}
			else {//Ищет цель
				distanceToTarget = ai_preferredDistance; 
				// Local and zeroed on each run; a zero roll stays zero and is re-rolled, while the
				// sign flip alternates sides between retries. The point is 10 units sideways and 1
				// to 10 ahead.
				if (lastStrafeDirection == 0)
				{
					lastStrafeDirection = UnityEngine.Random.Range(-1,2);
				}
				newMovePosition = plTrans.TransformPoint(new Vector3(lastStrafeDirection, 0, UnityEngine.Random.Range(0.1f, 1f)) * 10);
				lastStrafeDirection *= -1;
			}

			Ray ray = new Ray(plTrans.position, newMovePosition - plTrans.position);
			// A 2-unit sphere along the path; missing, or first hitting an object named
			// "d_Terrain", counts as clear. Any other hit retries, and if the target is unseen it
			// also switches to search mode for the remaining tries.
			Physics.SphereCast(ray, 2.0f, out moveCheckResult, Vector3.Distance(plTrans.position, newMovePosition), (int)BOTScript.AI_ManagementScript.sightObstacles);
			yield return 0;

			if (moveCheckResult.collider != null)
			{
				if (moveCheckResult.collider.name == "d_Terrain")
				{
					pathClear = true;
				}
				else if(TimeSinceTargetSeen > 0.1f){
					isSEARCHING = true;
				}
			}
			else {
				pathClear = true;
			}
		} while (Vector3.Distance(newMovePosition, movePosition) < 6f || !pathClear);
		// Search mode ends only here; if the coroutine is stopped mid-loop, isSEARCHING stays true
		// and Update keeps the bot idle until a later run finishes.
		isSEARCHING = false;
	}

	private void ai_action_doEquipment ()
	{
		BOTScript.ai_doEquipment = true;
	}

	/// <summary>
	/// Holds the melee flag for 0.25 to 1 s and lowers rage by 75 to 99; it is restarted by name
	/// from Update.
	/// </summary>
	private IEnumerator ai_action_doMelee()
	{
		BOTScript.ai_doMelee = true;
		ai_needToMelee -= UnityEngine.Random.Range(75, 100);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 1f));
		BOTScript.ai_doMelee = false;
	}

	/// <summary>
	/// Scans every 2 to 3 s while ai_Module is nonzero; the counter is zeroed once, so it
	/// accumulates across scans, including repeats.
	/// </summary>
	private IEnumerator updateInteractableObjectsCheck()
	{
		ai_dangerousObjectsFound = 0;
		while (BOTScript.ai_Module != 0)
		{
			Collider[] Found = Physics.OverlapSphere(plTrans.position, 30f);
			for (int i=0; i<Found.Length; i++)
			{
				if (Found[i].gameObject.layer == 28)//landmine exploder
				{
					ai_dangerousObjectsFound += 1;
				}
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3f));
		}
	}


	/// <summary>
	/// Each pass does a ground check, waits a frame, does a sight check, then waits 0.1 s.
	/// </summary>
	private IEnumerator updateCalculations() {
		while (true) {
			if (currentTarget != null)
			{
				//Проверка расстояние от земли
				Physics.SphereCast(plTrans.position, 3.5f, -plTrans.up, out rayResult, 100, (int)levelOnlyCollisionMask);
				float goundDist = rayResult.distance;
				// On a miss, distance reads 0 but transform is null, so nothing within 100 also
				// counts as airborne. Rising more than 0.2 since the last check plays the jump
				// sound, and dropping more than 0.2 plays the landing sound.
				if (goundDist > 2.5f || rayResult.transform == null) { // в воздухе 
					if (isGrounded == 1 && lastGroundDist - goundDist < -0.2f)
					{
						BOTScript.AnimEventScript.animEvent_doJumpSound();
					}
					isGrounded = 0;
				}
				else {//на земле
					BOTScript.AnimEventScript.belowGroundSurface = rayResult.collider.name;
					if (isGrounded == 0 && lastGroundDist - goundDist > 0.2f)
					{
						BOTScript.AnimEventScript.animEvent_doFallSound();
					}
					isGrounded = 1;
				}

				lastGroundDist = goundDist;
				yield return 0;

				//Проверка на видимость цели
				bool TargetSeen = false;
				// Seen only if the first thing hit within ai_attackDistance is the target; "_camo"
				// targets also need a zero roll, attack range, the Player tag and
				// ability_PercentageValue above 0.4.
				Physics.SphereCast(plTrans.position, 1f, currentTarget.transform.position - plTrans.position, out rayResult, ai_attackDistance, (int)BOTScript.AI_ManagementScript.sightObstacles);
				if (rayResult.transform != null && rayResult.transform == currentTarget.transform)
				{
					if (!currentTarget.name.StartsWith("_camo"))
					{
						TargetSeen = true;
					}
					else if (UnityEngine.Random.Range(0f, BOTScript.ai_Ease) == 0 && distanceToTarget <= ai_attackDistance && currentTarget.tag == "Player" && currentTarget.GetComponent<PlayerScript_main>().ability_PercentageValue > 0.4f) {
						TargetSeen = true;
					}
				}
				else {
					TargetSeen = false;
				}

				if (!TargetSeen)
				{
					ai_NeedNewTarget ++;
					// Adds one frame's deltaTime per unseen check, not the real 0.1 s gap.
					// Example: at 60 fps it passes 0.1 after 6 unseen checks.
					TimeSinceTargetSeen += Time.deltaTime;
				}
				else {
					ai_NeedNewTarget = 0;
					TimeSinceTargetSeen = 0;
				}
				yield return new WaitForSeconds(0.1f);
			}
			else {
				yield return null;
			}
		}
	}

	private void ai_attack_Jump ()
	{
	}


	/// <summary>
	/// Sets rage to 100 and drains 30 to 49 per second, so it lasts about 2 to 3.3 s (100/40 = 2.5
	/// s), then resets to -100 and resumes personality updates.
	/// </summary>
	private IEnumerator ai_mood_doMeleeRampaging()
	{
		ai_is_SPRINTING = true;
		ai_needToMelee = 100f;
		while (ai_needToMelee > 0f)
		{
			ai_needToMelee -= UnityEngine.Random.Range(30, 50)*Time.deltaTime;
			yield return null;
		}
		ai_needToMelee = -100f;
		ai_is_SPRINTING = false;
		StopCoroutine("updatePersonality");
		StartCoroutine("updatePersonality");
	}


	// Update is called once per frame
	private void Update () { //MechController
		//ВЫПОЛНЯЕТСЯ И НА КЛИЕТЕ И НА СЕРВЕРЕ
		if (Network.isServer)
		{
			if (BOTScript.playerHealth > 0) //Если включен(жив)
			{
				if (currentTarget != null)
				{
					//ВО время ищет обновляет
					if (TimeSinceTargetSeen < 0.1f || distanceToTarget >= ai_attackDistance)
					{
						currentTargetPos = currentTarget.transform.position;
					}
					// Moves about 3/s of the remaining gap; updatePersonality measures new
					// candidates against this smoothed point.
					movePosition = Vector3.Lerp(movePosition, newMovePosition, Time.deltaTime*3f);

					//INBETWEEN						
					if (Time.time > personalityUpdateRate)
					{
						StopCoroutine("updatePersonality");
						StartCoroutine("updatePersonality");
						// Example: ai_Ease 3.8 gives the next restart in about 0.04 to 1 s.
						personalityUpdateRate = Time.time + UnityEngine.Random.Range(BOTScript.ai_Ease/90f, BOTScript.ai_Ease/3.8f);

						// A null closest target leaves the current one in place.
						if (UnityEngine.Random.Range(0, 10) == 0 || ai_NeedNewTarget >= 100f)
						{ //Try random new target pick //Если бот вдруг вообще забыл про цель
							ai_NeedNewTarget = 0f;
							GameObject NewTarget = BOTScript.AI_ManagementScript.ai_GetClosestTarget(this.plTrans.position);
							if (NewTarget != null)
							{
								currentTarget = NewTarget;
							}
						}
					}

					//Вычислим расстояние до цели
					Vector3 MOVE_TRANSVELOCITY = Vector3.zero;
					distanceToTarget = Vector2.Distance(new Vector2(plTrans.position.x, plTrans.position.z),new Vector2(currentTarget.transform.position.x, currentTarget.transform.position.z));
					// Faces the last known target position when it was seen recently or is far
					// away, otherwise faces the waypoint; only yaw turns, at 5/s.
					if (TimeSinceTargetSeen < 0.3f || distanceToTarget > ai_attackDistance )//Level view
					{
						Quaternion lookRot = Quaternion.LookRotation(currentTargetPos - plTrans.position);
						plTrans.rotation = Quaternion.Slerp(plTrans.rotation, Quaternion.Euler(new Vector3(0, lookRot.eulerAngles.y, 0)), Time.deltaTime * 5f);
						vis_searchRotSpeed *= -1;
					}
					else {//Стоит и всеравно видит туда ему нужно
						Quaternion lookRot = Quaternion.LookRotation(newMovePosition - plTrans.position);
						plTrans.rotation = Quaternion.Slerp(plTrans.rotation, Quaternion.Euler(new Vector3(0, lookRot.eulerAngles.y, 0)), Time.deltaTime * 5f);
					}

					if (!BOTScript.ai_doMelee && distanceToTarget < 4 && TimeSinceTargetSeen < 0.1f)
					{//Когда он в состоянии бить, он видит цель и он близко
						// With ai_Ease 1 the roll succeeds 5% of frames; positive rage always
						// swings.
						if (UnityEngine.Random.Range(0f, 8f+(BOTScript.ai_Ease*2)) < 0.5f || ai_needToMelee > 0)
						{
							StopCoroutine("ai_action_doMelee");
							StartCoroutine("ai_action_doMelee");
						}
					}

					if (!isSEARCHING)//Побет к указанному месту
					{
						if (ai_is_SPRINTING || BOTScript.playerAbilityBoosting)
						{//Бот бежит
							// Sprinting ignores the waypoint and runs straight at the target
							// position until within 4 units.
							if (Vector3.Distance(plTrans.position, currentTargetPos) >= 4f)
							{
								MOVE_TRANSVELOCITY = (currentTargetPos - plTrans.position).normalized * ai_sprintingSpeed;
							} 
						}
						else { //Обычная скорость / WALK мотор / то время ищет 
							if (Vector3.Distance(plTrans.position, movePosition) >= 4f)
							{
								ai_is_WALKING = true;
								MOVE_TRANSVELOCITY = (movePosition - plTrans.position).normalized * ai_movementSpeed;
							}
							else {//Говорит аниматору что он не двигается
								ai_is_WALKING = false;
							}
						}
					}
					else {
						ai_is_WALKING = false;
						ai_is_SPRINTING = false;
					}

					//ЕСЛИ В ВОЗДУХЕ
					if (isGrounded == 0)
					{
						// In the air, horizontal push drops to 20% and gravity is added as a
						// force. Example: at 60 fps that is about -1500 downward.
						MOVE_TRANSVELOCITY *= 0.2f;
						MOVE_TRANSVELOCITY.y = -pl_Gravity * Time.deltaTime;
						BOTScript.plRigidbody.AddForce(MOVE_TRANSVELOCITY);
					}

					// Keeps the body's vertical speed unless a jump replaces it with 23.
					MOVE_TRANSVELOCITY.y = BOTScript.plRigidbody.velocity.y;
					ai_JumpTime += ai_toJumpRate * Time.deltaTime;
					if (isGrounded == 1 && ai_JumpTime > 100f)
					{//Jumping (вверх скорость)
						MOVE_TRANSVELOCITY.y = jumpHeight;
						ai_JumpTime = 0;
					}
					ai_AbilityTime += ai_toAbilityRate * 0.25f * Time.deltaTime;

					if (isGrounded == 1)
					{//Обновляем RIGIDBODY вектор скорости для плавного ДВИЖЕНИЯ
						// Velocity is set only on the ground, so airborne motion comes from forces
						// alone.
						BOTScript.plRigidbody.velocity = MOVE_TRANSVELOCITY;
					}

				}
				else {//Если цели нету, то назначаем новую
					// Asks again every frame until a non-null target comes back.
					currentTarget = BOTScript.AI_ManagementScript.ai_GetNewTarget();
				}
			}
		}

		// Runs on every peer, showing the current waypoint.
		Debug.DrawLine(plTrans.position, newMovePosition, Color.green);
	}

	private void LateUpdate () {
		if (Network.isServer)
		{
			// Spine pitch is applied after Update each frame, on top of the bone's current pose.
			if (BOTScript.AnimEnt != null)
			{
				//aiming
				if (distanceToTarget > 0.1f)
				{ //чтобы не сбивался плавно следит за целью
					// Skipped when within 0.1 horizontally, keeping the last aim instead of a
					// degenerate direction.
					targetRot = Quaternion.LookRotation(currentTargetPos - plTrans.position);
				}
				actualRot.eulerAngles = new Vector3(0f, 0f, -targetRot.eulerAngles.x);
				pl_lookDirection.eulerAngles = new Vector3(targetRot.eulerAngles.x, transform.eulerAngles.y, 0);
				Quaternion lookRot = Quaternion.identity;
				lookRot.eulerAngles = new Vector3(0f, 0f, -pl_lookDirection.eulerAngles.x);

				//rotate
				BOTScript.plSpineMain.Rotate(lookRot.eulerAngles);
			}
		}
		else {//Синхронизированный для клиента
			Quaternion lookRot = Quaternion.identity;
			lookRot.eulerAngles = new Vector3(0f, 0f, -pl_lookDirection.eulerAngles.x);
			// Clients rotate the spine from the pitch already held in pl_lookDirection.
			BOTScript.plSpineMain.Rotate(lookRot.eulerAngles);
		}
	}

	//Если цель умерла
	public void OnTargetDeath (GameObject Obj)
	{
		// Only the current target's death matters; if no closest target is found, the dead object
		// stays as currentTarget.
		if (currentTarget != null && currentTarget == Obj)
		{
			GameObject NewTarget = BOTScript.AI_ManagementScript.ai_GetClosestTarget(this.plTrans.position); //Find a target
			if (NewTarget != null)
			{
				currentTarget = NewTarget;
			}
		}
	}
}




/// <summary>
/// Component with empty Start and Update; it does nothing at runtime.
/// </summary>
public class ai_PathFinderScript : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {

	}
}
