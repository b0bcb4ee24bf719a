/*
 * Drives one enemy each frame. It targets the nearest object tagged zaowu when that is closer than
 * the player, and otherwise the player. It steers a NavMeshAgent there and raises an attack flag
 * that the Animator reads. Red enemies attack from up to 20 units on the emojiange timer; others
 * stop within 5 units and use jiange. OnCollisionEnter applies damage by tag and starts knockback
 * or a freeze, which Update then plays out frame by frame. On the first drop to zero health it
 * lowers the enemy count, adds score and triggers the death animation.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyMovement : MonoBehaviour
{
    public int damage = 2;

    GameObject temEnemy;
    int RandomNum;
    public float speed;
    public GameObject emoZidan;
    public Transform emoZidanPos;

    public bool isRed;
    public float t;
    public Transform attackBoxTrans;
    PlaerManager playerManager;
    Transform playerTrans;
    public GameObject player;
    bool playerInRange;
    public float navSpeed;
    public UnityEngine.AI.NavMeshAgent nav;
    public int redHealth;
    public int health;
    bool isDead;
    public float emojiange;
    public float jiange;
    bool isAttacked;
    private Rigidbody rb;
    private Transform HatTrans;
    public GameObject Hat;

    private GameObject Target;

    float MinDis = float.MaxValue;
    GameObject[] zaowu;
    Transform attackedTrans;
    bool jitui;
    Vector3 attackedDir = Vector3.zero;
    float jituiSpeed = 14;
    bool amstljitui;
    float amstlJituiSpeed = 100;
    public GameObject vfx_daoren;
    public GameObject vfx_amstl;

    bool jingu;//定身
    Vector3 jinguPos;
    float jinguTime;
    public GameObject jinguButter;
    GameObject butter;
    public bool IsAttacked()
    {
        return isAttacked;
    }
    // Start is called before the first frame update
    void Awake()
    {
        temEnemy = GameObject.Find("EnemyManagers");
        butter = transform.Find("jiangshi_butter").gameObject;
        // Integer Range with bounds 0 and 10 yields 0 through 9; a hat drops on death only when
        // this is above 5, so for 4 of the 10 values.
        RandomNum = UnityEngine.Random.Range(0, 10);
        rb = gameObject.GetComponent<Rigidbody>();
        // Runs in Awake, after isRed holds its serialized value; red enemies get redHealth, and
        // every enemy starts with navSpeed 4.5.
        IsRed();
        player = GameObject.Find("Player");
        Target = player;
        playerManager = player.GetComponent<PlaerManager>();
        playerTrans = GameObject.Find("Player").transform;
    }
    // Update is called once per frame
    void Update()
    {
        // The target is rechosen every frame: the nearest crop when it is closer than the player,
        // else the player, also when there are no crops.
        zaowu = GameObject.FindGameObjectsWithTag("zaowu");
        // Reset before each scan so a crop that was destroyed or moved can't keep the previous
        // frame's minimum.
        MinDis = float.MaxValue;
        Target = player;
        foreach (GameObject crop in zaowu)
        {
            float dis = Vector3.Distance(gameObject.transform.position, crop.transform.position);
            if (dis < MinDis)
            {
                MinDis = dis;
                if (MinDis < Vector3.Distance(gameObject.transform.position, playerTrans.position))
                {
                    Target = crop;
                }
                else
                {
                    Target = player;
                }
            }
        }
        if (gameObject != null)
        {
            // HatTrans follows this enemy's transform and is where the hat spawns on death.
            HatTrans = gameObject.transform;
        }


        gameObject.transform.LookAt(Target.transform.position);
        // nav.speed is reassigned from navSpeed every frame, so a zero set in OnCollisionEnter
        // lasts only until the next Update.
        nav.speed = navSpeed;

        t += Time.deltaTime;
        if (isRed)
        {
            // For red enemies playerInRange is true only on the frame the interval elapses within
            // 20 units. t is reset to 0 then, so the next frame fails t > emojiange. With
            // emojiange 2 the flag pulses at most every 2 seconds.
            if (Vector3.Distance(gameObject.transform.position, Target.transform.position) < 20 && t > emojiange)
            {
                playerInRange = true;
                t = 0;
            }
            else
            {
                playerInRange = false;
            }
        }
        else
        {
            // Melee enemies halt within 5 units. Once set, playerInRange stays true while they
            // remain in range, because this branch never clears it. Leaving range clears it and
            // puts navSpeed back to 2.5.
            if (Vector3.Distance(gameObject.transform.position, Target.transform.position) < 5)
            {
                nav.isStopped = true;
                if (t > jiange)
                {
                    playerInRange = true;
                    t = 0;
                }
            }
            else
            {
                nav.isStopped = false;
                navSpeed = 2.5f;
                playerInRange = false;

            }
        }
        nav.SetDestination(Target.transform.position);

        if (jitui == true)
        {
            // attackedDir points from this enemy toward the hitter, so subtracting it slides the
            // enemy away. Speed falls by 10 per unscaled second, so a push starting at 14 lasts
            // about 1.4 seconds regardless of Time.timeScale.
            if (jituiSpeed > 0)
            {
                transform.position += -attackedDir * Time.unscaledDeltaTime * jituiSpeed;
                jituiSpeed -= 10 * Time.unscaledDeltaTime;
            }
            else
            {
                jitui = false;
            }
        }
        if (amstljitui == true)
        {
            // Same scheme for amstl hits: starts at 100 and falls by 90 per second, ending after
            // about 1.1 seconds.
            if (amstlJituiSpeed > 0)
            {
                transform.position += -attackedDir * Time.unscaledDeltaTime * amstlJituiSpeed;
                amstlJituiSpeed -= 90 * Time.unscaledDeltaTime;
            }
            else
            {
                amstljitui = false;
            }
        }

        // While unfrozen, jinguPos tracks the current position. A freeze therefore pins the enemy
        // where it stood on the last unfrozen frame, and writing the position back each frame
        // overrides the knockback above for the 3 seconds set by a daodanBoom hit.
        if (jingu == false)
        {
            jinguPos = transform.position;
            butter.SetActive(false);
        }
        else
        {
            if(jinguTime > 0)
            {
                jinguTime -= Time.deltaTime;/////jingu
                nav.isStopped = true;
                transform.position = jinguPos;
                butter.SetActive(true);
            }
            else
            {
                jingu = false;
                nav.isStopped = false;
                butter.SetActive(false);
            }
        }
        gameObject.GetComponent<Animator>().SetBool("IsAttacking", playerInRange);
        gameObject.GetComponent<Animator>().SetBool("IsAttacked", isAttacked);

    }
    public void SetSpeed(float speed)
    {
        navSpeed = speed;
    }

    public bool PlayerRange()
    {
        return playerInRange;
    }


    void IsRed()
    {
        if (isRed == true)
        {
            health = redHealth;
        }
        navSpeed = 4.5f;
    }


    /// <summary>
    /// Only the eleven listed tags are handled. Damage comes from independent tag checks that add
    /// up. Example: a zidan with Dam 3 costs 3 + 2 = 5, because the else branch below also takes 2.
    /// An amstl hit costs 2 + 2 = 4, a daodanBoom 1 + 2 = 3, and a dianjuR only 80.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "zidan" ||
            collision.gameObject.tag == "emozidan" ||
            collision.gameObject.tag == "dao" ||
            collision.gameObject.tag == "bishi" ||
            collision.gameObject.tag == "bishiboom" ||
            collision.gameObject.tag == "xpzidan" ||
            collision.gameObject.tag == "wandou" ||
            collision.gameObject.tag == "dianju" ||
            collision.gameObject.tag == "amstl" ||
            collision.gameObject.tag == "daodanBoom" ||
            collision.gameObject.tag == "dianjuR"
          )
        {

            nav.speed = 0;
            isAttacked = true;
            if (collision.gameObject.tag == "zidan" ||
                collision.gameObject.tag == "bishiboom" ||
                collision.gameObject.tag == "wandou")
            {
                // zidan, bishiboom and wandou all read Dam from a Zidan component, so each of
                // those hitting objects must carry one.
                health -= collision.gameObject.GetComponent<Zidan>().Dam;
                if (collision.gameObject.tag == "bishiboom")
                {
                    attackedTrans = collision.gameObject.transform;
                    // Horizontal unit vector from this enemy to the hitter; zeroing y keeps facing
                    // and knockback on the ground plane.
                    Vector3 dir = new Vector3(attackedTrans.position.x- transform.position.x, 0, attackedTrans.position.z- transform.position.z).normalized;
                    transform.forward= dir;
                    jituiSpeed = 14;
                    jitui = true;
                    attackedDir = dir;
                }
                
            }
            if (collision.gameObject.tag == "amstl")
            {
                Vector3 amstlpos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
                GameObject Effx_amstl = Instantiate(vfx_amstl, amstlpos, transform.rotation);
                Destroy(Effx_amstl, 0.3f);
                health -= 2;
                attackedTrans = collision.gameObject.transform;
                Vector3 dir = new Vector3(attackedTrans.position.x - transform.position.x, 0, attackedTrans.position.z - transform.position.z).normalized;
                transform.forward = dir;
                amstlJituiSpeed = 100;
                amstljitui = true;
                attackedDir = dir;
            }
            if (collision.gameObject.tag == "daodanBoom")
            {
                health -= 1;
                jingu = true;
                jinguTime = 3;
            }
            if (collision.gameObject.tag == "xpzidan")
            {
                health -= collision.gameObject.GetComponent<Xpzidan>().Dam;
                Destroy(collision.gameObject);
            }
            if (collision.gameObject.tag == "emozidan")
            {
                health -= collision.gameObject.GetComponent<emozidan>().Dam;
            }
            if (collision.gameObject.tag == "dianju" || collision.gameObject.tag == "dianjuR")
            {
                if (collision.gameObject.tag == "dianju")
                {
                    health -= 2;
                }
                if (collision.gameObject.tag == "dianjuR")
                {
                    health -= 80;
                }

                ////特效
                Vector3 effxpos = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
                GameObject Effx_daoren = Instantiate(vfx_daoren, effxpos, transform.rotation);
                Destroy(Effx_daoren, 0.5f);
            }
            else
            {
                // Reached for every handled tag except the two saw tags, so it adds 2 to any
                // damage applied above.
                health -= 2;
            }
            if (collision.gameObject.tag == "zidan" ||
                collision.gameObject.tag == "emozidan" ||
                collision.gameObject.tag == "wandou")
            {
                // Peas are left alive while Zidan.instance.isFlame is set; the death check below
                // still runs for that hit.
                if (!(collision.gameObject.tag == "wandou" && Zidan.instance.isFlame == true))
                {
                    Destroy(collision.gameObject);
                }
            }

            if (health <= 0)
            {
                // isDead makes the count decrement, score and death trigger happen once, even if
                // later hits arrive before the object is destroyed.
                if (!isDead)
                {
                    if (RandomNum > 5 && WeaponHolder.instance.WdTrue)
                    {
                        Instantiate(Hat, HatTrans.position, HatTrans.rotation);
                    }
                    temEnemy.GetComponent<TemEnemy>().jiangshiCount--;
                    if (isRed)
                    {
                        TemEnemy.Instance.Score += 20;
                    }
                    else
                    {
                        TemEnemy.Instance.Score += 5;
                    }
                    // Removing the BoxCollider stops further hits on it while the death animation
                    // plays.
                    Destroy(gameObject.GetComponent<BoxCollider>());

                    isDead = true;
                    nav.angularSpeed = 0;
                    nav.speed = 0;
                    gameObject.GetComponent<Animator>().SetTrigger("Died");
                    
                }
            }
        }
    }
    /// <summary>
    /// Clears the hit flag sent to the Animator and restores the agent speed that was zeroed on
    /// impact.
    /// </summary>
    public void SetAttacked()
    {
        isAttacked = false;
        nav.speed = navSpeed;
    }
    public void DesSelF()
    {
        // The death branch only triggers the animation; removal of the enemy happens here.
        Destroy(gameObject);
    }
    public void NavZero()
    {
       
    }


    public void EmoAttack()
    {
        // Spawns at emoZidanPos and launches along the spawned object's forward axis at speed
        // units per second; the prefab needs a Rigidbody.
        GameObject emoZidanRun=Instantiate(emoZidan, emoZidanPos.position, emoZidanPos.rotation);
        emoZidanRun.GetComponent<Rigidbody>().velocity = emoZidanRun.transform.forward * speed;
    }
}
