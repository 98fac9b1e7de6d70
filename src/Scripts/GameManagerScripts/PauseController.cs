/*
 * Q opens the settings canvas and hides the HUD and pause menu. Pressing Q again hides the canvas
 * and settings panel and brings both back. TogglePause flips the time scale between 0 and 1.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    private bool isPaused;
    public GameObject settingsCanvas;
    public GameObject HUDCanvas;
    public GameObject settingsPanel;
    public GameObject pauseMenu;
    private void Update()
    {
        // The canvas's own active state picks the branch, so one press never both opens and closes
        // it.
        if(Input.GetKeyDown(KeyCode.Q) && settingsCanvas.activeSelf == false)
        {
            settingsCanvas.SetActive(true);
            HUDCanvas.SetActive(false);
            pauseMenu.SetActive(false);
        }
        else if(Input.GetKeyDown(KeyCode.Q) && settingsCanvas.activeSelf == true)
        {
            settingsCanvas.SetActive(false);
            settingsPanel.SetActive(false);
            pauseMenu.SetActive(true);
            HUDCanvas.SetActive(true);
        }
    }
    public void TogglePause()
    {
        isPaused = !isPaused;

        if(isPaused)
        {
            // At 0, movement scaled by deltaTime and WaitForSeconds delays stop until the scale is
            // restored.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }
}
