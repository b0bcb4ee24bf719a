/*
 * A stationary shooter that turns each frame to face the nearest object tagged jiangshi and flags
 * an attack when that object is within 30 units. The animator reads the flag. Shot spawns a
 * xpzidan at zidanPos, and setAttack clears the flag. Hits lower Hp until the object is removed.
 */
using UnityEngine;

public class Xiangpu : MonoBehaviour
{
    public GameObject xpzidan;
    public Transform zidanPos;

    private float t;
    public int Hp = 10;
    private float minDis = float.MaxValue;

    private bool isattack;

    private const string ATTACK = "attack";

    public Animator animator;

    private Transform Target;
    private GameObject[] enemies;

    private void Awake() {
        isattack = false;
        animator = gameObject.GetComponent<Animator>();

    }

    void Update()
    {
        // Pushed before the search below, so a flag cleared by setAttack reaches the animator for
        // one frame before it is recomputed.
        animator.SetBool(ATTACK, isattack);
        t += Time.deltaTime;
        minDis = float.MaxValue;
        enemies = GameObject.FindGameObjectsWithTag("jiangshi");
        foreach(var item in enemies)
        {
                float dis = Vector3.Distance(gameObject.transform.position, item.transform.position);
                if(dis < minDis)
                {
                    minDis = dis;

                    Target = item.transform;
                    gameObject.transform.LookAt(item.transform);
                    if(dis < 30){
                        isattack = true;
                        
                    }
                    else isattack = false;

                }
                
        }
        if(Hp <= 0)
        {
            Destroy(gameObject);
        }
    }
    public void Shot()
    {
        Instantiate(xpzidan, zidanPos.position, zidanPos.rotation);
    }
    public void setAttack()
    {
        isattack = false;
    }
    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "attackbox")
        {
            TakeDamage(2);
        }
        if(collision.gameObject.tag == "emozidan")
        {
            TakeDamage(3);
            Destroy(collision.gameObject);
        }
    }
    /// <summary>
    /// Starting from 10, the fourth emozidan hit at 3 each brings Hp to -2, and the next Update
    /// removes the object.
    /// </summary>
    private void TakeDamage(int num)
    {
        Hp -= num;
    }
}
