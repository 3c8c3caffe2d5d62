/*
 * Sets up one quiz panel. Start writes the question and each button's answer label, then wires the
 * buttons: the correct one shows Good and the wrong ones show Bad, and any answer hides the panel.
 * A correct click raises the static Ct, which Contor, Feedback and OpenObject read and
 * MovementSystem.Start resets to zero. Start adds each listener once, so each button keeps a
 * single handler.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public struct CorrectButton
{
    public Button button;
    public TMP_Text textQuestion;
    public string answer;
}

[System.Serializable]
public struct AnswerButtons
{
    public Button button;
    public TMP_Text textQuestion;
    public string answer;
}

[System.Serializable]
public struct ButtonStruct
{
    public CorrectButton correctButton;
    public AnswerButtons[] wrongButton;
}

public class ButtonSelection : MonoBehaviour
{
    public ButtonStruct buttonStruct;
    public TMP_Text question;
    public string QuestionText;
    public GameObject Good;
    public GameObject Bad;

    public static int Ct;
    bool ok;

    private void Start()
    {
        question.text = QuestionText;
        {
            CorrectButton(buttonStruct.correctButton.button);
            buttonStruct.correctButton.textQuestion.text = buttonStruct.correctButton.answer;
            // e is a copy of the struct, but its Button and text fields are references, so the
            // labels and listeners still reach the real components.
            foreach (var e in buttonStruct.wrongButton)
            {
                WrongButton(e.button);
                e.textQuestion.text = e.answer;
            }
        }
    }

    private void Update()
    {
        // This is forced every frame while the panel is active, which overrides any script that
        // locks the cursor.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    void CorrectButton(Button button)
    {
        button.onClick.AddListener(delegate 
        {
            // ok lets this panel add to Ct only once, even if the panel is shown again and
            // answered correctly again.
            if(ok == false)
            {
                Ct++;
                ok = true;
            }
            Good.SetActive(true);
            gameObject.SetActive(false);
        });
    }

    void WrongButton(Button button)
    {
        button.onClick.AddListener(delegate
        {
            Bad.SetActive(true);
            gameObject.SetActive(false);
        });
    }
}
