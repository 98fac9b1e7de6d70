/*
 * Holds a kill counter and death-screen labels. ShowDeathPanel takes the ScoreCounter score, saves
 * it as BestScore in PlayerPrefs when it beats the stored record, writes score and record into the
 * labels, then shows the death panel and hides the in-game score.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeathPanel : MonoBehaviour
{
    public int killCounter = 0;
    public TextMeshProUGUI showKills;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI bestText;
    public TextMeshProUGUI finalScore;

    public ScoreCounter scoreCounter;
    public GameObject showScoreText;
    public GameObject deathPanel;
    private int bestScore;
    
    public void KillsPerGameCount()
    {
        // Replaces whatever scoreText was assigned with this object's own text component, and
        // later writes to scoreText go there too.
        scoreText = GetComponent<TextMeshProUGUI>();
        scoreText.text = killCounter.ToString();
    }
    void Update()
    {
        
    }
    public void AddKill()
    {
        killCounter++;
        scoreText.text = $"Убийств:{killCounter}";
    }
    public void ShowDeathText()
    {
        showKills.text = $"Убийств:{killCounter}";
    }
    public void ShowDeathPanel()
    {
        int finalScore = scoreCounter.GetScore();

        
        if (finalScore > PlayerPrefs.GetInt("BestScore", 0))
        {
            bestScore = finalScore;
            PlayerPrefs.SetInt("BestScore", bestScore);
            PlayerPrefs.Save();
        }

        scoreText.text = "Счёт: " + finalScore;
        bestText.text = "Рекорд: " + PlayerPrefs.GetInt("BestScore", 0);

        deathPanel.SetActive(true);
        showScoreText.SetActive(false);
    }

    
}
