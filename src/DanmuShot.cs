/*
 * Shooter that turns toward the object named Player each frame and, whenever timer t passes
 * jiange, launches one of six bullet prefabs picked at random at speed 25 along its facing. Start
 * schedules a single Ntdanmu shot 14 or 15 seconds later, which sets isNantong and ends the
 * ordinary shots. After each ordinary shot the interval jiange drifts by a random whole amount.
 */
using UnityEngine;

public class DanmuShot : MonoBehaviour
{
    public GameObject player;
    //子弹
    public GameObject danmu_1;
    public GameObject danmu_2;
    public GameObject danmu_3;
    public GameObject danmu_4;
    public GameObject danmu_5;
    public GameObject danmu_6;
    //南通子弹
    public GameObject Ntdanmu;
    //当前子弹
    int num;
    //间隔
    public float spawnTime = 5;
    float jiange = 5;

    public GameObject Body;

    bool isNantong;

    float t = 0;

    void Start()
    {  
        player = GameObject.Find("Player");
        // Integer Random.Range excludes its max, so this adds -2, -1, 0 or 1, making the first
        // interval 3 to 6 seconds.
        jiange += Random.Range(-2, 2); 
        // The integer range gives -1 or 0, so the special shot comes 14 or 15 seconds after Start.
        Invoke("NantongSpawn", 15 + Random.Range(-1, 1));
    }


    void Update()
    {
        //通过随机数来选择敌人射击时生成的子弹
        t += Time.deltaTime;
        // Redrawn every frame from 1 to 6 (7 is excluded); DanmuSpawn uses the value drawn in the
        // frame it runs.
        num = UnityEngine.Random.Range(1, 7);
        //弹幕面向玩家
        transform.forward = (player.transform.position - transform.position).normalized;

        // After the special shot sets isNantong, this enemy never fires ordinary bullets again.
        if (isNantong == false && t > jiange)
        {
            DanmuSpawn();
            // The timer restarts only after a shot, so the gap between shots is the jiange value
            // current at that time.
            t = 0;
        }  
    }
    //发射弹幕
    private void DanmuSpawn()
    {
        if (num == 1)
        {
            GameObject d1 = Instantiate(danmu_1, transform.position, transform.rotation);
            d1.GetComponent<Rigidbody>().velocity = d1.transform.forward * 25f; 
        }
        if (num == 2)
        {
            GameObject d2 = Instantiate(danmu_2, transform.position, transform.rotation);
            d2.GetComponent<Rigidbody>().velocity = d2.transform.forward * 25f;
        }
        if (num == 3)
        {
            GameObject d3 = Instantiate(danmu_3, transform.position, transform.rotation);
            d3.GetComponent<Rigidbody>().velocity = d3.transform.forward * 25f;
        }
        if (num == 4)
        {
            GameObject d4 = Instantiate(danmu_4, transform.position, transform.rotation);
            d4.GetComponent<Rigidbody>().velocity = d4.transform.forward * 25f;
        }
        if (num == 5)
        {
            GameObject d5 = Instantiate(danmu_5, transform.position, transform.rotation);
            d5.GetComponent<Rigidbody>().velocity = d5.transform.forward * 25f;
        }
        if (num == 6)
        {
            GameObject d6 = Instantiate(danmu_6, transform.position, transform.rotation);
            d6.GetComponent<Rigidbody>().velocity = d6.transform.forward * 25f;
        }
        //弹幕间隔<2，间隔+1，否则间隔加上一个数值
        if (jiange < 2)
        {
            // jiange stays a whole number and never drops below 0: from 2 a draw of -2 gives 0,
            // then the next shots step it to 1 and 2.
            jiange++;
        }
        else
        {
            jiange += Random.Range(-2, 2);
        }
    }
    //特殊弹幕
    private void NantongSpawn()
    {
        // Fired along the current facing, which Update keeps pointed at the player.
        GameObject nt = Instantiate(Ntdanmu, transform.position, transform.rotation);
        nt.GetComponent<Rigidbody>().velocity = nt.transform.forward * 25f;
        isNantong = true;
    }
}
