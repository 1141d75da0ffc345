/*
 * The client's map job through Plugin on a stand-in client: the pins, the toggles and the panel.
 */
using System.Linq;
using SeedMap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Each "type" line gives a name, a biome and a quantity, so this world yields 4 + 3 + 2 = 9
    /// calculated locations, and the one item is the troll cave icon.
    /// </summary>
    private static readonly string[] s_world = {
        "seed 4711", "type TrollCave02 BlackForest 4", "type Crypt2 BlackForest 3", "type Waymarker01 Meadows 2", "item TrophyFrostTroll" };

    private static Transform Panel(string child) { return Minimap.instance.m_largeRoot.transform.Find("SeedMapPanel").Find(child); }
    /// <summary>
    /// Text components are looked up including inactive ones, and the first one found is taken as
    /// the label.
    /// </summary>
    private static string Text(string child) { return Panel(child).GetComponentsInChildren<Text>(true)[0].text; }

    private static string RunUntilCounted(GameObject main)
    {
        string log = "";
        // The loop always runs at least one frame because of i == 0, then keeps going until
        // MapOverlay.Counts is set or 1000 frames pass, and it joins what every frame printed.
        for (int i = 0; i == 0 || i < 1000 && MapOverlay.Counts == null; i++) { log += ValidationTests.Run(main, 1); }
        return log;
    }

    [Fact]
    public void PinsShowTheCalculatedLocationsOfEnabledCategories()
    {
        GameObject main = World.Load(s_world, false);
        Assert.Equal("", RunUntilCounted(main));

        // Bosses is 0 because the world has no boss type, and Waymarker01 is counted under Other.
        Assert.Equal(new[] { 0, 4, 3, 2 }, new[] { "Bosses", "TrollCaves", "Crypts", "Other" }.Select(id => MapOverlay.Counts[id]));
        // Pins and generator results are matched by name plus x and sorted, so their order does
        // not matter.
        Assert.Equal(GeneratorTests.Finished().Results.Select(r => r.m_location.m_prefab.Name + r.m_position.x).OrderBy(p => p),
                     Minimap.instance.m_pins.Select(p => p.m_name + p.m_pos.x).OrderBy(p => p));
        // Only troll cave pins get an icon, named after the item; every other pin has none.
        Assert.All(Minimap.instance.m_pins, p => Assert.Equal(p.m_name == "TrollCave02" ? "TrophyFrostTroll" : null, p.m_icon?.name));

        Toggle trollCaves = Panel("TrollCaves").GetComponent<Toggle>();
        trollCaves.isOn = false;
        // The toggle takes effect on the next Update, which drops the 4 troll cave pins and leaves
        // 9 − 4 = 5.
        main.SendMessage("Update");
        Assert.Equal(5, Minimap.instance.m_pins.Count);
        Assert.DoesNotContain(Minimap.instance.m_pins, p => p.m_name == "TrollCave02");
        trollCaves.isOn = true;
        main.SendMessage("Update");
        Assert.Equal(9, Minimap.instance.m_pins.Count);

        // Another world starts over.
        RunUntilCounted(World.Load(new[] { "seed 4711", "type Crypt2 BlackForest 1" }, false));
        // Counts are rebuilt for the new world, so its single Crypt2 gives a total of 1.
        Assert.Equal(1, MapOverlay.Counts.Values.Sum());
    }

    [Fact]
    public void ThePanelShowsTheCalculationInTheSelectedLanguage()
    {
        GameObject main = World.Load(s_world.Append("language German"), false);
        // Calling Tick before any Update builds the panel while no world has been seen yet.
        MapPanel.Tick(Minimap.instance, MapOverlay.Enabled, null);
        Assert.Equal("Warte auf die Welt...", Text("Status"));

        // With a zero budget the first frame reports 0%, and the TrollCaves label has no count
        // yet.
        Plugin.GenerationBudgetMs.Value = 0;
        main.SendMessage("Update");
        Assert.Equal("Orte werden berechnet... 0%", Text("Status"));
        Assert.Equal("Trollhöhlen", Text("TrollCaves"));

        RunUntilCounted(main);
        // Once counting is done, the status shows the total of 9 and each label shows its own
        // count.
        Assert.Equal("9 Orte", Text("Status"));
        Assert.Equal("Trollhöhlen (4)", Text("TrollCaves"));
    }
}
