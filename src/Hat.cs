using UnityEngine;

public class Hat : MonoBehaviour
{
    private Transform HatTrans;
    private int Num;
    private void Awake()
    {
        // Reads WeaponHolder.instance, so that singleton must exist before this Awake runs.
        Num = WeaponHolder.instance.HatNum;       
        HatTrans = GameObject.Find("Player").transform;
    }
    void Start()
    {
        
    }

    void Update()
    {
        this.transform.position = HatTrans.position;
    }

}
