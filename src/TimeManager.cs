using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public GameObject Camera_2;
    /// <summary>
    /// With 0.004, timeScale drops to 0.004 and fixedDeltaTime to 0.004 * 0.02 = 0.00008.
    /// </summary>
    public float slowdownFactor = 0.004f;
    public float slowdownLength = 0.8f;
    private void Update()
    {
        if(Input.GetKey(KeyCode.I))
        {
            Camera_2.SetActive(true);
        }
        else
        {
            Camera_2.SetActive(false);
        }
        // Holding L sets timeScale back to slowdownFactor on every frame, so the slowdown lasts
        // while the key is held.
        if(Input.GetKey(KeyCode.L))
        {
            DoSlowmotion();
        }
        // Recovers linearly in unscaled time. With slowdownLength 0.8, timeScale gains 1.25 per
        // real second, so it is back to 1 after about 0.8 s. fixedDeltaTime follows it back.
        Time.timeScale += (1f/slowdownLength) * Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
    public void DoSlowmotion()
    {
        Time.timeScale = slowdownFactor;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
}
