/*
 * Keeps the running kill total, writing it to the in-game label on each kill and to the
 * death-screen label on request.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KillCheck : MonoBehaviour
{
    public int killCounter = 0;
    public TextMeshProUGUI killText;
    public TextMeshProUGUI showKills;
    
    public void AddKill()
    {
        killCounter++;
        killText.text = $"Убийств:{killCounter}";
    }
    public void ShowDeathText()
    {
        showKills.text = $"Убийств:{killCounter}";
    }
}
