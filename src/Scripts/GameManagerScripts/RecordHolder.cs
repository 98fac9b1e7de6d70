/*
 * Shows the saved best score at start, reading 0 when none is stored.
 */
using TMPro;
using UnityEngine;

public class RecordHolder : MonoBehaviour
{
    public TMP_Text bestScoreText;
    void Start()
    {
        bestScoreText.text = $"Рекорд: {PlayerPrefs.GetInt("BestScore")}";
    }
  
    void Update()
    {
        
    }
}
