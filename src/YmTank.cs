/*
 * A pickup that puts the player into tank mode. Start looks up Player and its tank, body, joint
 * and health bar children by name and path, so they must exist at that point. Pressing K while the
 * player is in the trigger sets the driving flag and aligns the player with the pickup. It then
 * swaps the body for the tank and removes the pickup.
 */
using UnityEngine;

public class YmTank : MonoBehaviour
{
    public GameObject player;
    public GameObject playerMesh;
    public GameObject playerTank;
    public GameObject player_cha;
    public GameObject player_joint;
    public GameObject player_cha_tpos_xuetiao;
    [SerializeField] private TankJiashi tankJiashi;
    void Start()
    {


        player = GameObject.Find("Player");
        playerTank = player.transform.Find("tank_jiashi").gameObject;
        player_cha = player.transform.Find("cha_tpos/cha").gameObject;
        player_joint = player.transform.Find("cha_tpos/joint1").gameObject;
        player_cha_tpos_xuetiao = player.transform.Find("cha_tpos/Canvas/Xuetiao").gameObject;
    }

    private void OnTriggerStay(Collider collider)
    {
        if(collider.gameObject.tag == "Player")
        {
            if(Input.GetKeyDown(KeyCode.K))
            {
                tankJiashi.isJiashi = true;
                Debug.Log(tankJiashi.isJiashi);
                player.transform.forward = transform.forward;
                // Only x and z move; the player keeps its own height.
                player.transform.position = new Vector3(transform.position.x, player.transform.position.y, transform.position.z);
                player_cha.SetActive(false);
                player_joint.SetActive(false);
                player_cha_tpos_xuetiao.SetActive(false);
                playerTank.SetActive(true);
                Destroy(gameObject);
            }
        }
    }
    private void Update() {
    
    }
}
