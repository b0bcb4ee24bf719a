/*
 * Player weapon fired by holding J: Update advances timer t, and once t exceeds jiange it spawns
 * zidanCount zidan prefabs at zidanPos and resets t. The object's tag picks the branch: jqss first
 * spins the jiqiang barrel up before firing, xiangpu and huojushuzhuang pay 225 or 175 suns from
 * SunManager per volley, and other tags set each bullet's Zidan drag, mass, damage, spread, speed
 * and lifetime. Outside jqss, firing raises the IsAttacking animator flag and releasing J clears
 * it; SetAttack clears the wandousheshou fire flag on WdAni.
 */
using System;
using UnityEngine;

public class Gun : MonoBehaviour
{
    const string ATTACK = "attack";
    public GameObject zidan;
    public Animator animator;
    const string IS_ATTACKING = "IsAttacking";
    public float jiange;
    float angleSpeed;
    public GameObject jiqiang;
    public float speed;
    public float t;
    public Transform zidanPos;
    public int zidanCount;
    public float pianyi;
    public int Dam;
    public float jitui;
    //阻力
    public int dragRatio = 10;
    //持续时间
    public float desTime;
    //往谱异常开火动画
    public Animator WdAni;

    private GameObject player;
    private void Awake()
    {
        player = GameObject.Find("Player");
    }
    void Start()
    {
        
    }

    void Update()
    {
        // t keeps counting while J is up, so after a pause the next volley can come on the first
        // frame the key is held again.
        t += Time.deltaTime;

        if (this.gameObject.tag == "jqss")       //加农
        {
            if (Input.GetKey(KeyCode.J))
            {
                //转速
                if (angleSpeed < 30)
                {
                    // Spin ramps by 1 per frame held; fire starts only once it has reached 30, so
                    // from rest the first volley needs 31 frames of holding J.
                    angleSpeed = angleSpeed + 1;
                }
                else if (t > jiange)
                {
                    //生成子弹
                    for (int i = 0; i < zidanCount; i++)
                    {
                        GameObject zi = Instantiate(zidan, zidanPos.position, zidanPos.rotation);
                        // Zidan.instance is a shared static; once its isFlame is set, Dam becomes
                        // 8 for this and every later volley, as nothing restores it.
                        if (Zidan.instance.isFlame)
                        {
                            Dam = 8;
                        }
                        //改变子弹阻力、质量和方向
                        zi.GetComponent<Zidan>().setDragRatio(dragRatio);
                        zi.GetComponent<Rigidbody>().mass = jitui;
                        zi.GetComponent<Zidan>().setDam(Dam);
                        // Spread: turns the bullet by a random angle within ±pianyi degrees about
                        // an axis taken from this gun's up vector.
                        zi.transform.Rotate(this.transform.up, UnityEngine.Random.Range(-pianyi, pianyi));
                        // Random.value lies in 0..1, so launch speed falls between 1x and 2x
                        // speed; speed 10 gives 10 to 20.
                        zi.GetComponent<Rigidbody>().velocity = zi.transform.forward * speed * (UnityEngine.Random.value + 1);
                        //设置子弹持续时间
                        zi.GetComponent<Zidan>().SetDesTime(desTime);
                    }
                    t = 0;
                }
            }
            else
            {
                if (angleSpeed > 0)
                {
                    // Releasing J bleeds spin off by 1 per frame, so pressing again soon reaches
                    // firing spin in fewer frames.
                    angleSpeed = angleSpeed - 1;
                }
            }
            // The barrel turns about local z by twice angleSpeed degrees per frame, not scaled by
            // Time.deltaTime: at full spin 30 that is 60 degrees a frame.
            Vector3 jiqiangAngle = jiqiang.transform.localEulerAngles;
            jiqiangAngle.z = jiqiangAngle.z + angleSpeed * 2.0f;
            jiqiang.transform.localEulerAngles = jiqiangAngle;
        }
        else
        {
            if (Input.GetKey(KeyCode.J))
            {
                //时间大于间隔就开火
                if (t > jiange)
                {
                    // Raised whenever a volley is due, even if the sun check below then fails.
                    animator.SetBool(IS_ATTACKING, true);
                    if (this.gameObject.tag == "xiangpu")       //向谱VIP专属开火 
                    {
                        // A volley costs 225 suns at once; with fewer, nothing spawns but t is
                        // still reset, so the next try waits another jiange.
                        if (SunManager.Instance.SunNum >= 225)
                        {
                            SunManager.Instance.SunNum -= 225;
                            //生成子弹
                            for (int i = 0; i < zidanCount; i++)
                            {
                                // These bullets keep their prefab settings; no drag, damage or
                                // velocity is applied here.
                                Instantiate(zidan, zidanPos.position, zidanPos.rotation);
                            }
                        }
                        else
                        {
                            Debug.Log("NoSuns");
                        }
                    }
                    else if (this.gameObject.tag == "huojushuzhuang")  //火炬树桩阳光开火消耗
                    {
                        // Same rule as above with a cost of 175 suns per volley.
                        if (SunManager.Instance.SunNum >= 175)
                        {
                            SunManager.Instance.SunNum -= 175;
                            //生成子弹
                            for (int i = 0; i < zidanCount; i++)
                            {
                                Instantiate(zidan, zidanPos.position, zidanPos.rotation);
                            }
                        }
                        else
                        {
                            Debug.Log("NoSuns");
                        }
                    }
                    else
                    {
                        if (this.gameObject.tag == "wandousheshou")       //往谱射手特殊开火动画
                        {
                            WdAni.SetBool(ATTACK, true);
                        }
                        //生成子弹
                        for (int i = 0; i < zidanCount; i++)
                        {
                            GameObject zi = Instantiate(zidan, zidanPos.position, zidanPos.rotation);
                            //如果有火子弹了就把伤害改成8
                            if (Zidan.instance.isFlame)
                            {
                                Dam = 8;
                            }
                            // fangzhi bullets skip this setup and keep prefab values; xiangpu is
                            // handled earlier and never reaches this branch.
                            if (this.gameObject.tag != "fangzhi" && this.gameObject.tag != "xiangpu")
                            {
                                //改变阻力质量和方向
                                zi.GetComponent<Zidan>().setDragRatio(dragRatio);
                                zi.GetComponent<Rigidbody>().mass = jitui;
                                zi.GetComponent<Zidan>().setDam(Dam);
                                zi.transform.Rotate(this.transform.up, UnityEngine.Random.Range(-pianyi, pianyi));
                                zi.GetComponent<Rigidbody>().velocity = zi.transform.forward * speed * (UnityEngine.Random.value + 1);
                                //改变持续时间
                                zi.GetComponent<Zidan>().SetDesTime(desTime);
                            }
                        }
                    }

                    //恢复t参数
                    t = 0.0f;
                }
                
            }
            else
            {
                // Only this branch clears IsAttacking; the jqss branch never touches the animator.
                animator.SetBool(IS_ATTACKING, false);
            }
               
        }
        
    }
    //往谱停止开火动画
    public void SetAttack()
    {
        WdAni.SetBool(ATTACK, false);
    }
    /// <summary>
    /// Returns the lifetime that the configuring branches also pass to each bullet through
    /// SetDesTime.
    /// </summary>
    public float DesTime()
    {
        return desTime;
    }
}
