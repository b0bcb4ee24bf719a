/*
 * While J is held, this starts the attack animation at most once a second and spawns ymjnp at
 * ymPos if enough sun is banked: 1000 on an object tagged tank, 500 otherwise.
 */
using Cinemachine;
using UnityEngine;

public class YmjnpCreator : MonoBehaviour
{
    private float t = 0;
    private float jiange = 1f;
    public Animator animator;
    public GameObject ymjnp;
    public Transform ymPos;

    private const string IS_ATTACKING = "IsAttacking";
    void Update()
    {
        t += Time.deltaTime;
        if(Input.GetKey(KeyCode.J))
        {
            if(t > jiange)
            {
                animator.SetBool(IS_ATTACKING, true);
                if(gameObject.tag == "tank")
                {
                    if(SunManager.Instance.SunNum >= 1000)
                    {
                        SunManager.Instance.SunNum -= 1000;
                        Instantiate(ymjnp, ymPos.position, ymPos.rotation);
                    }
                    else
                        Debug.Log("NoSuns");
                }
                else
                {
                    if(SunManager.Instance.SunNum >= 500)
                    {
                        SunManager.Instance.SunNum -= 500;
                        Instantiate(ymjnp, ymPos.position, ymPos.rotation);
                    }
                    else
                        Debug.Log("NoSuns");
                }
                // Reset even when the sun check fails, so a failed attempt still waits the full
                // second. With 1200 sun, a tank shot leaves 200.
                t = 0;
            }
        }
        
    }
}
