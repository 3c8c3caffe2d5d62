/*
 * Shows the end-of-game result. The Show coroutine counts up the quiz score ButtonSelection.Ct - 7
 * and the minutes in MovementSystem.TTime, playing a sound per step. It then grades from 6 down to
 * 1, plays a clip, adds a comment and updates the saved record in PlayerPrefs. Space cuts this
 * short: Update stops Show and does the same grading and saving at once. Either way ok becomes
 * true. From then on, Update marks NewGame as 1 every frame and Space returns to scene 0 with the
 * cursor freed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Feedback : MonoBehaviour
{
    AudioSource audioSource;

    public AudioClip Hit;
    public AudioClip Hooray;
    public AudioClip Okay;
    public AudioClip Saad;

    public TMP_Text Grade;
    public TMP_Text finalScore;
    public TMP_Text Time;
    public TMP_Text Comment;
    public TMP_Text Skip;
    
    /// <summary>
    /// Grade points are kept as a float. Five thresholds taken from a start of 6 keep the value
    /// between 1 and 6, so one branch of each grade chain always matches.
    /// </summary>
    float score;

    /// <summary>
    /// False while results are still showing and can be skipped. True once they are final, which
    /// switches Update to its exit prompt.
    /// </summary>
    bool ok;
    void Start()
    {
        ok = false;
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(Show());
    }

    // Update is called once per frame
    void Update()
    {
        if(ok == false)
        {
            Skip.text = "Apasă 'spațiu' ca să treci peste";
            if (Input.GetKeyDown(KeyCode.Space))
            {
                ok = true;
                // Stops Show, including its counting loops, before the texts are cleared and
                // rewritten, so the two never write at once.
                StopAllCoroutines();
                Grade.text = "";
                finalScore.text = "";
                Time.text = "";
                Comment.text = "";

                // Grade starts at 6 and loses one point per threshold missed. Example: Ct-7 = 12
                // and 60 minutes gives 6-1-1 = 4, "S".
                score = 6f;

                // The thresholds are on the quiz score Ct-7, so only 15 of 15 passes this check.
                if(ButtonSelection.Ct - 7 < 15)
                {
                    score--;
                }

                if (ButtonSelection.Ct - 7 < 10)
                {
                    score--;
                }

                if (ButtonSelection.Ct - 7 < 5)
                {
                    score--;
                }

                // TTime is in seconds, so these checks compare minutes. For example, 3300 seconds
                // is 55 minutes and costs one point, while 8000 seconds is over 133 minutes and
                // costs two.
                if(MovementSystem.TTime/60 > 50 )
                {
                    score--;
                }

                if (MovementSystem.TTime / 60 > 130)
                {
                    score--;
                }

                finalScore.text = "Scor final: " + (ButtonSelection.Ct - 7).ToString() + "/15";
                // Minutes are rounded here, while Show counts whole minutes. For example, 170
                // seconds shows 3 here, but Show's loop stops at 2.
                Time.text = "Timp total: " + (Mathf.RoundToInt(MovementSystem.TTime/60)).ToString() + " minute";
                Grade.text = "Notă finală: ";
                string Graded = "";

                // Each grade sets the clip, the on-screen label and the shorter Graded string that
                // gets saved as the record's grade.
                if(score == 6)
                {
                    audioSource.clip = Hooray;
                    Grade.text += "FB (Foarte Bine)";
                    Graded = "FB";
                }

                else if(score == 5)
                {
                    audioSource.clip = Okay;
                    Grade.text += "B (Bine)";
                    Graded = "B";
                }

                else if (score == 4)
                {
                    audioSource.clip = Okay;
                    Grade.text += "S (Suficient)";
                    Graded = "S";
                }

                else if (score == 3)
                {
                    audioSource.clip = Saad;
                    Grade.text += "I (Insuficient)";
                    Graded = "I";
                }

                else if (score == 2)
                {
                    audioSource.clip = Saad;
                    Grade.text += "Slăbuț...";
                    Graded = "Slăbuț...";
                }

                else if (score == 1)
                {
                    audioSource.clip = Saad;
                    Grade.text += "Foarte slab";
                    Graded = "Foarte slab";
                }

                // Plays the clip chosen by the grade: Hooray for 6, Okay for 5 and 4, and Saad for
                // 3 down to 1.
                audioSource.Play();

                if (score == 6)
                {
                    Comment.text += "Perfect!";
                }

                else if (score == 5)
                {
                    Comment.text += "Bravo!";
                }

                else if (score == 4)
                {
                    Comment.text += "Okay!";
                }

                else if (score == 3)
                {
                    Comment.text += "Se putea și mai bine!";
                }

                else if (score == 2)
                {
                    Comment.text += "Data viitoare să fii mai atent!";
                }

                else if (score == 1)
                {
                    // The comment for grade 1 here differs from the one Show writes for the same
                    // grade.
                    Comment.text += "Programarea nu este pentru toată lumea...";
                }

                // The record is saved as at the end of Show, before Update sets "NewGame".
                if (PlayerPrefs.GetInt("NewGame") == 0 || PlayerPrefs.GetInt("Score") < ButtonSelection.Ct - 7
                    || (PlayerPrefs.GetInt("Score") == ButtonSelection.Ct - 7 && PlayerPrefs.GetFloat("Time") > MovementSystem.TTime))
                {
                    PlayerPrefs.SetInt("Score", ButtonSelection.Ct - 7);
                    PlayerPrefs.SetFloat("Time", MovementSystem.TTime);
                    PlayerPrefs.SetString("Grade", Graded);
                }
            }
        }
        else
        {
            // Written every frame once results are final. After this, EndResult shows the saved
            // record and later runs compare against the stored record.
            PlayerPrefs.SetInt("NewGame", 1);
            Skip.text = "Apasă 'spațiu' ca să ieși";
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                SceneManager.LoadScene(0);
            }
        }
    }

    /// <summary>
    /// Runs from Start. The waits give about 0.07 seconds per quiz point and 0.03 seconds per
    /// minute, then pauses of 1.5, 2, 1 and 1 seconds before the grade and comment appear. For
    /// example, a quiz score of 12 and 40 minutes takes about 0.84 + 1.5 + 1.2 + 4 = 7.5 seconds.
    /// </summary>
    IEnumerator Show()
    {
        ok = false;
        audioSource.clip = Hit;
        Grade.text = "";
        finalScore.text = "";
        Time.text = "";
        Comment.text = "";
        score = 6f;

        // With Ct at 7 or below, the loop does not run and the score text stays as cleared above.
        for(int i=1;i<=ButtonSelection.Ct - 7;i++)
        {
            audioSource.Play();
            finalScore.text = "Scor quiz: " + i.ToString() + "/15";
            yield return new WaitForSeconds(0.07f);
        }

        yield return new WaitForSeconds(1.5f);

        // i is compared with the unrounded minutes, so the last value shown is the whole minutes
        // elapsed.
        for (int i = 1; i <= MovementSystem.TTime / 60; i++)
        {
            audioSource.Play();
            Time.text = "Timp total: " + i.ToString() + " minute";
            yield return new WaitForSeconds(0.03f);
        }

        yield return new WaitForSeconds(2);
        audioSource.Play();

        // These are the same five thresholds as the skip path in Update, so both paths give the
        // same grade for the same Ct and TTime.
        if (ButtonSelection.Ct - 7 < 15)
        {
            score--;
        }

        if (ButtonSelection.Ct - 7 < 10)
        {
            score--;
        }

        if (ButtonSelection.Ct - 7 < 5)
        {
            score--;
        }

        if (MovementSystem.TTime / 60 > 50)
        {
            score--;
        }

        if (MovementSystem.TTime / 60 > 130)
        {
            score--;
        }
        Grade.text = "Nota finală: ";
        string Graded = "";
        yield return new WaitForSeconds(1);
        if (score == 6)
        {
            audioSource.clip = Hooray;
            Grade.text += "FB (Foarte Bine)";
            Graded = "FB";
        }

        else if (score == 5)
        {
            audioSource.clip = Okay;
            Grade.text += "B (Bine)";
            Graded = "B";
        }

        else if (score == 4)
        {
            audioSource.clip = Okay;
            Grade.text += "S (Suficient)";
            Graded = "S";
        }

        else if (score == 3)
        {
            audioSource.clip = Saad;
            Grade.text += "I (Insuficient)";
            Graded = "I";
        }

        else if (score == 2)
        {
            audioSource.clip = Saad;
            Grade.text += "Slăbuț...";
            Graded = "Slăbuț...";
        }

        else if (score == 1)
        {
            audioSource.clip = Saad;
            Grade.text += "Foarte slab";
            Graded = "Foarte slab";
        }

        audioSource.Play();

        yield return new WaitForSeconds(1);

        if (score == 6)
        {
            Comment.text += "Perfect!";
        }

        else if (score == 5)
        {
            Comment.text += "Bravo!";
        }

        else if (score == 4)
        {
            Comment.text += "Okay!";
        }

        else if (score == 3)
        {
            Comment.text += "Se putea și mai bine!";
        }

        else if (score == 2)
        {
            Comment.text += "Data viitoare să fii mai atent!";
        }

        else if (score == 1)
        {
            Comment.text += "Puteai și mai bine...";
        }
        // GetInt returns 0 when NewGame is missing, so a first run saves its result outright.
        // Later runs replace the record only with a higher score, or with an equal score in less
        // time.
        if (PlayerPrefs.GetInt("NewGame") == 0)
        {
            PlayerPrefs.SetInt("Score", ButtonSelection.Ct - 7);
            PlayerPrefs.SetFloat("Time", MovementSystem.TTime);
            PlayerPrefs.SetString("Grade", Graded);
        }
        else
        {
            if (PlayerPrefs.GetInt("Score") < ButtonSelection.Ct - 7)
            {
                PlayerPrefs.SetInt("Score", ButtonSelection.Ct - 7);
                PlayerPrefs.SetFloat("Time", MovementSystem.TTime);
                PlayerPrefs.SetString("Grade", Graded);
            }
            else if (PlayerPrefs.GetInt("Score") == ButtonSelection.Ct - 7 && PlayerPrefs.GetFloat("Time") > MovementSystem.TTime)
            {
                PlayerPrefs.SetInt("Score", ButtonSelection.Ct - 7);
                PlayerPrefs.SetFloat("Time", MovementSystem.TTime);
                PlayerPrefs.SetString("Grade", Graded);
            }
        }
        // ok is set only after saving, so Update's exit branch, which can load scene 0, is reached
        // only after the record is written.
        ok = true;
        PlayerPrefs.SetInt("NewGame", 1);
    }
}
