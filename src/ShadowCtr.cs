/*
 * Sets this object's rotation once in Start, asking its LineRenderer's transform to look along
 * world up.
 */
using UnityEngine;

public class ShadowCtr : MonoBehaviour
{
    private LineRenderer line;
    private void Start()
    {
        //挂载进来
        line = this.gameObject.GetComponent<LineRenderer>();
        //修改轨迹的方向
        line.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0.5f, 0));
    }

    private void Update()
    {

    }

}
