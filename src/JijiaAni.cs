/*
 * Helpers for the mech's animators and effects: the Set…False methods clear flags on the upper and
 * lower body animators, and the others spawn short-lived effects, shells and missiles. Update
 * shows the Fire object only while the upper animator's IsDianju_2 flag is on and caches
 * ground-level positions of the muzzle and the miaozhun marker for Shot. Shot spends ammo and
 * restarts the reload timer on the linked JijiaJiashi, which raises flags of the same names from
 * player input.
 */
using Cinemachine;
using UnityEngine;

public class JijiaAni : MonoBehaviour
{
    [SerializeField]
    private JijiaJiashi jijiaJiashi;
    const string IS_DIANJU_2 = "IsDianju_2";
    const string IS_HUOJIANPAO = "IsHuojianpao";
    const string IS_SHENSUO = "IsShensuo";
    const string IS_DAODAN = "IsDaodan";
    const string IS_DAZHAO = "IsDazhao";
    public GameObject fire_vfx;
    public GameObject smoke_vfx;
    public Transform zidanTrans;
    public GameObject jijiaZidan;
    public float Speed = 4;
    public GameObject shensuo;
    public Transform shensuoTrans;
    public Animator animator_body_up;
    public Animator animator_body_down;
    Vector3 zidanPos;
    Vector3 miaozhunPos;
    public GameObject miaoZhun;
    public GameObject daodan;
    public Transform daodanTrans_l;
    public Transform daodanTrans_r;
    public GameObject dazhaoVfx;
    public GameObject dazhaoOpenVfx;
    public Transform dazhaoOpenVfxTrans;
    CinemachineImpulseSource MyImpulse;


    public GameObject Fire;
    void Start()
    {
        // Replaces any inspector value with the scene object named miaozhun; Update needs it to
        // exist.
        miaoZhun = GameObject.Find("miaozhun");
    }

    void Update()
    {
        // Both positions drop y to 0, so Shot measures only horizontal distance.
        zidanPos = new Vector3(zidanTrans.position.x, 0, zidanTrans.position.z);
        miaozhunPos = new Vector3(miaoZhun.transform.position.x, 0, miaoZhun.transform.position.z);
        if (animator_body_up.GetBool(IS_DIANJU_2) == true)
        {
            Fire.SetActive(true);
        }
        else
        {
            Fire.SetActive(false);
        }

    }
    public void SetHjpFalse()
    {
        animator_body_up.SetBool(IS_HUOJIANPAO, false);
    }
    public void SetDianjuTrue()
    {
        animator_body_up.SetBool(IS_DIANJU_2, true);
    }
    public void SetShensuoFalse()
    {
        animator_body_up.SetBool(IS_SHENSUO, false);
        animator_body_down.SetBool(IS_SHENSUO, false);
    }
    public void ShenSuo()
    {
        GameObject shensuoVfx = Instantiate(shensuo, shensuoTrans.position, shensuoTrans.rotation);
        shensuoVfx.transform.SetParent(shensuoTrans);
        // Parented to shensuoTrans so it moves with the mech, then removed after 0.4 seconds.
        Destroy(shensuoVfx, 0.4f);
    }
    public void SetDaodanFalse()
    {
        animator_body_down.SetBool(IS_DAODAN, false);
        animator_body_up.SetBool(IS_DAODAN, false);
    }
    public void Shot()
    {
        Destroy(Instantiate(fire_vfx, zidanTrans.position, zidanTrans.rotation), 1.0f);
        GameObject zi = Instantiate(jijiaZidan, zidanTrans.position, zidanTrans.rotation);
        // Launch speed grows with the horizontal gap to the aim marker as cached in the last
        // Update: Speed 4 and a 5-unit gap give 20 along the muzzle's forward.
        zi.GetComponent<Rigidbody>().velocity = zi.transform.forward * Speed * (miaozhunPos - zidanPos).magnitude;
        // paoCount is not checked here; JijiaJiashi raises the cannon flag only while it is above
        // 0.
        jijiaJiashi.paoCount -= 1;
        jijiaJiashi.paoCD = jijiaJiashi.paoMaxCD;
    }
    //坦克导弹
    public void Daodan()
    {
        // Each missile spawns at its launcher with x and y shifted by up to 0.2 units; z is
        // unchanged.
        Vector3 daodanPos_L = new Vector3(daodanTrans_l.position.x + Random.Range(-0.2f, 0.2f), daodanTrans_l.position.y + Random.Range(-0.2f, 0.2f), daodanTrans_l.position.z);
        Instantiate(daodan, daodanPos_L, daodanTrans_l.rotation);
        Vector3 daodanPos_R = new Vector3(daodanTrans_r.position.x + Random.Range(-0.2f, 0.2f), daodanTrans_r.position.y + Random.Range(-0.2f, 0.2f), daodanTrans_r.position.z);
        Instantiate(daodan, daodanPos_R, daodanTrans_r.rotation);
    }
    public void SetDazhaoFalse()
    {
        animator_body_down.SetBool(IS_DAZHAO, false);
        animator_body_up.SetBool(IS_DAZHAO, false);
    }
    public void DazhaoVfx()
    {
        // Placed at the mech's x and z just above the ground at y 0.04, and removed after 2.9
        // seconds.
        Vector3 dazhaoVfxPos = new Vector3(transform.position.x, 0.04f, transform.position.z);
        // Quaternion.Euler takes degrees, so this is a 1-degree turn about y.
        Quaternion dazhaoVfxRot = Quaternion.Euler(new Vector3(0, 1, 0));
        Destroy(Instantiate(dazhaoVfx, dazhaoVfxPos, dazhaoVfxRot), 2.9f);
    }

    public void DazhaoOpenVfx()
    {
        Destroy(Instantiate(dazhaoOpenVfx, dazhaoOpenVfxTrans.position, dazhaoOpenVfxTrans.rotation), 0.3f);
    }


}
