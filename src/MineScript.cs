/*
 * Proximity mine built on equipmentObject. On the server, a colliding non-teammate reveals it on
 * all peers and schedules detonation shotLifeTime later, and being shot detonates it at once
 * through the server. Detonation sends doGlobal_explosion to every peer, which spawns the effect
 * and runs exp_ExplosionForce with the mine's values; the server then network-destroys the mine.
 * pinPulled and myEMPTime gate every trigger path, so a mine fires at most once and ignores
 * everything while EMP'd. Non-owners see it nearly transparent until it is revealed.
 */
using UnityEngine;

public class MineScript : equipmentObject {
	
	float shotLifeTime = 0.85f;
	
	exp_ExplosionForce forcesAndDamageScript;

	public GameObject explosionEffect;
	
	public float nadeExp_power = 50f;
	public float nadeExp_vehiclePower = 1000f;

	public float fragDamageMultiplier = 9f;
	
	GameObject myVisualModel;
	
    void Awake()
    {
		// Caches the child model whose material alpha Start and mineReveal adjust.
		myVisualModel = transform.Find("tripMine").gameObject;
    }

	
	void Start() {
		forcesAndDamageScript = GetComponent<exp_ExplosionForce>();
		forcesAndDamageScript.ownerViewID = damageDealingOwner;
		
        // For everyone but the owner, alpha drops by 0.9, leaving the model almost invisible;
        // mineReveal adds the same 0.9 back.
        if(!damageDealingOwner.isMine)
        {
            Color colorSub = new Color(0,0,0,0.9f);
            myVisualModel.renderer.material.color -= colorSub;
        }
	}
	
	void SERVER_handleEquipmentAction()
	{
		// One-shot guard, so a delayed Invoke and a shot hit cannot both detonate the mine.
		if(pinPulled)
		{
			return;
		}
		pinPulled = true;
        // The RPC goes to All before Network.Destroy, so every peer, the server included, plays
        // the explosion.
        networkView.RPC("doGlobal_explosion", RPCMode.All,transform.position);
		Network.Destroy(networkView.viewID); 
	}
    [RPC]
    void SERVER_requestHit(NetworkViewID attckrID, NetworkMessageInfo info)
    {
        // Acts only on the server, and only when the claimed attacker view belongs to the player
        // who sent the request.
        if (!Network.isServer || attckrID.owner != info.sender)
        {
            return;
        }
        SERVER_verifyHit(attckrID);
    }

    void SERVER_verifyHit(NetworkViewID attckrID)
    {
        if(myEMPTime > 0 || pinPulled)
        {
            return;
        }
        PlayerData attckPlayer = GAMEManagement_Script.NETManagement_Script.GetPlayerData(attckrID);
        // Before detonating, damageDealingOwner is replaced with the shooter's player ID.
        damageDealingOwner = attckPlayer.playerID;
        SERVER_handleEquipmentAction();
    }
	
	void gotShot(NetworkViewID attckrID) {
        // The server verifies the hit itself; a client forwards it through SERVER_requestHit.
        if(Network.isServer)
        {
            SERVER_verifyHit(attckrID);
        }
        else
        {
            networkView.RPC("SERVER_requestHit", RPCMode.Server, attckrID);
        }
	}
    [RPC]
    void getEMPd_GLOBAL(float time)
    {
        particleSystem.enableEmission = false;
        myEMPTime = time;
        if (!damageDealingOwner.isMine)
        {
            mineReveal();
        }
    }
    [RPC]
    void mineReveal()
    {
        if (!damageDealingOwner.isMine)
        {
            Color colorSub = new Color(0, 0, 0, 0.9f);
            myVisualModel.renderer.material.color += colorSub;
        }
    }
	void inovOntrigger(Collider triggerObj) {
        if(myEMPTime > 0 || pinPulled)
        {
            return;
        }
		
		// Only players on the owner's team, with team -1 excluded, are ignored. Any other player,
		// or any non-player collider, sets the mine off.
		if (triggerObj.tag == "Player") {
            PlayerScript_main Player = triggerObj.GetComponent<PlayerScript_main>();
            if (Player.playerTeam != -1 && Player.playerTeam == equipmentOwner.GetComponent<PlayerScript_main>().playerTeam)
            {
                return;
            }
		}
        networkView.RPC("mineReveal", RPCMode.All);
        // Detonation follows 0.85 s later. Repeat triggers inside that window schedule more
        // Invokes, but pinPulled lets only the first to run explode.
        Invoke("SERVER_handleEquipmentAction", shotLifeTime); 
		triggerObj.SendMessage("OnMineStep", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject the_other_guy = collision.gameObject;
		// Only server-side collisions with rigidbody-bearing objects can trigger the mine.
		if (Network.isServer && the_other_guy.rigidbody != null && myEMPTime <= 0 && !pinPulled) {
            inovOntrigger(collision.collider);
			the_other_guy.SendMessage("OnMineStep", SendMessageOptions.DontRequireReceiver);    						
		}
	} 
	
	
	
	[RPC] void doGlobal_explosion(Vector3 equipPos) {
        
		GameObject explosion = Instantiate(explosionEffect, equipPos, explosionEffect.transform.rotation) as GameObject;
 
		
		// These fields are assigned on each peer right before doExplosionDamageAndForce, so the
		// blast uses the mine's own power and multiplier.
		forcesAndDamageScript.Exp_dmgMultiplier = fragDamageMultiplier;
		forcesAndDamageScript.equipmentType = 13;
		forcesAndDamageScript.power = nadeExp_power;
		forcesAndDamageScript.vehiclePower = nadeExp_vehiclePower;
		forcesAndDamageScript.doExplosionDamageAndForce();
	}
	
}
