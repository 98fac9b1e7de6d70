/*
 * Ties three AudioMixer parameters, master, music and SFX, to sliders and mute toggles, saving
 * each in PlayerPrefs under the parameter's own name. Start loads each saved volume, or saves the
 * slider's current value when none is stored, then reapplies saved toggles. Handlers push values
 * to the mixer at once and store them. A muted channel sits at -80 while its slider value stays
 * saved.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using TMPro;

public class volumeSettings : MonoBehaviour
{
    public Toggle masterToggle;
    public Toggle musicToggle;
    public Toggle sfxToggle;
    public AudioMixer myMixer;
    public Slider musicSlider;
    public Slider SFXSlider;
    public Slider masterSlider;

    /// <summary>
    /// One key name shared by the SFX toggle's save, its load and the check in Start.
    /// </summary>
    string SfxKeyToggle = "SFXToggle";


    void Start()
    {
 
        // Any saved volume key calls LoadVolume, which reloads all three, so with every key
        // present the same load runs three times.
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            LoadVolume();
        }
        else
        {
            SetMusicVolume();
        }

        if (PlayerPrefs.HasKey("SFXVolume"))
        {
            LoadVolume();
        }
        else
        {
            SetSFXVolume();
        }

        if (PlayerPrefs.HasKey("MasterVolume"))
        {
            LoadVolume();
        }
        else
        {
            SetMasterVolume();
        }



        //Toggles
        if (PlayerPrefs.HasKey("MasterToggle"))
        {
            // Toggles are applied after the volumes so a saved mute overrides the level just sent
            // to the mixer.
            LoadMasterToggle();
        }
        if (PlayerPrefs.HasKey("MusicToggle"))
        {
            LoadMusicToggle();
        }
        if (PlayerPrefs.HasKey(SfxKeyToggle))
        {
            LoadSFXToggle();
        }
    }



    



    //Sliders
    public void SetMusicVolume() //Установить громкость музыки
    {
        // The slider value goes to the mixer unchanged, so the slider range is in the parameter's
        // own units, and a slider at -30 sets the parameter to -30.
        float musicValue = musicSlider.value;
        myMixer.SetFloat("MusicVolume", musicValue);
        PlayerPrefs.SetFloat("MusicVolume", musicValue);
    }

    public void SetSFXVolume() //Установить громкость звука
    {
        float SFXValue = SFXSlider.value;
        myMixer.SetFloat("SFXVolume", SFXValue);
        PlayerPrefs.SetFloat("SFXVolume", SFXValue);
    }
    public void SetMasterVolume() //Установить общую громкость
    {
        float masterValue = masterSlider.value;
        myMixer.SetFloat("MasterVolume", masterValue);
        PlayerPrefs.SetFloat("MasterVolume", masterValue);
    }

    /// <summary>
    /// Reads every key whether or not it exists. A missing key reads as GetFloat's default of 0, so
    /// that slider is set to 0 and 0 is saved.
    /// </summary>
    private void LoadVolume() //Загрузка сохранённой громкости
    {
        musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        SetMusicVolume();

        SFXSlider.value = PlayerPrefs.GetFloat("SFXVolume");
        SetSFXVolume();

        masterSlider.value = PlayerPrefs.GetFloat("MasterVolume");
        SetMasterVolume();
    }



    // Toggle
    public void SetMasterToggle()
    {
        // Off sends -80 and stores 0, while on resends the slider's value and stores 1. The volume
        // key is never touched, so unmuting returns the last saved level.
        float value = 0f;

        if (masterToggle.isOn == false)
        {

            value = -80f;
            PlayerPrefs.SetInt("MasterToggle", 0);
        }
        else
        {
            value = masterSlider.value;
            PlayerPrefs.SetInt("MasterToggle", 1);
        }

        myMixer.SetFloat("MasterVolume", value);
    }
    private void LoadMasterToggle()
    { 
            // Any stored value other than 1 loads as off.
            if (PlayerPrefs.GetInt("MasterToggle") == 1)
            {
                masterToggle.isOn = true;
            }
            else
            {
                masterToggle.isOn = false;
            }

            SetMasterToggle();
        
    }

    public void SetMusicToggle()
    {
        float value = 0f;

        if (musicToggle.isOn == false)
        {

            value = -80f;
            PlayerPrefs.SetInt("MusicToggle", 0);
        }
        else
        {
            value = musicSlider.value;
            PlayerPrefs.SetInt("MusicToggle", 1);
        }

        myMixer.SetFloat("MusicVolume", value);
    }
    private void LoadMusicToggle()
    {
        if (PlayerPrefs.GetInt("MusicToggle") == 1)
        {
            musicToggle.isOn = true;
        }
        else
        {
            musicToggle.isOn = false;
        }

        SetMusicToggle();
    }


    public void SetSFXToggle()
    {
        float value = 0f;

        if (sfxToggle.isOn == false)
        {

            value = -80f;
            PlayerPrefs.SetInt(SfxKeyToggle, 0);
        }
        else
        {
            value = SFXSlider.value;
            PlayerPrefs.SetInt(SfxKeyToggle, 1);
        }

        myMixer.SetFloat("SFXVolume", value);
    }
    private void LoadSFXToggle()
    {
        if (PlayerPrefs.GetInt(SfxKeyToggle) == 1)
        {
            sfxToggle.isOn = true;
        }
        else
        {
            sfxToggle.isOn = false;
        }

        SetSFXToggle();
    }

}
