/*
 * Keeps at most one child of this object active as the current weapon, chosen by scroll wheel or
 * number keys, and drives the sword attack animation while slot 3 is held. Each frame Update
 * records the slot it started with and applies input. It calls SelectWeapon only if the index
 * changed. Slot 8 costs 100 sun the first time it is reached and is free after that; HatNum
 * decides which of two objects it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponHolder : MonoBehaviour
{
    public Image image;

    public GameObject dao;
    public Animator animator;
    private const string IS_ATTACKING = "IsAttacking";
    private const string QIEDAO = "QieDao";
    /// <summary>
    /// Seconds since the last sword swing, compared against jiange.
    /// </summary>
    private float t = 0;
    [SerializeField] private PlayerAnimator playerAnimator;
    public float jiange;
    /// <summary>
    /// Set once slot 8 has been paid for, so later selections skip the 100 sun charge.
    /// </summary>
    public bool WdTrue;

    public int selectWeapon = 0;

    private bool isDaoing = false;
    private bool isRenging = false;

    public static WeaponHolder instance;

    private int hatNum = 0;

    public int HatNum
    {
        get { return hatNum; }
        set
        {
            hatNum = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

        SelectWeapon();
    }
    private void Awake()
    {
        HatNum = 0;
        instance = this;
        WdTrue = false;
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        int previousSelectWeapon = selectWeapon;
        // Uses the slot chosen in earlier frames, so the sword object follows a new selection one
        // frame late.
        if (selectWeapon!=3)
        {
            dao.SetActive(false);
            isDaoing = false;
        }
        else
        {
            dao.SetActive(true);
            isDaoing = true;
            if(Input.GetKey(KeyCode.J))
            {
                
                // Limits swings to one per jiange seconds: with jiange 0.5, holding J starts a
                // swing at most twice a second.
                if(t > jiange)
                {
                    animator.SetBool(QIEDAO,false);
                    animator.SetBool(IS_ATTACKING, true);
                    t = 0;
                }
            }
            else
            {
                animator.SetBool(IS_ATTACKING, false);    
            }
        }
        if(Input.GetAxis("Mouse ScrollWheel")>0f)
        {
            // Wraps around the children. Scrolling up past the last child returns to slot 0, and
            // scrolling down from 0 goes to the last child.
            if(selectWeapon >= transform.childCount-1){
                selectWeapon = 0;
            }
            else
            {
                selectWeapon++;
            }
            
        }
        if(Input.GetAxis("Mouse ScrollWheel")<0f)
        {
            if(selectWeapon <= 0)
            {
                selectWeapon = transform.childCount-1;
            }
            else
            {
                selectWeapon--;
            }
        }
        // Slots 4, 5 and 7 upward count as ranged; slot 6 does not. This runs before the number
        // keys, so a key press shows up in IsRenging a frame later.
        if(selectWeapon >= 4 && selectWeapon != 6)
        {
            isRenging = true;
        }
        else isRenging = false;
        
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            selectWeapon = 0;

        }
        // Each key only selects a slot that exists among the children, so key 5 does nothing when
        // there are four weapons.
        if (Input.GetKeyDown(KeyCode.Alpha2) && transform.childCount >= 2)
        {
            selectWeapon = 1;


        }
        if (Input.GetKeyDown(KeyCode.Alpha3) && transform.childCount >= 3)
        {
            selectWeapon = 2;

        }
        if (Input.GetKeyDown(KeyCode.Alpha4) && transform.childCount >= 4)
        {
            selectWeapon = 3;

        }
        if (Input.GetKeyDown(KeyCode.Alpha5) && transform.childCount >= 5)
        {
            selectWeapon = 4;


        }
        if (Input.GetKeyDown(KeyCode.Alpha6) && transform.childCount >= 6)
        {
            selectWeapon = 5;

        }
        if (Input.GetKeyDown(KeyCode.Alpha7) && transform.childCount >= 7)
        {
            selectWeapon = 6;

        }
        if (Input.GetKeyDown(KeyCode.Alpha8) && transform.childCount >= 8)
        {
            selectWeapon = 7;

        }
        if (Input.GetKeyDown(KeyCode.Alpha9) && transform.childCount >= 9)
        {
            // With 150 sun the first press leaves 50 and sets WdTrue. The check below then sees
            // WdTrue and charges nothing more.
            if (SunManager.Instance.SunNum >= 100 || WdTrue)
            {
                if (!WdTrue)
                {
                    SunManager.Instance.SunNum -= 100;
                    WdTrue = true;
                }
                selectWeapon = 8;
                if (HatNum > 0)
                {
                    jqss.SetActive(true);
                    wdss.SetActive(false);
                }
                else
                {
                    jqss.SetActive(false);
                    wdss.SetActive(true);
                }
            }
        }
        // Also charges when slot 8 is reached by scrolling. Without 100 sun and without ownership,
        // it falls through to slot 9, or to slot 7 when the wheel came down from 9.
        if (selectWeapon == 8)
        {
            if (SunManager.Instance.SunNum >= 100 || WdTrue)
            {
                if (!WdTrue)
                {
                    SunManager.Instance.SunNum -= 100;
                    WdTrue = true;
                }
                if (HatNum > 0)
                {
                    jqss.SetActive(true);
                    wdss.SetActive(false);
                }
                else
                {
                    jqss.SetActive(false);
                    wdss.SetActive(true);
                }
            }
            else selectWeapon = previousSelectWeapon == 9 ? 7 : 9;
        }
        if (Input.GetKeyDown(KeyCode.Alpha0) && transform.childCount >= 10)
        {
            selectWeapon = 9;

        }
        // Reapplying only on change avoids toggling every child each frame.
        if (previousSelectWeapon != selectWeapon)
        {
            SelectWeapon();
        }
    }
    
       


    public GameObject wdss;
    public GameObject jqss;
    void SelectWeapon()
    {
        // Activates the child whose order under this transform matches selectWeapon and
        // deactivates the others. An index past the last child leaves none active.
        int i = 0;
        foreach(Transform weapon in transform)
        {
            if(i == selectWeapon)
            {
                weapon.gameObject.SetActive(true);
            }
            else 
            {
                weapon.gameObject.SetActive(false);
            }
                
            i++;
            Debug.Log(selectWeapon);
        }
    }
    public bool IsDaoing(){
        return isDaoing;
    }
    public bool IsRenging(){
        return isRenging;
    }
}
