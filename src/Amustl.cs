/*
 * Snaps this object onto the trans transform's world position every frame.
 */
using UnityEngine;

public class Amustl : MonoBehaviour
{
    public Transform trans;

    void Start()
    {

    }

    void Update()
    {
        transform.position = trans.position;
    }
}
