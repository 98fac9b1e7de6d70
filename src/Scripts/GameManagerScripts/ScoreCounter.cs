/*
 * Keeps a score on this text object and shows it as a bare number. AddScore adds one and redraws
 * the label, and GetScore hands the value to DeathPanel.
 */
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

        UpdateScoreDisplay();
    }
    public void AddScore()
    {
        score++;
        scoreText.text = score.ToString();
    }
    void UpdateScoreDisplay()
    {

        scoreText.text = $"{score}";
    }

    public int GetScore()
    {
        return score;
    }

}
