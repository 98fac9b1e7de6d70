using TMPro;
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    private int score = 0;
    private TextMeshProUGUI scoreText;
    void Start()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
        scoreText.text = "0";

        UpdateKillsDisplay();
    }
    public void AddScore()
    {
        score++;
        scoreText.text = score.ToString();
    }
    void UpdateKillsDisplay()
    {

        scoreText.text = $"{score}";
    }

    public int GetScore()
    {
        return score;
    }

}
