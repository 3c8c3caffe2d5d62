/*
 * Checks the limits that grades, the record, the desk and the question count depend on, each at
 * the values on either side of a bound. Several games run one after another in a single Play call,
 * each ending with a `show`, so game i's output is s[i + 1], or two entries per game where a game
 * shows twice. The exam answers come from the level's questions 7 to 21, where `"ABC"[n % 3]` is
 * right and the next letter is wrong.
 */
using static Game;

/// <summary>The rules that the jobs rest on, at the bounds and branches that change them.</summary>
public class RuleTests
{
    [Fact]
    public void GradeFallsOneStepForEachScoreBoundMissedOnBothPaths()
    {
        int[] scores = { 15, 14, 10, 9, 5, 4 };
        string[] grades = { "FB (Foarte Bine)", "B (Bine)", "B (Bine)", "S (Suficient)", "S (Suficient)", "I (Insuficient)" };
        // The first six games reach the results by waiting and the last six by skipping with
        // Space. For score 10, exam answers 0 to 9 use the right letter and 10 to 14 use the
        // shifted one, so the grades index with i % scores.Length.
        string[] games = new[] { "wait 8", "key Space" }.SelectMany(results => scores.Select(score =>
            string.Join("\n", Lessons, AllLevel, Turn, Turn, ToExam,
                // The exam's first `score` answers right, the rest wrong.
                string.Join("\n", Enumerable.Range(7, 15).Select(n => "press " + "ABC"[(n + (n - 7 < score ? 0 : 1)) % 3])), Finish, results, "show", "key Space"))).ToArray();
        string[] s = Play(games);
        for (int i = 0; i < games.Length; i++)
            Assert.Contains("finală: " + grades[i % scores.Length] + "\"", s[i + 1]);
    }

    [Fact]
    public void GradeFallsOneStepPastFiftyAndPastOneHundredThirtyMinutesOfUnpausedPlay()
    {
        // The expected grades rest on unpaused time adding up over the games in one process. The
        // 3000 paused seconds do not count, so the 2950 seconds stay under fifty minutes, and the
        // 60 more pass that bound. Another 4700 seconds stay under 130 minutes and 80 more pass
        // it. Odd games add no wait and keep the previous grade, and each pair alternates waiting
        // with skipping.
        string[] waits = { "key Escape\nwait 3000\npress Resume\nwait 2950", "", "wait 60", "", "wait 4700", "", "wait 80", "" };
        string[] grades = { "FB (Foarte Bine)", "FB (Foarte Bine)", "B (Bine)", "B (Bine)", "B (Bine)", "B (Bine)", "S (Suficient)", "S (Suficient)" };
        string[] s = Play(waits.Select((wait, i) => string.Join("\n", Lessons, AllLevel, Turn, Turn, ToExam, AllExam, wait, Finish,
            i % 2 == 0 ? "wait 12" : "key Space", "show", "key Space")).ToArray());
        for (int i = 0; i < waits.Length; i++)
            Assert.Contains("finală: " + grades[i] + "\"", s[i + 1]);
    }

    [Fact]
    public void RecordIsReplacedOnlyByAHigherScoreOrTheSameScoreInLessTime()
    {
        (int score, string wait, string record, string time)[] games = { (10, "", "10", "0"), (10, "wait 120", "10", "0"), (12, "", "12", "2"), (11, "", "12", "2") };
        // An equal score with 120 more seconds keeps the old record. The higher 12 replaces it
        // along with its time, and the lower 11 leaves it.
        string[] s = Play(games.Select(g => string.Join("\n", Lessons, AllLevel, Turn, Turn, ToExam,
            string.Join("\n", Enumerable.Range(7, 15).Select(n => "press " + "ABC"[(n + (n - 7 < g.score ? 0 : 1)) % 3])), g.wait, Finish, "wait 8",
            "key Space", "press Record", "wait 1", "key Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space", "show", "key Space\nkey Space", "show")).ToArray());
        for (int i = 0; i < games.Length; i++)
        {
            Assert.Contains("Record: \"Cel mai bun scor la testul final: " + games[i].record + "/15\"", s[2 * i + 1]);
            Assert.Contains("Record: \"Cel mai bun timp: " + games[i].time + " minute\"", s[2 * i + 2]);
        }
    }

    [Fact]
    public void DeskShowsReadyOnlyAfterSevenCorrectAnswers()
    {
        // The seventh answer, B, is wrong because question 7 takes A, so with six right the desk
        // reports not ready. A new level with all seven right makes it ready.
        string[] s = Play(Lessons, "press A\npress B\npress C\npress A\npress B\npress C\npress B", Close2, Turn, Turn, "click", "show", Close2,
            "key Escape", "press Menu", "wait 0.1", Lessons, AllLevel, Turn, Turn, "click", "show");
        Assert.Contains("NotReady: ", s[1]);
        Assert.DoesNotContain("Ready: ", s[1].Replace("NotReady: ", ""));
        Assert.Contains("Ready: ", s[2]);
        Assert.DoesNotContain("NotReady", s[2]);
    }

    [Fact]
    public void QuestionCountsOnceHoweverOftenItIsAnswered()
    {
        // Only question 1's A is right among the seven answers. The replayed lesson then counts
        // question 1 no more, and question 2's B raises the counter to 2/7.
        string[] s = Play(Lessons, "press A\npress A\npress A\npress B\npress A\npress A\npress B", Close2, "click", Close4, "press A", "show", "press B", "show");
        Assert.Contains("Counter: \"1/7\"", s[1]);
        Assert.Contains("Counter: \"2/7\"", s[2]);
    }

    [Fact]
    public void NewLevelResetsTheCountAndLocksTheDoor()
    {
        // The desk opened the door before the menu, yet the new level starts at 0/7 and the door
        // refuses again.
        string[] s = Play(Lessons, AllLevel, Turn, Turn, "click", Close2, "key Escape", "press Menu", "wait 0.1", Level, "show", Turn, Turn, Turn, Turn, "click", "show");
        Assert.Contains("Counter: \"0/7\"", s[1]);
        Assert.Contains("Message: ", s[2]);
        Assert.DoesNotContain("ExamRoom", s[2]);
    }
}
