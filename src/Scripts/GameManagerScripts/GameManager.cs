/*
 * Ends a run by taking the KillCheck total as the score, saving it as BestScore when it beats the
 * record, filling both labels, showing the death panel and playing a sound. The other methods load
 * build index 1 or 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject deathPanel;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI bestText;

    public KillCheck killCheck;
    public GameObject showScoreText;
    public AudioSource audioSource;
    public AudioClip soundClip;
    private int bestScore;

    public void ShowDeathPanel()
    {
        int finalScore = killCheck.killCounter;

        // GetInt defaults to 0, so the first positive score becomes the record.
        if (finalScore > PlayerPrefs.GetInt("BestScore", 0))
        {
            bestScore = finalScore;
            PlayerPrefs.SetInt("BestScore", bestScore); 
            PlayerPrefs.Save();
        }

        scoreText.text = "Счёт:" + finalScore; 
        bestText.text = "Рекорд:" + PlayerPrefs.GetInt("BestScore", 0);
 
        Debug.Log(PlayerPrefs.GetInt("BestScore"));
        deathPanel.SetActive(true);
        showScoreText.SetActive(false);
        audioSource.PlayOneShot(soundClip);
    }
    public void RestartGame()
    {
        SceneManager.LoadScene(1);
    }
    public void GoToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
