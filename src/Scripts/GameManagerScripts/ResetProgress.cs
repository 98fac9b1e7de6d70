/*
 * Settings buttons that clear saved progress. ResetRecord deletes the best score and refreshes its
 * label. ResetVolumeSettings deletes the three volume keys and the three toggle keys, sets every
 * slider to -30, and turns every slider and toggle back on.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ResetProgress : MonoBehaviour
{
    public TMP_Text bestScoreText;
    public volumeSettings volumeSettings;
    public void ResetRecord()
    {
        PlayerPrefs.DeleteKey("BestScore");

        // With the key gone, GetInt returns its default of 0, so the label shows a zero record.
        bestScoreText.text = $"Рекорд: {PlayerPrefs.GetInt("BestScore")}";
    }

    public void ResetVolumeSettings()
    {
        PlayerPrefs.DeleteKey("MasterVolume");
        PlayerPrefs.DeleteKey("MusicVolume");
        PlayerPrefs.DeleteKey("SFXVolume");


        PlayerPrefs.DeleteKey("MasterToggle");
        PlayerPrefs.DeleteKey("MusicToggle");
        PlayerPrefs.DeleteKey("SFXToggle");

        volumeSettings.masterSlider.value = -30f;
        volumeSettings.musicSlider.value = -30f;
        volumeSettings.SFXSlider.value = -30f;

        volumeSettings.masterSlider.interactable = true;
        volumeSettings.musicSlider.interactable = true;
        volumeSettings.SFXSlider.interactable = true;

        volumeSettings.masterToggle.isOn = true;
        volumeSettings.musicToggle.isOn = true;
        volumeSettings.sfxToggle.isOn = true;

    }
}
