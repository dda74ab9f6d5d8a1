/*
 * Lifts a light by addYposition, eases its intensity toward 0 at a rate set by lightAnimSpd and
 * destroys it once its lifetime runs out.
 */
using UnityEngine;

public class light_animationScript : MonoBehaviour
{

    public float addYposition;

    public float lifeTime = 1.0f;
    public float lightAnimSpd = 4.0f;

    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + addYposition, transform.position.z);
        // lifeTime becomes an absolute expiry time here.
        lifeTime += Time.time;
    }

    void Update()
    {
        if (Time.time > (lifeTime * 0.4f))
        light.intensity = Mathf.Lerp(light.intensity, 0, Time.deltaTime * lightAnimSpd);

        if (Time.time > lifeTime)
            Destroy(this.gameObject);
        
    }
}
