/*
 * A projectile or breakable object whose behaviour depends on its tag. Most tags are removed after
 * a time, bishi bursts on a timer, and wandou gets a flame look. youtong, rpg and flame shots
 * explode on contact. Spawners set desTime, Dam and dragRatio through the public setters; boom is
 * the burst prefab and the impulse source shakes the camera.
 */
using Cinemachine;
using UnityEngine;

public class Zidan : MonoBehaviour
{
    public static Zidan instance;
    public float desTime;
    private float t;
    private CinemachineImpulseSource MyImpulse;
    public GameObject boom;
    private Transform boomTrans;
    public int Dam;
    public int dragRatio;
    public bool isFlame = false;

    // Start is called before the first frame update
    void Awake()
    {
        instance = this;

    }
    void Start()
    {
        t = 0;
        MyImpulse = GetComponent<CinemachineImpulseSource>();
        boomTrans = gameObject.transform;
    }
    public void SetDesTime(float des){
        desTime = des;
    }

    // Update is called once per frame
    public Material wandou_flame;
    public Material miaobian_falme;
    void Update()
    {

        // Runs every frame once flagged. The renderer needs at least two material slots.
        if(gameObject.tag == "wandou" && isFlame)
        {
            transform.Find("Particle_wandou").gameObject.SetActive(false);
            transform.Find("Particle_flame").gameObject.SetActive(true);
            Material[] materials = GetComponent<MeshRenderer>().sharedMaterials;
            materials[0] = wandou_flame;
            materials[1] = miaobian_falme;
            GetComponent<MeshRenderer>().sharedMaterials = materials;
        }
        t += Time.deltaTime;
        if(gameObject != null)
            boomTrans = gameObject.transform;
        // With desTime 2, a bishi bursts when t reaches 2 and then t restarts.
        if(gameObject.tag == "bishi" && t >= desTime)
        {
            
            GameObject gameobjectBoom = Instantiate(boom, boomTrans.position, boomTrans.rotation);
            MyImpulse.GenerateImpulse();
            Destroy(gameobjectBoom, 0.1f);

            t = 0;
        }
        // Requested every frame with the same delay. With desTime left at 0, the object goes at
        // the end of its first frame. youtong objects stay until hit.
        if(gameObject.tag != "youtong")
        Destroy(gameObject, desTime);
    }
    public void setDam(int x){
        Dam = x;
    }
    public void setDragRatio(int x){
        dragRatio = x;
    }
    private void OnCollisionEnter(Collision collision) {
        if(gameObject.tag == "youtong")
        {
            // Any of these tags breaks a youtong object. Only the four tags in the inner check are
            // removed with it, so dao, rpg and bishiboom objects survive.
            if(collision.gameObject.tag == "zidan" || collision.gameObject.tag == "emozidan" || collision.gameObject.tag == "bishiboom" || collision.gameObject.tag == "dao" || collision.gameObject.tag == "rpg" || collision.gameObject.tag == "xpzidan" || collision.gameObject.tag == "wandou"){
                if(collision.gameObject.tag =="zidan" || collision.gameObject.tag == "emozidan" || collision.gameObject.tag == "xpzidan" || collision.gameObject.tag == "wandou")
                    Destroy(collision.gameObject);
                Destroy(gameObject);
                // Destroy is deferred to the end of the frame, so boomTrans and MyImpulse can
                // still be used here.
                GameObject gameobjectBoom = Instantiate(boom, boomTrans.position, boomTrans.rotation);
                MyImpulse.GenerateImpulse();
                Destroy(gameobjectBoom, 0.1f);
            }
        }
        if(gameObject.tag == "rpg" && collision.gameObject.tag != "Player"){
            Destroy(gameObject);
            GameObject gameobjectBoom = Instantiate(boom, boomTrans.position, boomTrans.rotation);
                MyImpulse.GenerateImpulse();
                Destroy(gameobjectBoom, 0.05f);
        }
        // The burst keeps its SphereCollider for only 0.1 s, so it touches things briefly while
        // the visual lasts 3 s.
        if(isFlame && collision.gameObject.tag != "Player"){
            Destroy(gameObject);
            GameObject gameobjectBoom = Instantiate(boom, boomTrans.position, boomTrans.rotation);
            Destroy(gameobjectBoom.GetComponent<SphereCollider>(), 0.1f);
            Destroy(gameobjectBoom, 3);
        }
    }
}
