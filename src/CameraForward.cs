/*
 * Re-places this object every frame at players' position plus an offset: (-10, 17, 0) when its own
 * tag is PVZmenu, otherwise (0, 10, 0) straight above.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraForward : MonoBehaviour
{
    public GameObject players;
    void Start()
    {
    }

    void Update()
    {
        if (this.gameObject.tag == "PVZmenu") 
        {
            this.gameObject.transform.position = players.transform.position + new Vector3(-10, 17, 0);

        }
        else 
        {
            this.gameObject.transform.position = players.transform.position + new Vector3(0, 10, 0);
        }
    }
}
