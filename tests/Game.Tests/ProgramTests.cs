/*
 * Tests the console entry point and the `Txt` record file. `QuitStopsTheProgram` feeds
 * `Program.Main` scripted commands on stdin, reads its stdout, and restores both streams in
 * `finally`. The `Txt` test works inside `dataPath` and afterwards restores the working directory.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ProgramTests : GameTest
{
    [Fact]
    public void QuitStopsTheProgram()
    {
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader("wait 2\nlook\nclick quitGameBtn\nwait 1\nlook\n"));
        Console.SetOut(output);
        try
        {
            // The scripted commands wait, look, click quit, wait and look again. `Main` returns 0,
            // and exactly one piece of the output split at `scene: start` lacks a `buttons:` line.
            Assert.Equal(0, Program.Main(new[] { "--fast" }));
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
        Assert.True(Engine.quitRequested);
        Assert.Single(output.ToString().Split("scene: start"), part => !part.Contains("buttons:"));
    }

    [Fact]
    public void TxtAppendsItsRecordLineAndReadsTheFileBack()
    {
        string cwd = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(dataPath);
        Directory.SetCurrentDirectory(dataPath);
        try
        {
            Txt txt = new GameObject("txt", typeof(Txt)).GetComponent<Txt>();
            // Two writes append the same line twice, so reading back gives both lines, each ending
            // with a newline.
            txt.WriteText();
            txt.WriteText();
            txt.ReadText();
            // The text read back is kept in a private field, reached by reflection.
            string text = (string)typeof(Txt).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(txt);
            Assert.Equal("My test record\nMy test record\n", text);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }
}
