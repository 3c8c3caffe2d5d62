/*
 * Builds the three scenes as builder methods that SceneManager calls after clearing the previous
 * scene's objects: Menu for index 0, Level for 1 and Results for 2, as Program registers them.
 * Each builder makes objects through Text, sets the public fields of their scripts, hooks
 * listeners and deactivates each panel that waits for a click, so its Start runs only once
 * something shows it. Dialogue and Question build the repeated panels, and Settings fills private
 * fields through reflection. The tick clips and the question table are static, so they outlive
 * each rebuild.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The three scenes, built in code as the engine builds them from its scene files: objects, their
/// fields, and the buttons, sliders and dropdowns wired as the engine's inspector wires them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every dialogue and the record panel share this one array, so each scene rebuild reuses the
    /// same clips.
    /// </summary>
    static readonly AudioClip[] Ticks = { new AudioClip("Tick1"), new AudioClip("Tick2"), new AudioClip("Tick3") };

    /// <summary>Question, correct answer, two wrong answers; the correct one stands on button A, B, C in turn.</summary>
    static readonly string[] Questions =
    {
        "Ce păstrează o variabilă?|O valoare|O imagine|Un program întreg",
        "Ce tip are numărul 5 în C#?|int|string|bool",
        "Ce face instrucțiunea if?|Alege o ramură după o condiție|Repetă un bloc|Oprește programul",
        "Ce face bucla for?|Repetă un bloc de un număr de ori|Declară o variabilă|Șterge un fișier",
        "Ce este o funcție?|Instrucțiuni grupate sub un nume|Un tip de număr|O eroare",
        "Ce afișează Console.WriteLine(2 + 3)?|5|23|2 + 3",
        "Cum începe un comentariu pe un rând?|//|##|**",
        "Ce valoare are x după int x = 7 / 2;?|3|3.5|4",
        "Ce tip are \"salut\"?|string|char|int",
        "Ce valoare are true && false?|false|true|null",
        "De câte ori rulează for (int i = 0; i < 3; i++)?|3|2|4",
        "Ce operator verifică egalitatea?|==|=|!=",
        "Ce tip păstrează true sau false?|bool|int|string",
        "Ce valoare are 10 % 3?|1|3|0",
        "Care este primul indice al unui tablou?|0|1|-1",
        "Ce cuvânt întoarce o valoare dintr-o funcție?|return|break|void",
        "Ce face i++?|Îl crește pe i cu 1|Îl dublează pe i|Îl face 0 pe i",
        "Ce valoare are !true?|false|true|1",
        "Ce tip are 2.5?|double|int|bool",
        "Ce buclă verifică întâi condiția?|while|do-while|niciuna",
        "Ce face else?|Rulează când condiția lui if e falsă|Repetă un bloc|Oprește bucla",
        "Ce afișează Console.WriteLine(\"a\" + \"b\")?|ab|a+b|a b"
    };

    /// <summary>
    /// The menu panel carries the settings controls; the loading, delete and record panels are
    /// hidden at the end, so the StartShown pass after the load skips them and their Start waits
    /// for the button that shows them.
    /// </summary>
    public static void Menu()
    {
        GameObject menu = Text("Menu", null, "Soft educațional");
        MenuInputs inputs = Settings(menu);
        GameObject transition = Text("Transition", null, "Se încarcă...");
        transition.AddComponent<Transition>();
        GameObject delete = Text("DeleteData", null, null);
        delete.AddComponent<DeleteData>();
        GameObject record = Text("Record", null, "");
        EndResult end = record.AddComponent<EndResult>();
        // The typing script writes into the same text component that Text added to this object.
        end.textComponent = record.GetComponent<TextMeshProUGUI>();
        end.lines = new[] { "Aici vei vedea recordul tău.", "Încă nu ai terminat jocul.", "Joacă până la capăt,", "apoi revino aici.", "Vei vedea scorul, timpul", "și nota ta cea mai bună." };
        end.textSpeed = 0.05f;
        end.soundClip = Ticks;
        end.slider = record.AddComponent<Slider>();
        record.AddComponent<AudioSource>();
        // Play loads the level, build index 1, through ChangeScene, with the loading panel as its
        // transition.
        ChangeScene play = Text("Play", menu, "Joacă").AddComponent<ChangeScene>();
        play.Scene = 1;
        play.Trans = transition;
        play.gameObject.AddComponent<Button>().onClick.AddListener(play.Change);
        // The button only shows the panel; since a press runs as the frame's events, DeleteData's
        // Start runs in the closing StartShown pass of that same frame, and only on the first
        // showing, as started is never reset.
        Text("NewGame", menu, "Joc nou").AddComponent<Button>().onClick.AddListener(() => delete.SetActive(true));
        Text("Record", menu, "Record").AddComponent<Button>().onClick.AddListener(() => record.SetActive(true));
        Text("Fullscreen", menu, "Ecran complet").AddComponent<Button>().onClick.AddListener(inputs.Fullscreen);
        Text("Exit", menu, "Ieșire").AddComponent<Button>().onClick.AddListener(inputs.Exit);
        transition.SetActive(false);
        delete.SetActive(false);
        record.SetActive(false);
    }

    public static void Level()
    {
        GameObject player = Text("Player", null, null);
        GameObject camera = Text("Camera", player, null);
        // The camera sits 1.6 above the player, the height the interactables stand at, so a level
        // look from it points at them.
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        camera.AddComponent<Camera>().fieldOfView = 75;
        player.AddComponent<CharacterController>();
        player.AddComponent<MovementSystem>().playerCamera = camera.GetComponent<Camera>();
        Interactor interactor = player.AddComponent<Interactor>();
        interactor.InteractorSource = camera.transform;
        // A range of 3 reaches the spots, which lie 2 from the player's start; their 0.5 spheres
        // are met at 1.5.
        interactor.InteractRange = 3;
        GameObject ui = Text("UI", null, null);
        GameObject counter = Text("Counter", ui, "");
        counter.AddComponent<Contor>().TopText = counter.GetComponent<TextMeshProUGUI>();

        // The interactables stand on a circle of radius 2 around the player, 45° apart, clockwise.
        GameObject examRoom = Text("ExamRoom", null, null);
        string[] names = { "Teacher", "Lessons", "Computer", "Desk", "Door", "Exam", "Exit" };
        GameObject[] spots = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Exam and Exit, indexes 5 and 6, go under the hidden exam room, so rays skip them
            // until it is shown; the room stays at the origin, so their local positions are also
            // world positions.
            spots[i] = Text(names[i], i < 5 ? null : examRoom, null);
            // For example, i = 0 puts Teacher at (0, 1.6, 2) straight ahead, i = 2 puts Computer
            // at (2, 1.6, 0) on the right and i = 6 puts Exit at (-2, 1.6, 0); neighbours lie
            // about 1.53 apart, so their 0.5 spheres never overlap.
            spots[i].transform.localPosition = new Vector3(2 * MathF.Sin(i * MathF.PI / 4), 1.6f, 2 * MathF.Cos(i * MathF.PI / 4));
            spots[i].AddComponent<Collider>();
        }
        spots[0].AddComponent<OpenObject>().Object = Dialogue("Intro", "Bună! Eu sunt profesorul tău de informatică.", "Azi învățăm bazele programării în C#.", "Ascultă lecția și răspunde la cele 7 întrebări.", "Apoi treci pe la birou și intră în sala de examen.");
        GameObject good = Dialogue("Good", "Corect!", "Bravo, mergi mai departe.");
        GameObject bad = Dialogue("Bad", "Greșit!", "Mai citește lecția.");
        good.AddComponent<CloseObject>();
        bad.AddComponent<CloseObject>();
        GameObject answered = Text("Answered", examRoom, "Răspuns înregistrat.");
        answered.AddComponent<CloseObject>();
        answered.SetActive(false);
        // The first 7 questions answer with the Good or Bad dialogue; the other 15 show only the
        // neutral Answered text, whatever button is pressed.
        GameObject[] questions = Enumerable.Range(0, Questions.Length).Select(i => Question(i, i < 7 ? good : answered, i < 7 ? bad : answered)).ToArray();
        GameObject lesson = Dialogue("Lesson", "O variabilă păstrează o valoare: int x = 5;", "if alege o ramură după o condiție.", "for repetă un bloc de un număr de ori.", "O funcție grupează instrucțiuni sub un nume.");
        // Lessons holds 8 panels: the lesson first, then the 7 practice questions in order.
        spots[1].AddComponent<Queue>().Objects = questions.Take(7).Prepend(lesson).ToArray();
        GameObject console = Text("Console", null, "");
        CodeInspector inspector = console.AddComponent<CodeInspector>();
        inspector.Text = console.GetComponent<TMP_Text>();
        inspector.Message = "int x = 2 + 3; Console.WriteLine(x); // afișează 5";
        console.SetActive(false);
        spots[2].AddComponent<OpenObject>().Object = console;
        OpenObject desk = spots[3].AddComponent<OpenObject>();
        desk.check = true;
        desk.ifNotReady = true;
        // 7 is the number of practice questions in the Lessons queue.
        desk.MinValue = 7;
        desk.Object = Dialogue("Ready", "Ești pregătit pentru examen!", "Ușa sălii de examen este deschisă.");
        desk.OtherObject = Dialogue("NotReady", "Nu ai răspuns corect la toate întrebările.", "Ușa este deschisă, dar mai exersează.");
        GameObject message = Text("Message", null, "");
        message.SetActive(false);
        Condition door = spots[4].AddComponent<Condition>();
        door.textObject = message.GetComponent<TMP_Text>();
        door.Message = "Ușa este încuiată. Treci întâi pe la birou.";
        // Action is the hidden exam room, the parent of Exam, Exit and Answered.
        door.Action = examRoom;
        // Exam holds the 15 remaining questions followed by the closing dialogue, 16 panels in
        // all.
        spots[5].AddComponent<Queue>().Objects = questions.Skip(7).Append(Dialogue("Final", "Ai terminat testul final!", "Ieși pe ușa din stânga ca să vezi rezultatele.")).ToArray();
        spots[6].AddComponent<NextLevel>().Scene = 2;
        examRoom.SetActive(false);

        GameObject transition = Text("Transition", null, "Se încarcă...");
        transition.AddComponent<Transition>();
        transition.SetActive(false);
        GameObject pause = Text("PauseMenu", null, "Pauză");
        // The pause panel, not the Settings panel, holds the resolution dropdown and volume
        // slider; Settings carries only its Back button.
        MenuInputs inputs = Settings(pause);
        GameObject settings = Text("Settings", null, "Setări");
        GameObject toMenu = Text("ToMenu", null, null);
        SceneChanger changer = toMenu.AddComponent<SceneChanger>();
        changer.Scene = 0;
        changer.Trans = transition;
        toMenu.SetActive(false);
        Text("Resume", pause, "Continuă").AddComponent<Button>().onClick.AddListener(() => { inputs.SetCursorInvisible(); pause.SetActive(false); });
        // Two objects are named Settings; Program's Find passes over the panel, which has no
        // Button, so press Settings reaches this one.
        Text("Settings", pause, "Setări").AddComponent<Button>().onClick.AddListener(() => { inputs.NonExit(); pause.SetActive(false); settings.SetActive(true); });
        // Menu only shows the hidden SceneChanger holder, which lets its Start run at the end of
        // that frame.
        Text("Menu", pause, "Meniu").AddComponent<Button>().onClick.AddListener(() => { inputs.SetCursorInvisible(); toMenu.SetActive(true); });
        Text("Exit", pause, "Ieșire").AddComponent<Button>().onClick.AddListener(inputs.Exit);
        Text("Back", settings, "Înapoi").AddComponent<Button>().onClick.AddListener(() => { settings.SetActive(false); pause.SetActive(true); });
        // Hiding pause keeps MenuInputs and SoundManager on it from starting until something shows
        // the pause panel, unlike the menu scene, where they start right after the load.
        pause.SetActive(false);
        settings.SetActive(false);
        // OpenMenu sits on the player, which is never hidden, so its Update is called every frame,
        // unlike scripts on the hidden panels.
        OpenMenu openMenu = player.AddComponent<OpenMenu>();
        openMenu.Key = KeyCode.Escape;
        openMenu.Menu = pause;
        openMenu.UI = ui;
    }

    public static void Results()
    {
        GameObject results = Text("Results", null, null);
        results.AddComponent<AudioSource>();
        Feedback feedback = results.AddComponent<Feedback>();
        feedback.Grade = Text("Grade", results, "").GetComponent<TMP_Text>();
        feedback.finalScore = Text("Score", results, "").GetComponent<TMP_Text>();
        feedback.Time = Text("Time", results, "").GetComponent<TMP_Text>();
        feedback.Comment = Text("Comment", results, "").GetComponent<TMP_Text>();
        feedback.Skip = Text("Skip", results, "").GetComponent<TMP_Text>();
        feedback.Hit = new AudioClip("Hit");
        feedback.Hooray = new AudioClip("Hooray");
        feedback.Okay = new AudioClip("Okay");
        feedback.Saad = new AudioClip("Saad");
    }

    /// <summary>An object under parent, with a text when text is not null.</summary>
    static GameObject Text(string name, GameObject parent, string text)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        // Null gives no text component at all, while an empty string gives an empty one for a
        // script to fill.
        if (text != null)
            o.AddComponent<TextMeshProUGUI>().text = text;
        return o;
    }

    /// <summary>The resolution dropdown and the volume slider, with their scripts on holder.</summary>
    static MenuInputs Settings(GameObject holder)
    {
        MenuInputs inputs = holder.AddComponent<MenuInputs>();
        SoundManager sound = holder.AddComponent<SoundManager>();
        // The dropdown and slider sit under holder as Resolution and Volume, the names that
        // Program's dropdown and slider commands look up.
        TMP_Dropdown resolution = Text("Resolution", holder, null).AddComponent<TMP_Dropdown>();
        Slider volume = Text("Volume", holder, null).AddComponent<Slider>();
        // The engine's serializer sets the private [SerializeField] fields.
        typeof(MenuInputs).GetField("resolutionDropdown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(inputs, resolution);
        typeof(SoundManager).GetField("volumeSlider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sound, volume);
        resolution.onValueChanged.AddListener(inputs.SetResolution);
        // The lambda drops the slider's new value, so ChangeVolume is called with no argument.
        volume.onValueChanged.AddListener(value => sound.ChangeVolume());
        return inputs;
    }

    static GameObject Dialogue(string name, params string[] lines)
    {
        GameObject o = Text(name, null, "");
        Dialogue dialogue = o.AddComponent<Dialogue>();
        dialogue.textComponent = o.GetComponent<TextMeshProUGUI>();
        dialogue.lines = lines;
        dialogue.textSpeed = 0.05f;
        dialogue.soundClip = Ticks;
        dialogue.slider = o.AddComponent<Slider>();
        o.AddComponent<AudioSource>();
        // Returned inactive, so its Dialogue script starts only once something shows the panel.
        o.SetActive(false);
        return o;
    }

    /// <summary>Question panel number (from 0): its text and three answer buttons, A, B and C.</summary>
    static GameObject Question(int number, GameObject good, GameObject bad)
    {
        string[] parts = Questions[number].Split('|');
        GameObject panel = Text("Question " + (number + 1), null, null);
        ButtonSelection selection = panel.AddComponent<ButtonSelection>();
        selection.question = Text("Text", panel, "").GetComponent<TMP_Text>();
        selection.QuestionText = parts[0];
        selection.Good = good;
        selection.Bad = bad;
        // Two wrong buttons; wrong counts the ones filled so far.
        selection.buttonStruct.wrongButton = new AnswerButtons[2];
        for (int i = 0, wrong = 0; i < 3; i++)
        {
            GameObject answer = Text("ABC".Substring(i, 1), panel, "");
            // The correct answer goes on button number % 3: question 0 on A, 1 on B, 2 on C, 3 on
            // A again. The array index is read before wrong++ runs, so the wrong answers fill the
            // other buttons in order; for number 1, A gets parts[2], B the correct parts[1] and C
            // parts[3].
            if (i == number % 3)
                selection.buttonStruct.correctButton = new CorrectButton { button = answer.AddComponent<Button>(), textQuestion = answer.GetComponent<TMP_Text>(), answer = parts[1] };
            else
                selection.buttonStruct.wrongButton[wrong] = new AnswerButtons { button = answer.AddComponent<Button>(), textQuestion = answer.GetComponent<TMP_Text>(), answer = parts[2 + wrong++] };
        }
        panel.SetActive(false);
        return panel;
    }
}
