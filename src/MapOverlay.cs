/*
 * The client's map job: once a world is loaded, it calculates the locations a few milliseconds a
 * frame, counts them per category, and keeps a pin for each location of an enabled category.
 * Another world starts it over; on a dedicated server it does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SeedMap
{
    /// <summary>Calculated locations as pins on the large map, filtered by category.</summary>
    internal static class MapOverlay
    {
        /// <summary>Category id to whether its pins are shown; the panel's toggles write it.</summary>
        internal static readonly Dictionary<string, bool> Enabled = Catalog.Categories.ToDictionary(c => c.Id, c => true);
        /// <summary>Category id to its number of locations; null until the calculation is done.</summary>
        internal static Dictionary<string, int> Counts;
        /// <summary>The calculation while it runs, else null.</summary>
        internal static LocationGenerator Generator;

        private static ZoneSystem s_world;
        private static ILookup<string, WorldLocation> s_locations;
        /// <summary>The pins shown, by category id.</summary>
        private static readonly Dictionary<string, List<Minimap.PinData>> s_pins = new Dictionary<string, List<Minimap.PinData>>();

        internal static void Tick()
        {
            if (ZNet.instance == null || ZNet.instance.IsDedicated() || ZoneSystem.instance == null ||
                WorldGenerator.instance == null || Minimap.instance == null) { return; }

            if (ZoneSystem.instance != s_world)
            {
                foreach (string id in s_pins.Keys.ToList()) { HidePins(id); }
                s_world = ZoneSystem.instance;
                Counts = null;
                Generator = new LocationGenerator(s_world);
            }

            if (Generator != null)
            {
                Generator.Step(Plugin.GenerationBudgetMs.Value / 1000.0);
                if (Generator.Done)
                {
                    s_locations = Generator.Results.Select(LocationStore.ToWorldLocation).ToLookup(l => Catalog.For(l.Name).Id);
                    Counts = Catalog.Categories.ToDictionary(c => c.Id, c => s_locations[c.Id].Count());
                    Generator = null;
                }
            }

            MapPanel.Tick(Minimap.instance, Enabled, Counts);
            if (Counts == null) { return; }

            foreach (Category c in Catalog.Categories)
            {
                if (!Enabled[c.Id]) { HidePins(c.Id); }
                else if (!s_pins.ContainsKey(c.Id))
                {
                    Sprite icon = Icon(c.IconItem);
                    s_pins[c.Id] = s_locations[c.Id].Select(l => AddPin(l, icon)).ToList();
                }
            }
        }

        private static Minimap.PinData AddPin(WorldLocation location, Sprite icon)
        {
            Minimap.PinData pin = Minimap.instance.AddPin(location.Position, Minimap.PinType.Icon0, location.Name, false, false);
            pin.m_icon = icon;
            return pin;
        }

        private static void HidePins(string id)
        {
            List<Minimap.PinData> pins;
            if (!s_pins.TryGetValue(id, out pins)) { return; }
            pins.ForEach(Minimap.instance.RemovePin);
            s_pins.Remove(id);
        }

        /// <summary>The item's icon from ObjectDB, else ZNetScene; null when not found.</summary>
        private static Sprite Icon(string item)
        {
            if (string.IsNullOrEmpty(item)) { return null; }
            GameObject prefab = ObjectDB.instance?.GetItemPrefab(item) ?? ZNetScene.instance?.GetPrefab(item);
            return prefab?.GetComponent<ItemDrop>()?.m_itemData.GetIcon();
        }
    }
}
