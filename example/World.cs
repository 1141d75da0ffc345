/*
 * The host's part, for the example and the tests: sets the stand-in game up from a world file's
 * lines, then adds the plug-in as BepInEx does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeedMap;
using UnityEngine;

public static class World
{
    /// <summary>One object holding the game's singletons and the plug-in; send it "Update" for a frame.</summary>
    public static GameObject Load(IEnumerable<string> lines, bool dedicated)
    {
        GameObject main = new GameObject("Main");
        main.AddComponent<ZNet>().m_dedicated = dedicated;
        ZoneSystem zones = main.AddComponent<ZoneSystem>();
        ObjectDB items = main.AddComponent<ObjectDB>();
        main.AddComponent<Minimap>();
        Localization.instance = new Localization();

        foreach (string[] w in Words(lines))
        {
            if (w[0] == "seed") { WorldGenerator.instance = new WorldGenerator(int.Parse(w[1])); }
            if (w[0] == "language") { Localization.instance.m_language = w[1]; }
            if (w[0] == "type")
            {
                zones.m_locations.Add(new ZoneSystem.ZoneLocation {
                    m_prefab = new SoftReference<GameObject>(w[1]), m_biome = Enum.Parse<Heightmap.Biome>(w[2]), m_quantity = int.Parse(w[3]),
                    m_prioritized = w.Contains("prioritized"), m_enable = !w.Contains("disabled") });
            }
            if (w[0] == "at")
            {
                Vector3 at = new Vector3(float.Parse(w[2]), 0f, float.Parse(w[3]));
                zones.m_locationInstances[new Vector2i(Mathf.RoundToInt(at.x / 64), Mathf.RoundToInt(at.z / 64))] =
                    new ZoneSystem.LocationInstance { m_location = zones.m_locations.First(l => l.m_prefab.Name == w[1]), m_position = at };
            }
            if (w[0] == "item")
            {
                GameObject item = new GameObject(w[1]);
                item.AddComponent<ItemDrop>().m_itemData.m_icon = new Sprite { name = w[1] };
                items.m_items.Add(item);
            }
        }
        zones.LocationsGenerated = true;
        main.AddComponent<Plugin>();
        return main;
    }

    /// <summary>The words of each line that has two or more.</summary>
    public static string[][] Words(IEnumerable<string> lines)
    {
        return lines.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 1).ToArray();
    }
}
