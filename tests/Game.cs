using System.Diagnostics;
using System.Text.RegularExpressions;

/// <summary>Plays the built example in a new process, as a player does, with typed commands.</summary>
static class Game
{
    public const string Level = "press Play\nwait 0.5";
    public const string Turn = "axis Mouse X 22.5\naxis Mouse X 0";
    public const string Close2 = "key Space\nkey Space\nkey Space\nkey Space";
    public const string Close4 = Close2 + "\n" + Close2;
    public const string Lessons = Level + "\n" + Turn + "\nclick\n" + Close4;
    public const string AllLevel = "press A\npress B\npress C\npress A\npress B\npress C\npress A\n" + Close2;
    /// <summary>From the Desk: it opens the door, then the door and the exam.</summary>
    public const string ToExam = "click\n" + Close2 + "\n" + Turn + "\nclick\n" + Turn + "\nclick";
    public const string AllExam = "press B\npress C\npress A\npress B\npress C\npress A\npress B\npress C\npress A\npress B\npress C\npress A\npress B\npress C\npress A";
    public const string Finish = Close2 + "\n" + Turn + "\nclick";

    /// <summary>What each `show` printed, from element 1 on; element 0 holds what came before the first.</summary>
    public static string[] Play(params string[] commands) => PlayAt(60, commands);

    /// <summary>The same, on a display that runs at refreshRate.</summary>
    public static string[] PlayAt(int refreshRate, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + refreshRate)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using Process process = Process.Start(start);
        process.BeginErrorReadLine();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return Regex.Split(output, "(?m)^scene ");
    }
}
