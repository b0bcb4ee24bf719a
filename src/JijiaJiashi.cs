/*
 * Runs the piloted mech each frame: it pins the mech to the Player object's x and z, forces
 * weaponHolder.selectWeapon to 10, moves the miaozhun marker to the mouse's ground point and turns
 * the upper body toward it. Input raises animator flags for the chainsaw (right button), cannon
 * (left button while shells remain), Q, missiles on E after daodanCD, and the R ultimate once
 * dianjuCore is full. JijiaAni's Shot and DianjuScore collisions feed back into paoCount, paoCD
 * and dianjuCore. During missile or ultimate animations Players movement is frozen, collisions
 * lower health, and HUD images show each ratio.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class JijiaJiashi : MonoBehaviour
{
    [SerializeField]
    private WeaponHolder weaponHolder;
    public bool isJiashi = true;
    public float daodanMaxCD = 8f;
    public Material chainsaw_m;
    public float paoMaxCount = 2f;
    public float paoMaxCD = 3f;
    public int paoCount= 2;
    [SerializeField]
    private Players players;
    public float Speed = 4;
    Animator animator_body_up;
    Animator animator_body_down;
    const string IS_WALKING = "IsWalking";
    const string IS_DAODAN = "IsDaodan";
    const string IS_DIANJU = "IsDianju";
    const string IS_DIANJU_2 = "IsDianju_2";
    const string IS_SHENSUO = "IsShensuo";
    const string IS_HUOJIANPAO = "IsHuojianpao";
    const string IS_DAZHAO = "IsDazhao";
    GameObject cameraOpen;
    GameObject player;
    GameObject jijia_up;
    GameObject jijia_down;
    public GameObject miaoZhun;

    float daodanCD;
    public float paoCD;

    public Transform zidanTrans;
    public GameObject tankZidan;
    Vector3 zidanPos;
    Vector3 miaozhunPos;

    public GameObject walk_1_vfx;
    public GameObject walk_2_vfx;
    public GameObject fire_vfx;
    public Transform walk_vfxTrans;


    public GameObject player_cha;
    public GameObject player_joint;
    public GameObject player_cha_tpos_xuetiao;

    public Image daodanCDImage;
    public Image paoCDImage;
    public GameObject count_0;
    public GameObject count_1;
    public GameObject count_2;
    public GameObject ymTank;

    public Image dianjuCDimage;
    public float dianjuMaxCore = 100;
    public float dianjuCore;
    public float health = 100f;
    public Image healthImage;
    float Maxhealth = 100;
    public GameObject isattackVfx;
    void Awake()
    {
    }

    void Start()
    {
        // Scene lookups by name and child path; Update relies on all of them being found.
        miaoZhun = GameObject.Find("miaozhun");
        cameraOpen = GameObject.Find("VirtualCamera_yumi");
        player = GameObject.Find("Player");
        jijia_up = transform.Find("body_up").gameObject;
        jijia_down = transform.Find("body_down").gameObject;
        animator_body_up = jijia_up.GetComponent<Animator>();
        animator_body_down = jijia_down.GetComponent<Animator>();
        player_cha = player.transform.Find("cha_tpos/cha").gameObject;
        player_joint = player.transform.Find("cha_tpos/joint1").gameObject;
        player_cha_tpos_xuetiao = player.transform.Find("cha_tpos/Canvas/Xuetiao").gameObject;
    }
    void Update()
    {
        weaponHolder.selectWeapon = 10;
        // Keeps its own y, so only horizontal position follows the player.
        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);


        jijia_down.transform.forward = player.transform.forward;

        animator_body_up.SetBool(IS_WALKING, players.IsWalking());
        animator_body_down.SetBool(IS_WALKING, players.IsWalking());

        if (isJiashi == true)
        {
            // Only ever enables the camera and marker; nothing here turns them off when isJiashi
            // is false.
            cameraOpen.GetComponent<CinemachineVirtualCamera>().enabled = true;
            miaoZhun.GetComponent<MeshRenderer>().enabled = true;
        }

        // Uses the marker's current screen depth to unproject the mouse, then flattens the result
        // to y 0.09 so the marker stays on the ground.
        Vector3 cameraDistance = Camera.main.WorldToScreenPoint(miaoZhun.transform.position);
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, cameraDistance.z);
        Vector3 target = Camera.main.ScreenToWorldPoint(mousePosition);
        miaoZhun.transform.position = new Vector3(target.x, 0.09f, target.z);

        if (animator_body_down.GetBool(IS_DAZHAO) == true)
        {
            // During the ultimate the upper body follows the legs' facing instead of the aim
            // marker.
            jijia_up.transform.forward = jijia_down.transform.forward;
        }
        else
        {
            jijia_up.transform.forward = (miaoZhun.transform.position - jijia_up.transform.position).normalized;
        }


        zidanPos = new Vector3(zidanTrans.position.x, 0, zidanTrans.position.z);
        miaozhunPos = new Vector3(miaoZhun.transform.position.x, 0, miaoZhun.transform.position.z);
        if (Input.GetMouseButton(1))
        {
            // Negative _Speed animates the blade while the right button is held; every renderer
            // sharing this material sees the change.
            chainsaw_m.SetFloat("_Speed", -1.6f);
            animator_body_up.SetBool(IS_DIANJU, true);

        }
        if (Input.GetMouseButtonUp(1))
        {
            chainsaw_m.SetFloat("_Speed", 0f);
            animator_body_up.SetBool(IS_DIANJU, false);
            // Release also clears IsDianju_2, which JijiaAni sets and which shows its Fire object.
            animator_body_up.SetBool(IS_DIANJU_2, false);
        }
        dianjuCDimage.fillAmount = dianjuCore / dianjuMaxCore;
        if (paoCount > 0 && Input.GetMouseButton(0))
        {
            // Only raises the flag; the shell is spent when JijiaAni.Shot runs.
            animator_body_up.SetBool(IS_HUOJIANPAO, true);
        }
        // Reloads one shell per paoMaxCD seconds up to paoMaxCount; the timer restarts only while
        // shells are still missing and is zeroed when full so the bar shows empty.
        if (paoCount < paoMaxCount)
        {
            if (paoCD > 0)
            {
                paoCD -= Time.deltaTime;
            }
            else if (paoCD <= 0)
            {
                // With paoMaxCD 3 and no shells after two shots: 3 seconds later the count is 1
                // and the timer restarts; 3 more seconds give 2 and paoCD becomes 0.
                paoCount += 1;
                if (paoCount < paoMaxCount)
                {
                    paoCD = paoMaxCD;
                }
                else
                {
                    paoCD = 0;
                }
            }
        }


        // Only counts 0, 1 and 2 have indicators; any other count changes none of them.
        if (paoCount == 0)
        {
            count_0.SetActive(true);
            count_1.SetActive(false);
            count_2.SetActive(false);
        }
        if (paoCount == 1)
        {
            count_0.SetActive(false);
            count_1.SetActive(true);
            count_2.SetActive(false);
        }
        if (paoCount == 2)
        {
            count_0.SetActive(false);
            count_1.SetActive(false);
            count_2.SetActive(true);
        }

        // Reads 1 right after a shot, falls toward 0 while reloading, and is 0 when shells are
        // full.
        paoCDImage.fillAmount = paoCD / paoMaxCD;

        if (Input.GetKey(KeyCode.Q))
        {
            animator_body_up.SetBool(IS_SHENSUO, true);
            animator_body_down.SetBool(IS_SHENSUO, true);
        }

        if (daodanCD > 0)
        {
            daodanCD -= Time.deltaTime;
        }

        daodanCDImage.fillAmount = daodanCD / daodanMaxCD;

        // daodanCD starts at 0, so missiles are ready at once; each use locks them for daodanMaxCD
        // seconds (8 by default).
        if (daodanCD <= 0 && Input.GetKey(KeyCode.E))
        {
            animator_body_down.SetBool(IS_DAODAN, true);
            animator_body_up.SetBool(IS_DAODAN, true);
            daodanCD = daodanMaxCD;
        }



   
        // Needs a full charge of dianjuMaxCore; firing resets the charge to 0.
        if (dianjuCore >= dianjuMaxCore && Input.GetKey(KeyCode.R))
        {
            animator_body_down.SetBool(IS_DAZHAO, true);
            animator_body_up.SetBool(IS_DAZHAO, true);
            dianjuCore = 0;
        }

        // Movement and turning stop while either lower-body flag is on; otherwise canMove and
        // rotateSpeed 30 are reassigned every frame.
        if (animator_body_down.GetBool(IS_DAODAN) || animator_body_down.GetBool(IS_DAZHAO))
        {
            players.canMove = false;
            players.rotateSpeed = 0f;
            // Comes after the earlier walk SetBool calls, so the walk flags end this frame false.
            animator_body_up.SetBool(IS_WALKING, false);
            animator_body_down.SetBool(IS_WALKING, false);
        }else
        {
            players.canMove = true;
            players.rotateSpeed = 30f;
        }

        // Maxhealth is fixed at 100 and health is not clamped here, so the bar reads empty at 0 or
        // below.
        healthImage.fillAmount = health/Maxhealth;

    }
    private void OnCollisionEnter(Collision collision)
    {
        // The hit effect spawns for every collision, at the other object's position, before any
        // tag check.
        Destroy(Instantiate(isattackVfx, collision.gameObject.transform.position, gameObject.transform.rotation), 0.4f);
        if (collision.gameObject.tag == "emozidan")
        {
            // emozidan bullets cost 5 health and are destroyed; attackbox hits cost 2 and the box
            // remains.
            health -= 5f;
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.tag == "attackbox")
        {
            health -= 2f;
        }
    }
    public void Walkvfx()
    {
        // Spawns walk_1_vfx at walk_vfxTrans and removes it after 2 seconds.
        Destroy(Instantiate(walk_1_vfx, walk_vfxTrans.position, walk_vfxTrans.rotation), 2f);
    }
}
