/*
 * Backs the settings menu: quitting, toggling fullscreen, resuming, and a resolution dropdown.
 * Start fills the dropdown with the screen resolutions whose refresh rate matches the current one,
 * then restores the saved dropdown index and fullscreen flag from PlayerPrefs. SetResolution
 * applies and saves an index into that filtered list. The static NotExit flag is read by OpenMenu
 * to keep its key from reopening the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class MenuInputs : MonoBehaviour
{
    /// <summary>
    /// Set by NonExit and cleared by OpenMenu whenever its menu is active.
    /// </summary>
    public static bool NotExit;
    [SerializeField] private TMP_Dropdown resolutionDropdown;
    Resolution[] resolutions;
    private List<Resolution> filteredResolutions;
    private float currentRefreshRate;
    private int currentResolutionIndex = 0;

    public void Exit()
    {
        Application.Quit();
    }

    public void Fullscreen()
    {
        // The stored 0 or 1 is what Start reapplies on the next launch.
        if (Screen.fullScreen == true)
        {
            PlayerPrefs.SetInt("Fullscreen", 0);
            Screen.fullScreen = false;
        }
        else
        {
            PlayerPrefs.SetInt("Fullscreen", 1);
            Screen.fullScreen = true;
        }
    }

    public void NonExit()
    {
        NotExit = true;
    }

    public void SetCursorInvisible()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // Restores normal time after OpenMenu set timeScale to 0 when opening the menu.
        Time.timeScale = 1;
    }

    void Start()
    {
        resolutions = Screen.resolutions;
        filteredResolutions = new List<Resolution>();

        resolutionDropdown.ClearOptions();

        currentRefreshRate = Screen.currentResolution.refreshRate;

        // Walks the array from its end, so the dropdown lists entries in the reverse of
        // Screen.resolutions order.
        for (int i = resolutions.Length - 1; i >= 0; i--)
        {
            // Exact equality: any mode whose refresh rate differs at all from the current display
            // rate is left out.
            if (resolutions[i].refreshRate == currentRefreshRate)
            {
                filteredResolutions.Add(resolutions[i]);
            }
        }

        List<string> options = new List<string>();

        for (int i = 0; i < filteredResolutions.Count; i++)
        {
            string resolutionOption = filteredResolutions[i].width + "x" + filteredResolutions[i].height;
            options.Add(resolutionOption);
            if (filteredResolutions[i].width == Screen.width && filteredResolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.RefreshShownValue();

        // On the first launch, index 5 is stored as the default; the dropdown keeps its value within
        // the resolutions kept, and that value is applied.
        if (PlayerPrefs.GetInt("IsNew") == 0)
        {
            PlayerPrefs.SetInt("Resolution", 5);
            PlayerPrefs.SetInt("IsNew", 1);
        }

        resolutionDropdown.value = PlayerPrefs.GetInt("Resolution");
        SetResolution(resolutionDropdown.value);

        // A missing key reads as 0, so the first launch runs windowed. Any value other than 0 or 1
        // leaves fullscreen as it is.
        if (PlayerPrefs.GetInt("Fullscreen") == 0)
        {
            Screen.fullScreen = false;
        }
        else if (PlayerPrefs.GetInt("Fullscreen") == 1)
        {
            Screen.fullScreen = true;
        }
    }

    public void SetResolution(int resolutionIndex)
    {
        // The saved index is what Start puts back into the dropdown and applies on the next
        // launch.
        PlayerPrefs.SetInt("Resolution", resolutionIndex);
        // Index into the filtered list.
        Resolution r = filteredResolutions[resolutionIndex];
        // Keeps the current fullscreen setting.
        Screen.SetResolution(r.width, r.height, Screen.fullScreen);
    }
}
