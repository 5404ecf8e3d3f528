/*
 * Runs the built example as a child process for each test, typing commands into its input and
 * reading everything it prints. Play splits that output at each show's '--- ' header, so the
 * asserts check scene names, object lines and sound lines in the right stretch of the run. Waits
 * are in real time, so each show sees only what the waits before it allowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each job through the example, as a user types it. Screen positions are those the README gives.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Runs the example on these commands and splits its output at each show: [0] is what came before
    /// the first, [n] the n-th show and what was printed after it.
    /// </summary>
    static string[] Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process example = Process.Start(start);
        example.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing input after the last command makes ReadLine return null, which ends the
        // example's loop.
        example.StandardInput.Close();
        // Read before WaitForExit so the child never blocks on a full output pipe.
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return output.Split("--- ");
    }

    static int Count(string text, string line) => text.Split('\n').Count(l => l == line);

    [Fact]
    public void IntroLoadsMainMenuSevenSecondsAfterAKeyPressOrTheAudioEnd()
    {
        // The load is expected between 6 s and 8 s after the key, about seven.
        string[] keyed = Play("key", "wait 6", "show", "wait 2", "show");
        Assert.Contains("sound intro\n", keyed[0]);
        Assert.StartsWith("Intro,", keyed[1]);
        Assert.StartsWith("MainMenu,", keyed[2]);

        // The intro clip lasts 3 s.
        string[] waited = Play("wait 9", "show", "wait 2.5", "show");
        // 3 s of clip and 7 s after it is 10 s, after the show at 9 s and before the one at 11.5
        // s.
        Assert.StartsWith("Intro,", waited[1]);
        Assert.StartsWith("MainMenu,", waited[2]);
    }

    [Fact]
    public void PlayLoadsPuzzleAndBackLoadsMainMenu()
    {
        string[] shown = Play("load MainMenu", "click 400 350", "show", "click 50 550", "show");
        Assert.StartsWith("Puzzle,", shown[1]);
        Assert.StartsWith("MainMenu,", shown[2]);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        string[] shown = Play("load MainMenu", "click 400 200", "show");
        // Quit stops the loop before show is read, so no '--- ' is printed and the output stays
        // one piece.
        Assert.EndsWith("quit\n", shown.Single());
    }

    [Fact]
    public void MusicToggleMutesAndCarriesIntoTheNextScene()
    {
        string[] shown = Play("load MainMenu", "click 750 550", "show", "click 750 550", "show",
            "click 750 550", "click 400 350", "show");
        Assert.Contains("Music 750,550 layer 0 colour 0.5,0.5,0.5,1 playing muted\n", shown[1]);
        Assert.Contains("Music 750,550 layer 0 colour 1,1,1,1 playing\n", shown[2]);
        // shown[2] runs past the second show: the third click mutes again, and the Puzzle load
        // then starts its music muted.
        Assert.Contains("sound music (muted)\n", shown[2]);
        Assert.StartsWith("Puzzle,", shown[3]);
        Assert.Contains("Music 750,550 layer 0 colour 0.5,0.5,0.5,1 playing muted\n", shown[3]);
        Assert.Equal(1, Count(shown[3], "AmbientAudioState 400,300 layer 0"));
    }

    [Fact]
    public void EachPressInPuzzlePlaysTheTapOnce()
    {
        string[] shown = Play("load Puzzle", "click 100 100", "click 400 300");
        // Neither point lies on any collider; two clicks are two presses and two releases, and
        // only the presses are expected to tap.
        Assert.Equal(2, Count(shown[0], "sound tap at 0.7"));
    }

    [Fact]
    public void DraggedSquareKeepsItsGrabOffsetAndSnapsIntoTheNearestSocket()
    {
        string[] shown = Play("load Puzzle", "drag 230 160 330 260", "show", "drag 330 260 420 430", "show");
        // Grabbed 30,10 from Square1's centre at 200,150, it stays 30,10 short of the cursor's
        // 330,260, at 300,250.
        Assert.Contains("Square1 300,250 layer 0\n", shown[1]);
        // Let go at 420,430 less the same offset, 390,420, it snaps to Socket2 at 400,450, the
        // nearest socket.
        Assert.Contains("Square1 400,450 layer 0 in Socket2\n", shown[2]);
    }

    [Fact]
    public void FillingEverySocketRightPausesLocksThenFadesInTheWin()
    {
        string[] shown = Play("load Puzzle", "drag 200 150 200 450", "drag 400 150 400 450", "drag 600 150 600 450",
            "show", "drag 600 450 600 300", "show", "wait 4", "show");
        Assert.StartsWith("Puzzle, timeScale 0", shown[1]);
        Assert.Contains("Win 400,300 layer 0 colour 1,1,1,0 silent\n", shown[1]);
        Assert.Contains("Square3 600,450 layer 2 in Socket3\n", shown[2]);
        // shown[1] includes the drag after the first show, so the win sound and particles come
        // only during the wait 4 after the second show.
        Assert.DoesNotContain("sound win", shown[0] + shown[1]);
        Assert.Contains("particles Win\n", shown[2]);
        Assert.Contains("sound win\n", shown[2]);
        Assert.StartsWith("Puzzle, timeScale 1", shown[3]);
        Assert.Contains("Win 400,300 layer 0 colour 1,1,1,1", shown[3]);
    }

    [Fact]
    public void FillingEverySocketWrongPlaysTheLoseAndLeavesSquaresMovable()
    {
        // Squares 1 and 2 swap sockets 1 and 2; square 3 goes in right.
        string[] shown = Play("load Puzzle", "drag 200 150 400 450", "drag 400 150 200 450", "drag 600 150 600 450",
            "show", "drag 600 450 600 300", "show");
        Assert.Equal(1, Count(string.Concat(shown), "sound lose"));
        Assert.StartsWith("Puzzle, timeScale 1", shown[1]);
        Assert.Contains("Square3 600,300 layer 0", shown[2]);
        Assert.DoesNotContain("sound win", string.Concat(shown));
    }

    [Fact]
    public void SocketTakesTheSquareNearestItAndAnEmptySocketDecidesNothing()
    {
        string[] shown = Play("load Puzzle", "drag 400 150 400 450", "drag 200 150 440 430", "drag 600 150 600 450",
            "show");
        // Socket2 is nearer Square2, at 0 px, than Square1, about 45 px off, and Socket1 is left
        // empty.
        Assert.Contains("Square1 440,430 layer 0\n", shown[1]);
        Assert.Contains("Square2 400,450 layer 0 in Socket2\n", shown[1]);
        Assert.StartsWith("Puzzle, timeScale 1", shown[1]);
        Assert.DoesNotContain("sound lose", shown[0]);
        Assert.DoesNotContain("sound win", shown[0]);
    }

    [Fact]
    public void PauseTestCountHoldsAtOneHundredForTwoSeconds()
    {
        string[] shown = Play("load PauseTest", "wait 1", "show", "wait 2", "show", "wait 2.5", "show");
        // Shows at about 1, 3 and 5.5 s of real time after load; each reads the number after 'text
        // ', which only PauseTester's line has.
        int[] counts = shown.Skip(1).Select(s => int.Parse(Regex.Match(s, @"text (\d+)").Groups[1].Value)).ToArray();
        Assert.InRange(counts[0], 1, 99);
        Assert.StartsWith("PauseTest, timeScale 0", shown[2]);
        Assert.Equal(100, counts[1]);
        Assert.StartsWith("PauseTest, timeScale 1", shown[3]);
        Assert.True(counts[2] > 100);
    }

    [Fact]
    public void WrongCommandsAndUnknownScenesChangeNothing()
    {
        string[] shown = Play("bogus", "click 1", "load Nowhere", "show");
        // bogus and the one-number click each print usage; load Nowhere prints 'no scene' instead.
        Assert.Equal(2, Count(shown[0], "usage: click X Y | drag X1 Y1 X2 Y2 | key | wait SECONDS | load SCENE | show"));
        Assert.Contains("no scene Nowhere\n", shown[0]);
        Assert.StartsWith("Intro,", shown[1]);
    }
}
