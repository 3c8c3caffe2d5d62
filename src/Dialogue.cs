using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour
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
        // The slider runs from 0 to the last index, so 5 lines give 0 to 4 and the last line fills
        // it.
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
            // Equality with the full line is how the code knows typing has finished; otherwise
            // Space stops the typing and shows the whole line.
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
            // Deactivating the object right after this stops the coroutine that StartDialogue just
            // began. That is why End makes Update restart the typing on reactivation.
            StartDialogue();
            gameObject.SetActive(false);
            OpenObject.Busy = false;
        }
    }
}
