/*
 * Drives the tank the player is in. Each frame it mirrors the Players walking state into the
 * animator, the track material and the walk effect, places the aiming marker under the mouse, and
 * turns the turret toward it. Start finds the marker, camera and player parts by name and path, so
 * they must exist in the scene before Update runs. Pressing O leaves the tank: a replacement tank
 * is spawned in its place and the character is shown again.
 */
using UnityEngine;
using Cinemachine;

public class TankJiashi : MonoBehaviour
{
    /// <summary>
    /// While true, Update re-enables the virtual camera and the marker renderer every frame. Only
    /// the O-key exit clears it.
    /// </summary>
    public bool isJiashi = true;

    public Material lvdai_m;
    [SerializeField] private Players players;

    private Animator animator;
    private const string IS_WALKING = "IsWalking";
    private const string IS_ATTACKING = "IsAttacking";

    private GameObject cameraOpen;
    private GameObject player;
    private GameObject tank_up;
    public GameObject miaoZhun;
    public Transform zidanTrans;
    public float Speed = 4f;
    public GameObject tankZidan;
    private Vector3 zidanPos;
    private Vector3 miaozhunPos;



    public GameObject walk_1_vfx;
    public GameObject walk_2_vfx;
    public GameObject fire_vfx;
    public Transform walk_vfxTrans;


    public GameObject player_cha;
    public GameObject player_joint;
    public GameObject player_cha_tpos_xuetiao;

    public GameObject ymTank;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        miaoZhun = GameObject.Find("miaozhun");
        cameraOpen = GameObject.Find("VirtualCamera_yumi");


        player = GameObject.Find("Player");
        tank_up = player.transform.Find("tank_jiashi/up").gameObject;
        player_cha = player.transform.Find("cha_tpos/cha").gameObject;
        player_joint = player.transform.Find("cha_tpos/joint1").gameObject;
        player_cha_tpos_xuetiao= player.transform.Find("cha_tpos/Canvas/Xuetiao").gameObject;


        
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool(IS_WALKING, players.IsWalking());
        // Walking scrolls the track material at -0.6; standing sets it back to 0.
        if (players.IsWalking()){
            walk_2_vfx.SetActive(true);
            lvdai_m.SetFloat("_Speed",-0.6f);
        }
        else{
            walk_2_vfx.SetActive(false);
            lvdai_m.SetFloat("_Speed",0);
        }

        if(isJiashi){
            cameraOpen.GetComponent<CinemachineVirtualCamera>().enabled = true;
            miaoZhun.GetComponent<MeshRenderer>().enabled = true;
        }

        // Keeps the marker's current screen depth, so the mouse point converts to a world point at
        // that same distance from the camera.
        Vector3 miaozhunscreenZ = Camera.main.WorldToScreenPoint(miaoZhun.transform.position);
        Vector3 miaozhunscreenPos = new Vector3 (Input.mousePosition.x ,Input.mousePosition.y,miaozhunscreenZ.z);

        Vector3 miaozhunworldPos = Camera.main.ScreenToWorldPoint(miaozhunscreenPos);
        // The height is pinned at 0.09 so the marker stays on the ground.
        miaoZhun.transform.position = new Vector3(miaozhunworldPos.x, 0.09f,miaozhunworldPos.z);
        tank_up.transform.forward = (miaoZhun.transform.position - tank_up.transform.position).normalized;

        // Both points are flattened to y 0, so Shot measures only horizontal distance.
        zidanPos = new Vector3(zidanTrans.position.x, 0, zidanTrans.position.z);
        miaozhunPos = new Vector3(miaoZhun.transform.position.x,0,miaoZhun.transform.position.z);




        // Only Update sets the attack flag, and only SetAttack clears it.
        if (Input.GetMouseButton(0)){
            animator.SetBool(IS_ATTACKING, true);
        }

        if(isJiashi && Input.GetKeyDown(KeyCode.O)){
            isJiashi = false;
            // The exit steps end by deactivating this object, which stops Update.
            Instantiate(ymTank, transform.position,transform.rotation);
            

            player.transform.position = walk_vfxTrans.position;
            player_cha.SetActive(true);
            player_joint.SetActive(true);
            player_cha_tpos_xuetiao.SetActive(true);

            cameraOpen.GetComponent<CinemachineVirtualCamera>().enabled = false;
            miaoZhun.GetComponent<MeshRenderer>().enabled = false;
            Debug.Log(isJiashi);
            gameObject.SetActive(false);

        }





    }

    public void SetAttack(){
        animator.SetBool(IS_ATTACKING, false);
    }


    public void Shot(){
        Destroy(Instantiate(fire_vfx, zidanTrans.position, zidanTrans.rotation),1);
        GameObject obj = Instantiate(tankZidan, zidanTrans.position, zidanTrans.rotation);
        Rigidbody rb = obj.GetComponent<Rigidbody>();
        // Launch speed grows with the distance to the marker. For example, Speed 4 and a marker 5
        // units away give a velocity of 20 along the muzzle's forward direction.
        rb.velocity = obj.transform.forward * Speed * (miaozhunPos - zidanPos).magnitude;


    }

    public void Walkvfx(){
        // The footstep effect is removed after 2 seconds; the muzzle flash in Shot is removed
        // after 1 second.
        Destroy(Instantiate(walk_1_vfx,walk_vfxTrans.position,walk_vfxTrans.rotation),2);
    }

    
}
