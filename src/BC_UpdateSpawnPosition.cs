/*
 * Moves the SpawnSpot object to this object's SpawnPosition child the first time a Player-tagged
 * collider enters. The flag ignores later entries.
 */
using UnityEngine;

public class BC_UpdateSpawnPosition : MonoBehaviour
{
    bool spawnerMoved = false;

    // Use this for initialization
    void Start()
    {

    }

    void moveSpawner()
    {
        if (spawnerMoved == false)
        {
            GameObject.Find("SpawnSpot").transform.position = transform.Find("SpawnPosition").position;
            spawnerMoved = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            moveSpawner();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
