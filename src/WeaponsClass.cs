/*
 * Plain data holders for combat. cs_Projectile groups a spawned projectile object with its
 * transform, renderer and tracer script. playerWeapon gathers one weapon's model, ammo counts,
 * firing, zoom, projectile, audio, effect and AI-use settings.
 */
using UnityEngine;

public class cs_Projectile
{
    public GameObject GO;
    public Transform pTrans;
    public Renderer pRenderer;
    public stndrd_tracerRayshotScript proj_Script;
}

public class playerWeapon
{
    public GameObject weapModel;
    public string weapName;
    public int weapID;
    public int inclipAmmo;
    public int carriedAmmo;
    public int weapClipSize;
    public int weapMaxCarriedAmmo;
    public string reloadName = "SmlReload";
    public string weapRecoilAnim;
    public float reloadSpd;
    public bool weapisAuto;
    public float weapFireRate;
    public float weapAccuracyMIN;
    public float weapAccuracyMAX;
    public bool weapCanSnipe;
    public float weapDefZoom;
    public float snipeFOV;
    public float weapDamage;
    public float respawnTime;
    public bool userCanSelect = true;
    public int weapNumProjectiles;

    public string sprintName;
    public int WeapCarryAnimState;
    public GameObject Projectile;
    public float ProjectileSize;
    public float ProjectileLength;
    public float ProjectileSpeed;
    public AudioClip WeapShotSfx;
    public GameObject muzzleFlash;
    public GameObject muzzleVfx;
    public float muzForce;
    public Color tracerColor;
    public bool isOptimized = true;
    public GameObject emptyShell;
    public AudioClip reloadSfx;
    /// <summary>
    /// The default laser tint is red at 30% alpha.
    /// </summary>
    public Color laserColor = new Color(1f, 0f, 0f, 0.3f);

    //AI WEAPON ATTRIBUTES
    public int ai_shotRate = 1;
    public bool isStreamWeap;
    public bool isChargeWeap;
    public Vector2 ai_eliteColor = new Vector2(0,29);
    public bool Owned;
    public int ai_accessoryType;
    public bool canDrop;
    public float ai_MaxUseageRange = 32.0f;
    public float ai_prefferedDistance = 15.0f;

    /// <summary>
    /// Sets only the name and ID. Every other field keeps its declared default (for example
    /// reloadName "SmlReload" or a 32 unit AI use range) or the type default until the caller fills
    /// it.
    /// </summary>
    public playerWeapon(string name, int ID)
    {   
        weapName = name;
        weapID = ID;
    }
}
