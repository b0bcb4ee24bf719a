/*
 * A ground-target strike operated from inside its trigger. K toggles aiming, which shows the
 * marker and its virtual camera while the marker follows the mouse. Holding the left button fires,
 * starting the attack animation and a 10 second reload tracked by t. Shot drops a yumiZidan from
 * height 30 above the marker and hides the aniYumi mesh until the reload ends.
 */
using Cinemachine;
using UnityEngine;

public class Yumi : MonoBehaviour
{
    public GameObject cameraOpen;
    public GameObject miaoZhun;
    public bool miaoZhunOpen = false;
    public Animator animator;
    private const string ATTACK = "Attack";
    public GameObject aniYumi;
    public GameObject yumiZidan;
    private Transform trans;
    /// <summary>
    /// Starts just above jiange, so the weapon is ready on the first frame.
    /// </summary>
    private float t = 10.1f;
    private float jiange = 10;

    private bool ismiaoZhun = false;
    private bool haveYumi = true;
    /// <summary>
    /// Both lookups by scene object name replace any inspector values.
    /// </summary>
    private void Awake() {
        cameraOpen = GameObject.Find("VirtualCamera_yumi");
        miaoZhun = GameObject.Find("miaozhun");

    }
    private void OnTriggerStay(Collider collision) {
        if(haveYumi)
        {
            if(collision.gameObject.tag == "Player")
            {
                if(!miaoZhunOpen)
                {
                    if(Input.GetKeyDown(KeyCode.K))
                    {
                        miaoZhunOpen = true;
                        ismiaoZhun = true;
                        Debug.Log(miaoZhunOpen);
                    }
                }
                else{
                    if(Input.GetKeyDown(KeyCode.K))
                    {
                        miaoZhunOpen = false;
                        Debug.Log(miaoZhunOpen);
                        return;
                    }
                    

                    if(Input.GetMouseButton(0))
                    {

                        // Stopping the tracking freezes the marker, so the position Shot later
                        // reads through trans is where the marker was when fired.
                        ismiaoZhun = false;
                        miaoZhunOpen = false;
                        t = 0;
                        animator.SetBool(ATTACK, true);
                        trans = miaoZhun.transform;
                    }
                }
            }
        }
        else 
            {
                Debug.Log("没有玉米！！");
                Debug.Log(haveYumi);
            }
    }
    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "emozidan")
            Destroy(collision.gameObject);
    }
    void Update()
    {
        t += Time.deltaTime;
        // Recomputed every frame from t, so firing (t = 0) blocks the trigger actions for the next
        // 10 seconds.
        if(t > jiange)
        {
            haveYumi = true;
            aniYumi.GetComponent<SkinnedMeshRenderer>().enabled = true;
        }
        else
            haveYumi = false;
        // 获取当前鼠标位置两个参数的z轴距离,注意
        if(ismiaoZhun)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(miaoZhun.transform.position); 
            // 计算当前鼠标屏幕坐标的三参数向量
            Vector3 curMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z);
            // 将鼠标屏幕坐标转换为世界坐标
            Vector3 newPos = Camera.main.ScreenToWorldPoint(curMousePos);
            // The height is fixed so the marker stays on the ground plane whatever the mouse
            // depth.
            miaoZhun.transform.position = new Vector3(newPos.x, 0.09f, newPos.z);
        }
        if(miaoZhunOpen)
        {
            miaoZhun.GetComponent<MeshRenderer>().enabled = true;
            cameraOpen.GetComponent<CinemachineVirtualCamera>().enabled = true;
        }
        else
        {
            miaoZhun.GetComponent<MeshRenderer>().enabled = false;
            cameraOpen.GetComponent<CinemachineVirtualCamera>().enabled = false;
        }
        
    }
    public void SetAttack()
    {
        animator.SetBool(ATTACK, false);
    }
    public void Shot()
    {
        // Needs trans, which is only set when a shot is fired from OnTriggerStay.
        Instantiate(yumiZidan, new Vector3(trans.position.x, 30, trans.position.z), trans.rotation);
        aniYumi.GetComponent<SkinnedMeshRenderer>().enabled = false;
    }
}
