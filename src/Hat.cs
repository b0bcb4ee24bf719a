/*
 * Keeps this object on the Player object's position every frame; Awake reads hatNum once from
 * WeaponHolder.instance.
 */
using UnityEngine;

public class Hat : MonoBehaviour
{
    private Transform playerTrans;
    private int hatNum;
    private void Awake()
    {
        hatNum = WeaponHolder.instance.HatNum;       
        playerTrans = GameObject.Find("Player").transform;
    }
    void Start()
    {
        
    }

    void Update()
    {
        this.transform.position = playerTrans.position;
    }

}
