/*
 * Drives the in-game HUD each frame. It shows the sun and score values pushed in by SunManager and
 * TemEnemy, and hides each card mask once enough sun is banked. It freezes time on victory, defeat
 * or pause. Other scripts reach it through the static Instance set in Awake, which runs before
 * SunManager's Start first writes the sun count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public Text SunNumText;
    public Text ScoreText;

    public GameObject Mask_XP;
    public GameObject Mask_WD;
    public GameObject Mask_SZ;
    [SerializeField]private JijiaJiashi jijiaJiashi;
    public GameObject Victory;
    public GameObject Defeat;
    public GameObject Pause;
    private bool pause = false;
    
    
    private void Awake()
    {
        Instance = this;

        // Paths are relative to this object. A missing child throws here and leaves the texts
        // unset.
        SunNumText = transform.Find("CardMenu/SunNumText").GetComponent<Text>();
        ScoreText = transform.Find("CardMenu/ScoreText").GetComponent<Text>();


    }
    // Start is called before the first frame update
    void Start()
    {
    }
    public void UpdateSunNum(int num){
        SunNumText.text = num.ToString();
    }
    
    public void UpdateScore(int num){
        ScoreText.text = num.ToString();
    }
        // 通过这个方法拿到Sun数量文字框的坐标
    public Vector3 GetSunNumTextPos(){
        return SunNumText.transform.position;
    }

    void Update()
    {
        // A mask is hidden once its cost is affordable: with 180 sun the 100 and 175 masks go away
        // and the 225 mask stays.
        if(SunManager.Instance.SunNum >= 225)
            Mask_XP.SetActive(false);
        else 
            Mask_XP.SetActive(true);

        if(SunManager.Instance.SunNum >= 100)
            Mask_WD.SetActive(false);
        else 
            Mask_WD.SetActive(true);

        if(SunManager.Instance.SunNum >= 175)
            Mask_SZ.SetActive(false);
        else 
            Mask_SZ.SetActive(true);
        // Reaching or passing 2024 clamps the score to exactly 2024 before the victory panel
        // shows.
        if(TemEnemy.Instance.Score >= 2024)
        {
            TemEnemy.Instance.Score = 2024;
            Victory.SetActive(true);
            Time.timeScale = 0;
        }
        if(jijiaJiashi.health <= 0)
        {
            Defeat.SetActive(true);
            Time.timeScale = 0;
        }
        if(Input.GetKeyDown(KeyCode.Escape)){
            if(!pause)
            {
                pause = true;
                Pause.SetActive(true);
            }
            else
            {
                pause = false;
                Pause.SetActive(false);
            }
                
        }
        // Holds time at 0 while paused; TimeManager brings it back after a resume.
        if(pause)
            Time.timeScale = 0;
    }
    public void ReGame()
    {
        SceneManager.LoadScene(0);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
