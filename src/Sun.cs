/*
 * A collectible sun that falls until it is just below height 1 and removes itself 8 seconds after
 * its first Update. A player touching it adds 50 through SunManager, which refreshes the UI count,
 * and flies it toward that count's text before removal. Objects tagged jiangshi or emozidan remove
 * it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sun : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.transform.position.y >= 1)
            transform.Translate(Vector3.down * Time.deltaTime * 8f);
        Invoke("DestroySun", 8);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player"){
            SunManager.Instance.SunNum += 50;
            FlyAnimation(UIManager.Instance.GetSunNumTextPos());

        }
        if(collision.gameObject.tag == "jiangshi"||collision.gameObject.tag =="emozidan")
            DestroySun();


    }
    private void DestroySun(){
        Destroy(gameObject);
    }
    private void FlyAnimation(Vector3 Pos){
        StartCoroutine(DoFly(Pos));
    }
    private IEnumerator DoFly(Vector3 Pos){
        Vector3 direction = (Pos - transform.position).normalized;
        // Steps one unit every 0.01 s along a fixed direction until it is within one unit of the
        // target.
        while(Vector3.Distance(Pos, transform.position)>1){
            yield return new WaitForSeconds(0.01f);
            transform.Translate(direction);
        }
        DestroySun();
    }
}
