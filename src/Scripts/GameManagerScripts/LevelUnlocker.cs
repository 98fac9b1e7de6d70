/*
 * Makes this Button interactable once the saved best score reaches needScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlocker : MonoBehaviour
{
    public int needScore;   
    void Start()
    {
        if (PlayerPrefs.GetInt("BestScore") >= needScore) GetComponent<Button>().interactable = true;
    }
}
