/*
 * A dropped projectile that falls at 10 units per second until it is below height 1. Hitting
 * anything but the player shakes the camera through its impulse source, spawns YumiBoom for 0.3
 * seconds and removes the projectile.
 */
using Cinemachine;
using UnityEngine;

public class YumiZidan : MonoBehaviour
{
    public GameObject YumiBoom;
    private CinemachineImpulseSource MyImpulse;
    // Start is called before the first frame update
    void Start()
    {
        MyImpulse = GetComponent<CinemachineImpulseSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.transform.position.y >= 1)
            transform.Translate(Vector3.down * Time.deltaTime * 10);
    }
    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag != "Player")
        {
            MyImpulse.GenerateImpulse();
            GameObject spark = Instantiate(YumiBoom, transform.position, transform.rotation);
            Destroy(gameObject);
            Destroy(spark, 0.3f);
        }
    }
}
