/*
 * Runs the program's entry point with command-line arguments and checks what it prints and saves.
 * Given "300", the game runs and prints a status line of chunks, enemies and music. Given
 * "editor", it prints sixteen settings lines.
 */
using System.IO;
using Xunit;

public class StartTests : SavesTest {
    static string[] Start(params string[] args) {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try {
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }
        finally {
            // Console output is restored in finally, so a throwing entry point can't leave later
            // tests writing into this test's buffer.
            System.Console.SetOut(console);
        }
        return output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void TheMainMenuSavesTheSettingsAndTheGameRuns() {
        // Six spawn rounds, so that at least one enemy stands; the first track may have begun.
        string[] lines = Start("300");
        Assert.True(File.Exists(SavesPath + "PlayerData.txt"));
        Assert.Matches(@"^chunks: 75, enemies: [1-9]\d*, playing: (nothing|Track [1-3])$", lines[0]);
    }

    [Fact]
    public void TheEditorShowsTheSettings() {
        string[] lines = Start("editor");
        Assert.Equal(16, lines.Length);
        Assert.Equal("Max Height: 8", lines[3]);
        Assert.Equal("Max Tree Noise: 0.96", lines[15]);
    }
}
