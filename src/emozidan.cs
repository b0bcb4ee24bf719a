/*
 * Projectile that destroys itself 3 seconds after Start, or at once with a 0.4-second effect when
 * it hits an object tagged dianjuR; SetEmoDam returns Dam.
 */
using UnityEngine;

public class emozidan : MonoBehaviour
{
    public GameObject vfx;
    public int Dam;

    void Start()
    {
        Destroy(this.gameObject, 3);
    }

    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "dianjuR")
        {
            Destroy(Instantiate(vfx, transform.position, transform.rotation), 0.4f);
            Destroy(this.gameObject);
        }
    }
    public int SetEmoDam()
    {
        return Dam;
    }

}
