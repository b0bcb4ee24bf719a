using UnityEngine;

public class UICard : MonoBehaviour
{
    public static UICard Instance;

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing 8 enlarges the card to 1.05 and nothing here shrinks it back.
        if(Input.GetKeyDown(KeyCode.Alpha8))
        {
            transform.localScale = new Vector2(1.05f, 1.05f);
        }

    }
}
