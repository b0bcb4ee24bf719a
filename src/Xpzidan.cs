/*
 * A projectile that flies along its forward axis and, once allowed to steer, turns toward the
 * nearest object tagged jiangshi, rescanning every frame. Missile variants first accelerate up to
 * MaxSpeed and burst on contact. All variants remove themselves after lifeTime seconds.
 */
using UnityEngine;

public class Xpzidan : MonoBehaviour
{
    private float t;
    private float minDis = float.MaxValue;
    public float rotationSpeed = 120;
    private Transform Target;
    private GameObject[] enemies;
    public float speed = 10;
    public int Dam = 3;
    public bool Isdaodan;
    public GameObject daodanBoom;
    public float MaxSpeed = 20;
    public float Accelerated = 10;
    public float lifeTime = 5;

    private void Awake() {
    }
    private void Start() {
    }

    void Update()
    {
        t += Time.deltaTime;
        // Removal happens at frame end, so the rest of this update still runs.
        if(t > lifeTime)
        {
            Destroy(gameObject);
        }

        float dt = Time.deltaTime;
        minDis = float.MaxValue;
        enemies = GameObject.FindGameObjectsWithTag("jiangshi");
        // A missile accelerates first and only starts steering once it reaches MaxSpeed. With
        // 10→20 at 10 per second, that takes 1 s, well within the default lifeTime of 5. Other
        // projectiles steer from the start.
        if(Isdaodan && speed < MaxSpeed)
            speed += Time.deltaTime * Accelerated;
        else
        {
            //转弯
            foreach (var item in enemies)
            {
                if(item != null)
                {
                    float dis = Vector3.Distance(gameObject.transform.position, item.transform.position);
                    if(dis < minDis)
                    {
                        minDis = dis;
                        Target = item.transform;
                    }
                }
            }
            // A destroyed target compares equal to null in Unity, so turning is skipped until
            // another enemy is found.
            if(Target != null)
            {
                Vector3 dir = (Target.position - transform.position).normalized;
                // Degrees off target divided by degrees per second gives the seconds a full turn
                // needs, and dt/angle is the fraction to turn this frame. At 60 degrees and
                // rotationSpeed 120 that is 0.5 s, so with dt 0.02 it turns 4 percent, about 2.4
                // degrees.
                float angle = Vector3.Angle(transform.forward, dir) / rotationSpeed;
                if(angle < 0.001f)
                {
                    transform.forward = dir;
                }
                else
                    transform.forward = Vector3.Slerp(transform.forward, dir, dt/angle).normalized;
            }
        }
        transform.position += transform.forward * speed * dt;
    }
    private void OnCollisionEnter(Collision collision) {
        if(Isdaodan){
            // The burst faces the way the missile flew.
            Destroy(Instantiate(daodanBoom, transform.position, Quaternion.LookRotation(transform.forward)), 0.5f);
            Destroy(gameObject);
        }
    }
}
