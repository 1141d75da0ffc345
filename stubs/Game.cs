/*
 * Stand-in for the game's assembly: the singletons and data SeedMap reads, holding what the
 * example or a test puts in. No server places locations and no map is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Biome = Heightmap.Biome;

public class Minimap : MonoBehaviour
{
    public enum PinType { Icon0 }

    public class PinData { public Vector3 m_pos; public string m_name; public Sprite m_icon; }

    public static Minimap instance;
    public GameObject m_largeRoot;
    public readonly List<PinData> m_pins = new List<PinData>();

    private void Awake() { instance = this; m_largeRoot = new GameObject("large"); }

    public PinData AddPin(Vector3 pos, PinType type, string name, bool save, bool isChecked)
    {
        PinData pin = new PinData { m_pos = pos, m_name = name };
        m_pins.Add(pin);
        return pin;
    }

    public void RemovePin(PinData pin) { m_pins.Remove(pin); }
}

public class ZoneSystem : MonoBehaviour
{
    public class ZoneLocation
    {
        public bool m_enable, m_unique, m_iconAlways, m_iconPlaced, m_prioritized;
        public SoftReference<GameObject> m_prefab;
        public Heightmap.Biome m_biome;
        public int m_quantity;
        public string m_group;
        public float m_minDistance, m_maxDistance;
    }

    public struct LocationInstance { public ZoneLocation m_location; public Vector3 m_position; }

    public static ZoneSystem instance;
    public List<ZoneLocation> m_locations = new List<ZoneLocation>();
    public Dictionary<Vector2i, LocationInstance> m_locationInstances = new Dictionary<Vector2i, LocationInstance>();
    public bool LocationsGenerated { get; set; }
    private void Awake() { instance = this; }
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;
    public bool m_dedicated;
    private void Awake() { instance = this; }
    public bool IsDedicated() { return m_dedicated; }
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;
    public List<GameObject> m_items = new List<GameObject>();
    private void Awake() { instance = this; }
    public GameObject GetItemPrefab(string name) { return m_items.Find(i => i.name == name); }
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    private void Awake() { instance = this; }
    public GameObject GetPrefab(string name) { return m_prefabs.Find(p => p.name == name); }
}

public class ItemDrop : MonoBehaviour
{
    public class ItemData { public Sprite m_icon; public Sprite GetIcon() { return m_icon; } }

    public ItemData m_itemData = new ItemData();
}

public class Localization
{
    public static Localization instance;
    public string m_language = "English";
    public Dictionary<string, string> m_words = new Dictionary<string, string>();
    public string GetSelectedLanguage() { return m_language; }

    /// <summary>The token's translation, else the token in brackets.</summary>
    public string Localize(string token)
    {
        string word;
        return m_words.TryGetValue(token, out word) ? word : "[" + token + "]";
    }
}

public class WorldGenerator
{
    private static readonly Biome[] s_rings = { Biome.Meadows, Biome.BlackForest, Biome.Swamp, Biome.Mountain, Biome.Plains, Biome.Mistlands, Biome.AshLands };

    public static WorldGenerator instance;
    private readonly int m_seed;
    public WorldGenerator(int seed) { m_seed = seed; }
    public int GetSeed() { return m_seed; }

    /// <summary>Rings 1500 m wide from the centre out, the last up to 10000 m; ocean beyond.</summary>
    public Biome GetBiome(float wx, float wz)
    {
        double distance = Math.Sqrt(wx * wx + wz * wz);
        // The world here is fixed rings 1500 m wide around the centre. The game's own biomes come
        // from noise across the map, so placements in these tests and the example are not the
        // game's.
        return distance > 10000 ? Biome.Ocean : s_rings[Math.Min((int)(distance / 1500), s_rings.Length - 1)];
    }
}

public class Heightmap
{
    [Flags]
    public enum Biome { None = 0, Meadows = 1, Swamp = 2, Mountain = 4, BlackForest = 8, Plains = 16, AshLands = 32, DeepNorth = 64, Ocean = 256, Mistlands = 512 }
}

public struct Vector2i
{
    public int x, y;
    public Vector2i(int x, int y) { this.x = x; this.y = y; }
}

public class SoftReference<T>
{
    public string Name { get; }
    public SoftReference(string name) { Name = name; }
}
