/*
 * Grows this object's scale by 20 per second on every axis until DestroyHat removes it.
 */
using UnityEngine;

public class hatdes : MonoBehaviour
{
    private void Update()
    {
        gameObject.transform.localScale += Vector3.one * Time.deltaTime * 20f;
    }
    public void DestroyHat()
    {
        Destroy(gameObject);
    }
}
