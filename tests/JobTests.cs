/*
 * Each test drives the built example in a new process through Game.Play and checks the text its
 * `show` commands print, where s[1] holds the first show. Objects are reached by turning in Turn
 * steps of 22.5 degrees: the teacher at 0, the lesson at 22.5, the code inspector at 45, the desk
 * at 67.5 and the door at 90, with the Exit at 135 in the exam room. Answers follow AllLevel,
 * where the level's seven questions take A, B, C, A, B, C, A. Each Close2 is four Space presses
 * and Close4 is eight.
 */
using static Game;

/// <summary>One test for each job of the game, played through the example.</summary>
public class JobTests
{
    [Fact]
    public void QuizQuestionCountsTheCorrectButtonAndClosesOnEither()
    {
        // The first press answers question 1 right, and the second press of A gives question 2 a
        // wrong answer, since question 2 takes B.
        string[] s = Play(Lessons, "wait 0.02", "show", "press A", "show", "press A", "show");
        Assert.Contains("cursor None, visible True", s[1]);
        Assert.Contains("  Text: \"Ce păstrează o variabilă?\"\n  A: \"O valoare\"\n  B: \"O imagine\"", s[1]);
        Assert.Contains("Counter: \"1/7\"", s[2]);
        Assert.Contains("Good: ", s[2]);
        Assert.DoesNotContain("Question 1\n", s[2]);
        // A wrong answer closes the question as well, and the counter stays at 1/7.
        Assert.Contains("Bad: ", s[3]);
        Assert.DoesNotContain("Question 2\n", s[3]);
        Assert.Contains("Counter: \"1/7\"", s[3]);
    }

    [Fact]
    public void ProgressCounterStopsAtSeven()
    {
        // AllLevel answers all seven right, and the two exam answers that follow are both right,
        // so 7/7 holds as the cap.
        string[] s = Play(Level, "show", Turn, "click", Close4, AllLevel, Turn, Turn, ToExam, "press B\npress C", "show");
        Assert.Contains("Counter: \"0/7\"", s[1]);
        Assert.Contains("Counter: \"7/7\"", s[2]);
    }

    [Fact]
    public void DialogueTypesGoesOnAndBackAndStartsAgain()
    {
        // After 0.1 seconds two characters are typed, and a Space completes the line. A second
        // Space starts the next line, and the two E presses go back to the first line. Seven more
        // Spaces end the dialogue, and the next click types from the start again.
        string[] s = Play(Level, "click", "wait 0.1", "show", "key Space", "show", "key Space", "show", "key E\nkey E", "show",
            "key Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space", "show", "click", "wait 0.1", "show");
        // Each typed character plays one of the Tick clips, so the assertion accepts any single
        // digit.
        Assert.Matches("Intro: \"Bu\" \\[slider 0\\] \\(played Tick\\d\\)", s[1]);
        Assert.Contains("Intro: \"Bună! Eu sunt profesorul tău de informatică.\" [slider 0]", s[2]);
        Assert.Contains("Intro: \"A\" [slider 1]", s[3]);
        Assert.Contains("Intro: \"Bună! Eu sunt profesorul tău de informatică.\" [slider 0]", s[4]);
        Assert.DoesNotContain("Intro", s[5]);
        Assert.Contains("Intro: \"Bu\" [slider 0]", s[6]);
    }

    [Fact]
    public void RecordDialogueShowsTheRecordOnceTheGameIsFinished()
    {
        // The first show comes before any game has finished, so only the record dialogue's opening
        // line exists. After a 15/15 run the record dialogue pages through its lines with Space,
        // and s[2] through s[5] each catch one line.
        string[] s = Play("press Record", "wait 3", "show", Lessons, AllLevel, Turn, Turn, ToExam, AllExam, Finish, "wait 8", "key Space",
            "press Record", "wait 1", "show", "key Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space", "show",
            "key Space\nkey Space", "show", "key Space\nkey Space", "show");
        Assert.Contains("Record: \"Aici vei vedea recordul tău.\"", s[1]);
        Assert.Contains("Record: \"Felicitări!\"", s[2]);
        Assert.Contains("Record: \"Cel mai bun scor la testul final: 15/15\"", s[3]);
        // The whole run takes under a minute of play, so the best time reads 0.
        Assert.Contains("Record: \"Cel mai bun timp: 0 minute\"", s[4]);
        Assert.Contains("Record: \"Cea mai bună notă: FB\"", s[5]);
    }

    [Fact]
    public void ResultsCountUpThenGradeAndGoBackOnSpace()
    {
        // One second into the results the score is still counting up: one or two digits below 15
        // and no grade yet. After seven more seconds the grade and comment show. Space then goes
        // back to scene 0.
        string[] s = Play(Lessons, AllLevel, Turn, Turn, ToExam, AllExam, Finish, "wait 1", "show", "wait 7", "show", "key Space", "show");
        Assert.Matches("Results \\(played Hit\\)\n  Grade: \"\"\n  Score: \"Scor quiz: 1?\\d/15\"", s[1]);
        Assert.DoesNotContain("15/15", s[1]);
        Assert.Contains("Skip: \"Apasă 'spațiu' ca să treci peste\"", s[1]);
        Assert.Contains("Results (played Hooray)\n  Grade: \"Nota finală: FB (Foarte Bine)\"\n  Score: \"Scor quiz: 15/15\"", s[2]);
        Assert.Contains("Comment: \"Perfect!\"\n  Skip: \"Apasă 'spațiu' ca să ieși\"", s[2]);
        Assert.StartsWith("0\n", s[3]);
        // The first Space skips the count-up and the second leaves, and the record is still saved,
        // as skipped[1] and skipped[2] show.
        string[] skipped = Play(Lessons, AllLevel, Turn, Turn, ToExam, AllExam, Finish, "key Space", "key Space", "press Record", "wait 1",
            "key Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space", "show", "key Space\nkey Space\nkey Space\nkey Space", "show");
        Assert.Contains("Record: \"Cel mai bun scor la testul final: 15/15\"", skipped[1]);
        Assert.Contains("Record: \"Cea mai bună notă: FB\"", skipped[2]);
    }

    [Fact]
    public void NewGameClearsTheRecordAndStartsTheLevel()
    {
        // NewGame loads scene 1 directly, and the record dialogue afterwards shows only its
        // opening line again.
        string[] s = Play(Lessons, AllLevel, Turn, Turn, ToExam, AllExam, Finish, "wait 8", "key Space", "press NewGame", "wait 0.1", "show",
            "key Escape", "press Menu", "wait 0.1", "press Record", "wait 3", "show");
        Assert.StartsWith("1\n", s[1]);
        Assert.Contains("Record: \"Aici vei vedea recordul tău.\"", s[2]);
    }

    [Fact]
    public void ClickInteractsWithWhatIsAheadWithinRangeAndNotDuringDialogue()
    {
        // A click while turned 11.25 degrees hits nothing. Walking back for 0.26 seconds puts the
        // teacher out of range, so that click does nothing either. Walking forward again brings
        // the teacher back in range. The later click on the door, made while the intro dialogue
        // runs, shows no message.
        string[] s = Play(Level, "axis Mouse X 11.25", "axis Mouse X 0", "click", "axis Mouse X -11.25", "axis Mouse X 0", "axis Vertical -1", "wait 0.26", "axis Vertical 0",
            "click", "show", "axis Vertical 1", "wait 0.26", "axis Vertical 0", "click", Turn, Turn, Turn, Turn, "click", "show");
        Assert.Contains("player at (0.00, 0.00, -1.68)", s[1]);
        Assert.DoesNotContain("Intro", s[1]);
        Assert.Contains("Intro: ", s[2]);
        Assert.DoesNotContain("Message", s[2]);
    }

    [Fact]
    public void OpenObjectIsRefusedWhileAnotherHoldsBusy()
    {
        // The code inspector holds busy, so clicks on the teacher and the lesson are refused.
        // After five seconds a click on the teacher opens the intro.
        string[] s = Play(Level, Turn, Turn, "click", "axis Mouse X -45", "axis Mouse X 0", "click", Turn, "click", "show",
            "wait 5", "axis Mouse X -22.5", "axis Mouse X 0", "click", "show");
        Assert.Contains("Console: \"\"", s[1]);
        Assert.DoesNotContain("Intro", s[1]);
        Assert.DoesNotContain("Lesson: ", s[1]);
        Assert.Contains("Intro: ", s[2]);
    }

    [Fact]
    public void DoorShowsItsMessageForThreeSecondsUntilTheDeskOpensIt()
    {
        // The second click, two seconds after the first, does not extend the message: it is gone
        // 3.1 seconds after the first click. The desk opens the door even when not ready, and
        // Close2 followed by Turn brings the player back to the door.
        string[] s = Play(Level, Turn, Turn, Turn, Turn, "click", "wait 2", "click", "show", "wait 1.1", "show", "click", "wait 2.2", "show",
            "wait 1", "axis Mouse X -22.5", "axis Mouse X 0", "click", "show", Close2, Turn, "click", "show");
        Assert.Contains("Message: \"Ușa este încuiată. Treci întâi pe la birou.\"", s[1]);
        Assert.DoesNotContain("Message", s[2]);
        Assert.Contains("Message: ", s[3]);
        Assert.Contains("NotReady: ", s[4]);
        Assert.Contains("ExamRoom\n  Exam\n  Exit", s[5]);
    }

    [Fact]
    public void SequenceShowsEachObjectOnceTheOneBeforeIsClosedAndRefusesAClickWhileItRuns()
    {
        // Answering question 1 closes it, and Close2 closes the reply that follows. The click
        // between the answers does not reopen the lesson, which s[3] shows by lacking `Lesson: `.
        string[] s = Play(Level, Turn, "click", "show", Close4, "show", "press A", Close2, "click", "press B", "show");
        Assert.Contains("Lesson: ", s[1]);
        Assert.DoesNotContain("Question", s[1]);
        Assert.Contains("Question 1\n", s[2]);
        Assert.Contains("Question 3\n", s[3]);
        Assert.DoesNotContain("Lesson: ", s[3]);
    }

    [Fact]
    public void CodeInspectorShowsItsMessageAfterFiveSeconds()
    {
        // At 4.9 seconds the console is still empty and at 5.1 it shows. Closing it with Space
        // lets a later click on the teacher open the intro.
        string[] s = Play(Level, Turn, Turn, "click", "wait 4.9", "show", "wait 0.2", "show", "key Space", "show",
            "click", "wait 1", "key Space", "axis Mouse X -45", "axis Mouse X 0", "click", "show");
        Assert.Contains("Console: \"\"", s[1]);
        Assert.Contains("Console: \"int x = 2 + 3; Console.WriteLine(x); // afișează 5\"", s[2]);
        Assert.DoesNotContain("Console", s[3]);
        Assert.Contains("Intro: ", s[4]);
    }

    [Fact]
    public void ExitLoadsTheResults()
    {
        // Three turns reach the desk, which opens the door, and one more reaches the door into the
        // exam room. Two further turns reach the Exit, which loads scene 2.
        string[] s = Play(Level, Turn, Turn, Turn, "click", Close2, Turn, "click", Turn, Turn, "click", "show");
        Assert.StartsWith("2\n", s[1]);
        Assert.Contains("Results", s[1]);
    }

    [Fact]
    public void PlayShowsTheTransitionThenLoadsTheLevel()
    {
        // At 0.32 seconds the transition is over but scene 0 remains, and by 0.36 seconds scene 1
        // has loaded.
        string[] s = Play("press Play", "show", "wait 0.32", "show", "wait 0.04", "show");
        Assert.StartsWith("0\n", s[1]);
        Assert.Contains("Transition: ", s[1]);
        Assert.StartsWith("0\n", s[2]);
        Assert.DoesNotContain("Transition", s[2]);
        Assert.StartsWith("1\n", s[3]);
    }

    [Fact]
    public void MenuButtonOfThePauseMenuLoadsTheMenu()
    {
        string[] s = Play(Level, "key Escape", "press Menu", "show", "wait 0.02", "show");
        Assert.Contains("ToMenu", s[1]);
        Assert.StartsWith("0\ncursor Locked, visible False\ntimeScale 1", s[2]);
    }

    [Fact]
    public void PlayerWalksAndLooksWhileTheCursorIsLocked()
    {
        // After Escape the cursor is free, so a Turn leaves the camera's facing as it was.
        string[] s = Play(Level, "axis Vertical 1", "wait 0.98", "axis Vertical 0", Turn, "axis Mouse Y 30", "axis Mouse Y 0", "show",
            "key Escape", Turn, "show");
        Assert.Contains("player at (0.00, 0.00, 6.00), camera faces (0.50, 0.71, 0.50), field of view 60", s[1]);
        Assert.Contains("camera faces (0.50, 0.71, 0.50)", s[2]);
    }

    [Fact]
    public void EscapeOpensThePauseMenuUntilSettingsHidesIt()
    {
        // Settings hides the pause menu, Escape there keeps it hidden, and Back brings the pause
        // menu back.
        string[] s = Play(Level, "key Escape", "wait 0.02", "show", "press Resume", "show", "key Escape", "press Settings", "key Escape", "show", "press Back", "show");
        Assert.Contains("cursor None, visible True\ntimeScale 0", s[1]);
        Assert.Contains("PauseMenu", s[1]);
        Assert.DoesNotContain("Counter", s[1]);
        Assert.Contains("cursor Locked, visible False\ntimeScale 1", s[2]);
        Assert.Contains("Counter", s[2]);
        Assert.DoesNotContain("PauseMenu", s[3]);
        Assert.DoesNotContain("Counter", s[3]);
        Assert.Contains("Settings: \"Setări\"\n  Back", s[3]);
        Assert.Contains("PauseMenu", s[4]);
    }

    [Fact]
    public void DisplaySettingsApplyAndAreKept()
    {
        // Dropdown index 1 picks 1920x1080 from the list ordered largest first. The settings carry
        // into the level's pause menu within the same process. A new process at 144 Hz lists a
        // single mode.
        string[] s = Play("show", "press Fullscreen", "dropdown Resolution 1", "show", "press Fullscreen", "show", Level, "key Escape", "show", "press Exit");
        Assert.Contains("screen 1024x768, fullscreen False", s[1]);
        Assert.Contains("Resolution [dropdown 1024x768 of 2560x1440, 1920x1080, 1600x900, 1366x768, 1280x720, 1024x768, 800x600]", s[1]);
        Assert.Contains("screen 1920x1080, fullscreen True", s[2]);
        Assert.Contains("screen 1920x1080, fullscreen False", s[3]);
        Assert.Contains("screen 1920x1080, fullscreen False", s[4]);
        Assert.Contains("Resolution [dropdown 1920x1080 of", s[4]);
        Assert.EndsWith("quit\n", s[4]);
        string[] one = PlayAt(144, "show");
        Assert.Contains("screen 1920x1080, fullscreen False", one[1]);
        Assert.Contains("Resolution [dropdown 1920x1080 of 1920x1080]", one[1]);
    }

    [Fact]
    public void VolumeSliderSetsAndKeepsTheVolume()
    {
        string[] s = Play("show", "slider Volume 0.4", "show", Level, "key Escape", "show");
        Assert.Contains("volume 1\n", s[1]);
        Assert.Contains("Volume [slider 1]", s[1]);
        Assert.Contains("volume 0.4\n", s[2]);
        Assert.Contains("Volume [slider 0.4]", s[3]);
    }

    [Fact]
    public void CloseObjectLocksTheCursorWhenItStarts()
    {
        // The exam's question frees the cursor, and the answer locks it again.
        string[] s = Play(Level, Turn, Turn, Turn, ToExam, "wait 0.02", "show", "press B", "show");
        Assert.Contains("cursor None, visible True", s[1]);
        Assert.Contains("cursor Locked, visible False", s[2]);
        Assert.Contains("Answered", s[2]);
    }
}
