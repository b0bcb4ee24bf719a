/*
 * Handles the player's side of combat. Update keeps the health bar filled from playerHealth. While
 * playerAnimator.IsZhen() is true, the player blocks melee hits and projectiles; otherwise stacked
 * hats absorb hits before health is reduced. A block rolls RandomNum, which Update turns into one
 * of the four IsZhen flags; SetRandomNum restores the first. Hat pickups raise
 * WeaponHolder.instance.HatNum and stack hat objects in hats, which are shown only while weapon 8
 * is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaerManager : MonoBehaviour
{
    [SerializeField]
    private PlayerAnimator playerAnimator;
    /// <summary>
    /// 4 selects isZhen_1, and 0, 1 and 2 select isZhen_2 to isZhen_4. Update turns any other value
    /// above 2 into -1, which leaves the flags unchanged.
    /// </summary>
    private int RandomNum = 4;
    public Image Bar;
    public float maxHealth = 10f;
    public GameObject Pos;
    public float playerHealth;
    public GameObject Hat;
    public Transform HatPos;
    public List<GameObject> hats;
    public GameObject Hathudun;
    public Transform HathudunTrans;
    private bool isZhen_1;
    private bool isZhen_2;
    private bool isZhen_3;
    private bool isZhen_4;
    private Transform attackedTrans;

    public TimeManager timeManager;

    private bool gedang;
    private Vector3 attackedDir = Vector3.zero;
    public GameObject gedangEfx;
    public GameObject emoZidan;
    public GameObject Heart;
    public GameObject HeartBoom;
    float jituiSpeed = 8;
    float jituiSpeed_2 = 4;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (RandomNum != 4)
        {
            if (RandomNum > 2)
            {
                RandomNum = -1;
            }
        }
        if (RandomNum == 4)
        {
            isZhen_1 = true;
            isZhen_2 = false;
            isZhen_3 = false;
            isZhen_4 = false;
        }
        if (RandomNum == 0)
        {
            isZhen_1 = false;
            isZhen_2 = true;
            isZhen_3 = false;
            isZhen_4 = false;
        }
        if (RandomNum == 1)
        {
            isZhen_1 = false;
            isZhen_2 = false;
            isZhen_3 = true;
            isZhen_4 = false;
        }
        if (RandomNum == 2)
        {
            isZhen_1 = false;
            isZhen_2 = false;
            isZhen_3 = false;
            isZhen_4 = true;
        }
       
        BarFiller();

        int i = 0;
        // Every frame the stacked hat objects are shown while weapon slot 8 is selected and hidden
        // otherwise.
        if (WeaponHolder.instance.selectWeapon != 8)
        {
            for (i = 0; i < hats.Count; i++)
            {
                hats[i].SetActive(false);
            }
        }
        else
        {
            for (i = 0; i < hats.Count; i++)
            {
                hats[i].SetActive(true);
            }
        }

        if (gedang == true)
        {
            // Block knockback pushes the player away from the hitter and decays by 6 per unscaled
            // second. A push of 8 after a projectile block lasts about 1.3 seconds; a push of 4
            // after a melee block lasts about 0.7.
            if (jituiSpeed > 0)
            {
                transform.position += -attackedDir * Time.unscaledDeltaTime * jituiSpeed;
                jituiSpeed -= 6*Time.unscaledDeltaTime;
            }
            else
            {
                gedang = false;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Checked before the block test, so nantongdanmu reveals Heart and is consumed whether or
        // not the player is blocking.
        if (collision.gameObject.tag == "nantongdanmu")
        {
            Heart.SetActive(true);
            GameObject heartBoom = Instantiate(HeartBoom, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
            Destroy(heartBoom, 2);
            Destroy(collision.gameObject);
        }
            /////格挡
            if (playerAnimator.IsZhen())
        {
            // danmu counts only when blocked; the non-blocking branch handles just attackbox,
            // emozidan and bishiboom.
            if (collision.gameObject.tag == "attackbox" ||
                collision.gameObject.tag == "emozidan" ||
                collision.gameObject.tag == "bishiboom" ||
                collision.gameObject.tag == "danmu")
            {
                attackedTrans = collision.gameObject.transform;
                Vector3 dir = new Vector3(attackedTrans.position.x - transform.position.x, 0, attackedTrans.position.z - transform.position.z).normalized;
                transform.forward = dir;
                // Integer Range with bounds 0 and 2 returns 0 or 1, so a block selects isZhen_2 or
                // isZhen_3 on the next Update.
                RandomNum = UnityEngine.Random.Range(0, 2);
                Debug.Log(RandomNum);
                gedang = true;
                attackedDir = dir;
                GetComponent<AudioSource>().Play();
                if (collision.gameObject.tag == "emozidan" || collision.gameObject.tag == "danmu")
                {
                    jituiSpeed = 8;
                    GameObject gedangEfx_1 = Instantiate(gedangEfx, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
                    Destroy(gedangEfx_1, 0.3f);

                    // The blocked projectile is replaced by a new emoZidan at the same pose, sent
                    // backwards along its forward axis at 30 units per second. The original is
                    // then destroyed.
                    GameObject emozidans = Instantiate(emoZidan, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
                    emozidans.GetComponent<Rigidbody>().velocity = emozidans.transform.forward * -30;
                    Destroy(collision.gameObject);
                }
                else
                {
                    jituiSpeed = jituiSpeed_2;
                    GameObject gedangEfx_1 = Instantiate(gedangEfx, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
                    Destroy(gedangEfx_1, 0.3f);
                }
            }
        }
        else
        {
            if (collision.gameObject.tag == "attackbox")
            {
                // A hat absorbs the hit, and if any remain, the top object in hats is destroyed.
                // Example: HatNum 3 becomes 2 and one object goes; HatNum 1 becomes 0 and none
                // goes. Without hats the hit costs 2 health.
                if (WeaponHolder.instance.HatNum > 0)
                {
                    WeaponHolder.instance.HatNum--;
                    if (WeaponHolder.instance.HatNum > 0)
                    {
                        GameObject hat01;
                        hat01 = hats[hats.Count - 1];
                        hats.Remove(hats[hats.Count - 1]);
                        Destroy(hat01);
                    }
                    GameObject efx = Instantiate(Hathudun, HathudunTrans.position, HathudunTrans.rotation);
                    efx.transform.SetParent(HathudunTrans);
                }
                else
                {
                    TakeDamage(2);
                }
            }

            if (collision.gameObject.tag == "emozidan")
            {
                if (WeaponHolder.instance.HatNum > 0)
                {
                    WeaponHolder.instance.HatNum--;
                    if (WeaponHolder.instance.HatNum > 0)
                    {
                        GameObject hat01;
                        hat01 = hats[hats.Count - 1];
                        hats.Remove(hats[hats.Count - 1]);
                        Destroy(hat01);
                    }
                    GameObject efx = Instantiate(Hathudun, HathudunTrans.position, HathudunTrans.rotation);
                    efx.transform.SetParent(HathudunTrans);
                }
                else
                {
                    TakeDamage(3);
                }
                // Projectiles are destroyed whether a hat absorbed them or 3 health was lost;
                // bishiboom hits cost 10 and are left in place.
                Destroy(collision.gameObject);
            }

            if (collision.gameObject.tag == "bishiboom")
            {
                if (WeaponHolder.instance.HatNum > 0)
                {
                    WeaponHolder.instance.HatNum--;
                    if (WeaponHolder.instance.HatNum > 0)
                    {
                        GameObject hat01;
                        hat01 = hats[hats.Count - 1];
                        hats.Remove(hats[hats.Count - 1]);
                        Destroy(hat01);
                    }
                    GameObject efx = Instantiate(Hathudun, HathudunTrans.position, HathudunTrans.rotation);
                    efx.transform.SetParent(HathudunTrans);
                }
                else
                {
                    TakeDamage(10);
                }
            }
        }
        // Pickups are handled in both blocking states. The first hat only raises HatNum. Each
        // later one is parented to HatPos and raised (hats.Count + 1) units, so with two hats
        // listed the new one sits 3 units up.
        if (collision.gameObject.tag == "hat")
            {
            WeaponHolder.instance.HatNum++;
            if (WeaponHolder.instance.HatNum > 1)
            {
                
                GameObject hat01 = Instantiate(Hat, HatPos.position, HatPos.rotation);
                hat01.transform.SetParent(HatPos);
                hat01.transform.position = hat01.transform.position + (hats.Count + 1) * Vector3.up;
                hats.Add(hat01);
            }
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// No lower bound is applied; the bar shows the new value on the next Update.
    /// </summary>
    public void TakeDamage(float amount)
    {
        playerHealth -= amount;
    }

    public void BarFiller()
    {
        // With maxHealth 10 and playerHealth 7 the bar is filled to 0.7.
        Bar.fillAmount = playerHealth / maxHealth;
    }

    /// <summary>
    /// Restores the block choice to its initial 4, which selects isZhen_1 on the next Update.
    /// </summary>
    public void SetRandomNum()
    {
       
       RandomNum = 4;
    }
    public bool IsZhen_1()
    {
        return isZhen_1;
    }
    public bool IsZhen_2()
    {
        return isZhen_2;
    }
    public bool IsZhen_3()
    {
        return isZhen_3;
    }
    public bool IsZhen_4()
    {
        return isZhen_4;
    }
}
