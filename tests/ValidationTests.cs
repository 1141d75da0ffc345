/*
 * The server validation job through Plugin on a stand-in dedicated server. It runs once per
 * process, so this is its one test.
 */
using System;
using System.IO;
using System.Linq;
using SeedMap;
using UnityEngine;
using Xunit;

public class ValidationTests
{
    /// <summary>What the frames print.</summary>
    internal static string Run(GameObject main, int frames)
    {
        // Console output is captured for the frames, and finally puts the old writer back even if
        // an Update throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { for (int i = 0; i < frames; i++) { main.SendMessage("Update"); } }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void ADedicatedServerLogsHowTheCalculationCompares()
    {
        // The last argument loads the world as a dedicated server, and Dolmen01 is disabled, so it
        // is never calculated.
        GameObject main = World.Load(new[] {
            "seed 4711", "type TrollCave02 BlackForest 3", "type Waymarker01 Meadows 2", "type Dolmen01 Meadows 1 disabled", "item TrophyEikthyr" }, true);
        // The server placed two troll caves where the calculation puts them, and one elsewhere.
        var placed = GeneratorTests.Finished().Results.Take(2).ToList();
        ZoneSystem.LocationInstance elsewhere = placed[0];
        // Shifting x by 10 makes this third instance match no calculated troll cave spot.
        elsewhere.m_position.x += 10;
        placed.Add(elsewhere);
        // Keys (0,0), (1,0) and (2,0) are distinct, so ToDictionary never sees a duplicate.
        ZoneSystem.instance.m_locationInstances = placed.Select((l, i) => (l, i)).ToDictionary(p => new Vector2i(p.i, 0), p => p.l);

        // While ValidateOnServer is off, three frames print nothing.
        Assert.Equal("", Run(main, 3));
        Plugin.ValidateOnServer.Value = true;
        string log = Run(main, 10);

        // There are 3 troll caves plus 2 waymarkers = 5 calculated, and 2 of the 3 real ones
        // match, giving 66.7%. That leaves 3 − 2 = 1 extra troll cave and both waymarkers as
        // extras. The timing line is matched only by its prefix.
        string[] expected = {
            "Validation: panel built=True, toggles=20",
            "LOCTYPE TrollCave02 | biome=BlackForest qty=3",
            "Validation: icon TrophyEikthyr for Bosses: ok",
            "Validation: icon Coins for Traders: MISSING",
            "Validation: in 'Other': Waymarker01",
            "Validation: calculation took",
            "Validation: real=3 calculated=5 identical=2 (66.7%)",
            "Validation: extra TrollCave02: 1",
            "Validation: extra Waymarker01: 2",
            "Validation: TrollCave02: 2/3 identical" };
        // IndexOf gives −1 for any line that is missing. Requiring the indexes to be ascending
        // checks that the lines were printed in this order.
        int[] at = expected.Select(line => log.IndexOf(line, StringComparison.Ordinal)).ToArray();
        Assert.DoesNotContain(-1, at);
        Assert.Equal(at.OrderBy(i => i), at);
        Assert.DoesNotContain("Dolmen01", log);
    }
}
