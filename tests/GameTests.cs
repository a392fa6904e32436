/*
 * The tests drive the game the way the console does, through Program.Command, with Console input
 * and output redirected. Load writes a one-row JSON map to a temporary file and loads it through
 * the menu's file prompt. Move then presses one arrow key and checks the player's column, energy
 * and transform.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared: every test is in this one class, so none runs in parallel.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from a freshly built scene
    /// and its first frame.
    /// </summary>
    public GameTests() => Program.Start();

    /// <summary>Types the command, and what a prompt reads; returns what the game printed.</summary>
    static string Run(string command, string typed = "")
    {
        var printed = new StringWriter();
        // The input is set before the command so that the file prompt reads the typed text. An
        // empty reader gives null, which the stub turns into the empty path of a cancelled panel.
        System.Console.SetIn(new StringReader(typed));
        System.Console.SetOut(printed);
        Program.Command(command);
        return printed.ToString();
    }

    /// <summary>Loads a one-row map from the main menu, START and CIL given as columns.</summary>
    static movment Load(string row, int startX, int energy, int cilX)
    {
        string path = Path.GetTempFileName();
        // SIRKA is the count of comma-separated tiles, so "-,V,J3,Z2,B4,V" gives a width of 6.
        File.WriteAllText(path, $$"""
            {"SIRKA":{{row.Split(',').Length}},"VYSKA":1,"START":{"X":{{startX}},"Y":1,"E":{{energy}}},
             "CIL":{"X":{{cilX}},"Y":1},"PLAN":["{{row}}"]}
            """);
        Run("load", path);
        return GameObject.FindWithTag("Player").GetComponent<movment>();
    }

    static void Move(movment player, string key, int x, int energy)
    {
        // Program.Command and the frame loop catch exceptions and print them, so checking the
        // output for "Exception" is how a failure inside the game shows up here.
        Assert.DoesNotContain("Exception", Run(key));
        Assert.Equal((x, energy), (player.x, player.energy));
        // The scene position must agree with the grid column as well as with the field.
        Assert.Equal(x, player.transform.position.x);
    }

    [Fact]
    public void LoadingAMapLaysItOutAndHidesTheMenu()
    {
        // An empty path acts as a cancelled prompt and must leave the menu shown.
        Assert.DoesNotContain("Exception", Run("load", ""));
        Assert.True(Program.menu.gameObject.activeSelf);

        Run("load", "map.json");
        Assert.False(Program.menu.gameObject.activeSelf);
        Assert.Equal("""
              @P  J3  Z2   P   .
               P   .  B4   P  Z9
              J1   P  Z1  J2   C
            Energie: 5

            """, Program.Screen());
    }

    [Fact]
    public void MovingSpendsEnergyFoodCountsOnceAndReachingCilWins()
    {
        var player = Load("-,V,J3,Z2,B4,V", 2, 7, 6);
        // The expected energies show the charges: a plain step costs 1, J3 nets +2 only on its
        // first entry (7 to 9, then 8 to 7), Z2 costs 2 and B4 costs 4.
        Move(player, "left", 1, 7);
        Move(player, "right", 2, 9);
        Move(player, "left", 1, 8);
        Move(player, "right", 2, 7);
        Move(player, "right", 3, 5);
        Move(player, "right", 4, 1);
        Move(player, "right", 5, 0);
        Assert.Equal("Výhra", Program.gm.win_end.text);
        Assert.Equal("Energy: 0", Program.gm.Energy.text);
    }

    [Fact]
    public void EnergyBelowZeroEndsTheGameEvenOnCilAndStopsMoves()
    {
        var player = Load("V,V", 1, 0, 2);
        // Starting with 0 energy, one step gives -1, which must end the game with "Konec". The
        // following move must change nothing.
        Move(player, "right", 1, -1);
        Assert.True(Program.gm.win_end.enabled);
        Assert.Equal("Konec", Program.gm.win_end.text);
        Move(player, "left", 1, -1);
    }

    [Fact]
    public void RestartRebuildsTheStoredMap()
    {
        Load("V,Z5,V,V", 1, 2, 4);
        Run("right");
        Run("restart");
        Assert.Single(GameObject.FindGameObjectsWithTag("Zed"));
        // After restart the board shows the loaded map again, with the starting energy of 2.
        Assert.Equal("  @P  Z5   P   C\nEnergy: 2\n", Program.Screen());
        // The right move is expected to cost the Z5 wall's 5: 2 - 5 = -3.
        Move(GameObject.FindWithTag("Player").GetComponent<movment>(), "right", 1, -3);
    }

    [Fact]
    public void SafeModeStopsBeforeATooDearWallAndChargesOneForAPayableOne()
    {
        var player = Load("Z5,V,Z1,V", 2, 2, 4);
        Run("safe");
        // In safe mode the move onto Z5 with only 2 energy must be refused at no charge, while Z1
        // is charged its 1 (2 to 1).
        Move(player, "left", 1, 2);
        Move(player, "right", 2, 1);
    }

    [Fact]
    public void ATileWithoutANumberAddsNothingEndsTheGameOrStopsInSafeMode()
    {
        var player = Load("B,J,V,Z,V", 3, 3, 5);
        Run("safe");
        Move(player, "left", 1, 2);
        Move(player, "left", 1, 2);
        Run("safe");
        Move(player, "right", 2, 1);
        Run("right");
        Assert.Equal("Konec", Program.gm.win_end.text);
    }

    [Fact]
    public void TheCanvasGetsTheMainCamera() =>
        Assert.Same(GameObject.FindWithTag("MainCamera").GetComponent<Camera>(), Program.canvas.worldCamera);
}
