using UnityEngine;

/// <summary>
/// Global sun counter. The last instance to run Awake becomes Instance.
/// </summary>
public class SunManager : MonoBehaviour
{

    // sun的单例
    public static SunManager Instance;

    private int sunNum = 0;
    // sun的计数
    public int SunNum{
        get{return sunNum;}
        // Every write also updates the UI, so UIManager.Instance must exist before any assignment.
        set{
            sunNum = value;
            UIManager.Instance.UpdateSunNum(sunNum);
        }
    }
    
    private void Awake() {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start and not in Awake, so that UIManager's Awake has already run.
        SunNum = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
