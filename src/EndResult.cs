/*
 * Works like Dialogue: Space completes or advances a typed line, E goes back one line, and a
 * slider follows the index. After the last line, the object deactivates and clears
 * OpenObject.Busy. Its static inDialogue is separate from Dialogue.inDialogue, which is the one
 * Interactor checks. The record lines are rebuilt from PlayerPrefs each time StartDialogue runs,
 * so a restart after reactivation shows the values saved by then.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Typed end-of-game dialogue; when "NewGame" is 1 its first three lines become the congratulations
/// and the next three the stored best score, time and grade.
/// </summary>
public class EndResult : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public string[] lines;
    public float textSpeed;
    private AudioSource audioSource;
    public AudioClip[] soundClip;
    public Slider slider;

    private int index;

    public static bool inDialogue = false;
    bool End;
    void Start()
    {
        textComponent.text = string.Empty;
        audioSource = GetComponent<AudioSource>();

        StartDialogue();
        slider.value = 0;
        // With the six record lines, maxValue is 5, so the slider reaches its end on the last
        // record line.
        slider.maxValue = lines.Length - 1;
    }

    void Update()
    {
        inDialogue = true;
        if(End)
        {
            End = false;
            textComponent.text = string.Empty;
            StartDialogue();
            slider.value = index;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Equality with the full line tells that typing is done; otherwise Space stops the
            // typing and fills in the line.
            if(textComponent.text == lines[index])
            {
                NextLine();
                slider.value = index;
            }
            else
            {
                StopAllCoroutines();
                textComponent.text = lines[index];
            }
        }

        if(Input.GetKeyDown(KeyCode.E))
        {
            if(index > 0)
                index--;
            StopAllCoroutines();
            textComponent.text = lines[index];
            slider.value = index;
        }
    }

    void StartDialogue()
    {
        // Needs at least six lines: three of congratulations, then the record.
        if(PlayerPrefs.GetInt("NewGame") == 1)
        {
            lines[0] = "Felicitări!";
            lines[1] = "Ai terminat acest Soft Educațional!";
            lines[2] = "Acum vei putea vedea recordul tău de până acum!";
            // The score is the quiz count out of 15 that Feedback saves.
            lines[3] = "Cel mai bun scor la testul final: " + PlayerPrefs.GetInt("Score").ToString() + "/15";
            // RoundToInt before the integer division truncates to whole minutes: 3000.6 seconds
            // rounds to 3001, which gives 50.
            int minutes = Mathf.RoundToInt(PlayerPrefs.GetFloat("Time")) / 60;
            lines[4] = "Cel mai bun timp: " + minutes.ToString() + " minute";
            lines[5] = "Cea mai bună notă: " + PlayerPrefs.GetString("Grade");
        }
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        index = 0;
        StartCoroutine(TypeLine());
    }

    IEnumerator TypeLine()
    {
        foreach (char c in lines[index].ToCharArray())
        {
            audioSource.clip = soundClip[Random.Range(0, soundClip.Length)];
            audioSource.Play();
            textComponent.text += c;
            yield return new WaitForSeconds(textSpeed);
        }
    }

    void NextLine()
    {
        if(index < lines.Length - 1)
        {
            textComponent.text = string.Empty;
            index++;
            StartCoroutine(TypeLine());
        }    
        else
        {
            textComponent.text = string.Empty;
            inDialogue = false;
            End = true;
            // Deactivation right after this stops the coroutine started here. End makes Update
            // restart the typing when the object is active again.
            StartDialogue();
            gameObject.SetActive(false);
            OpenObject.Busy = false;
        }
    }
}
