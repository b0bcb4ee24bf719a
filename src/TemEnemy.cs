/*
 * Holds the shared score. Assigning Score stores it and pushes the value to UIManager, which caps
 * the score at 2024 and shows victory there.
 */
using System.Collections.Generic;
using UnityEngine;

public class TemEnemy : MonoBehaviour
{
    public List<GameObject> jiangshi;

    public int jiangshiCount;
    
    public static TemEnemy Instance;
    private int score;

    public int Score{
        get{return score;}
        set{
            score = value;
            UIManager.Instance.UpdateScore(score);
        }
    }
    
    private void Awake()
    {
        Instance = this;

    }
    private void Update()
    {
        
    }
}
