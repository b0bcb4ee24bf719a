/*
 * Adds 0.5 to jijiaJiashi's dianjuCore on every collision this object enters.
 */
using UnityEngine;


public class DianjuScore : MonoBehaviour
{
    [SerializeField]
    private JijiaJiashi jijiaJiashi;
    private void OnCollisionEnter(Collision collision)
    {
        jijiaJiashi.dianjuCore += 0.5f;
    }
}
