/*
 * Runs only once per process on a dedicated server, after the game has placed its locations. On
 * the first qualifying Tick it builds the map panel as a smoke test, logs every location type and
 * icon lookup, and creates a LocationGenerator. Each later Tick advances that generator one slice
 * until Done, then compares its results with the server's real location instances. Tick must be
 * called repeatedly: s_generator and s_watch carry progress between calls, and s_done stops all
 * further work. Everything is reported through Plugin.Log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SeedMap
{
    /// <summary>
    /// Dedicated server only: runs the client generator once on the server and compares
    /// against what the server actually spawned. Nobody can see the server's UI and a
    /// dedicated server never sees real player positions, so this is how the calculation
    /// gets validated without anyone having to use it with friends.
    /// Diagnostic only, gated behind the ValidateOnServer setting, harmless to leave on.
    /// </summary>
    internal static class ServerValidation
    {
        /// <summary>
        /// Created on the first qualifying Tick; while it is null, the one-time checks have not run
        /// yet.
        /// </summary>
        private static LocationGenerator s_generator;
        /// <summary>
        /// Set once the comparison is logged and never reset in this class, so validation runs at
        /// most once per process.
        /// </summary>
        private static bool s_done;

        private static void TryBuildPanel()
        {
            // Any exception is logged and swallowed, so a panel failure never stops the checks and
            // calculation that Tick runs next.
            try
            {
                // Minimap.instance can be null here, so any loaded Minimap object serves as the
                // fallback; FindObjectsOfTypeAll also returns inactive ones.
                Minimap minimap = Minimap.instance ??
                    Resources.FindObjectsOfTypeAll<Minimap>().FirstOrDefault();
                if (minimap == null) { Plugin.Log.LogInfo("Validation: no minimap on this server, panel not tested."); return; }

                MapPanel.Tick(minimap, MapOverlay.Enabled, MapOverlay.Counts);

                Transform panelRoot = minimap.m_largeRoot.transform.Find("SeedMapPanel");
                // The true argument makes inactive toggles count too.
                int toggles = panelRoot == null ? 0 : panelRoot.GetComponentsInChildren<Toggle>(true).Length;
                Plugin.Log.LogInfo("Validation: panel built=" + (panelRoot != null) + ", toggles=" + toggles);
            }
            catch (Exception e) { Plugin.Log.LogError("Validation: panel failed: " + e); }
        }

        /// <summary>
        /// Logs whether every configured icon prefab can be found, and which locations
        /// fall back to "Other".
        /// </summary>
        private static void CheckIcons()
        {
            foreach (Category c in Catalog.Categories)
            {
                if (string.IsNullOrEmpty(c.IconItem)) { continue; }
                // Item prefabs are tried first, then scene prefabs; a missing ObjectDB or
                // ZNetScene instance makes that lookup count as not found.
                bool ok = ObjectDB.instance?.GetItemPrefab(c.IconItem) != null ||
                          ZNetScene.instance?.GetPrefab(c.IconItem) != null;
                Plugin.Log.LogInfo("Validation: icon " + c.IconItem + " for " + c.Id + ": " + (ok ? "ok" : "MISSING"));
            }

            // Uses the same filter as DumpLocationTypes: enabled types with a nonzero quantity
            // whose name Catalog.For maps to the Other category, sorted by name.
            IOrderedEnumerable<string> unknown = ZoneSystem.instance.m_locations
                .Where(l => l.m_enable && l.m_quantity != 0)
                .Select(l => l.m_prefab.Name)
                .Where(n => Catalog.For(n).Id == "Other")
                .OrderBy(n => n);
            Plugin.Log.LogInfo("Validation: in 'Other': " + string.Join(", ", unknown));
        }

        internal static void Tick()
        {
            if (s_done || !Plugin.ValidateOnServer.Value) { return; }

            ZoneSystem zs = ZoneSystem.instance;
            // Waits until the server has finished placing locations, because Compare uses
            // m_locationInstances as the reference.
            if (zs == null || ZNet.instance == null || !ZNet.instance.IsDedicated() || !zs.LocationsGenerated) { return; }

            if (s_generator == null)
            {
                TryBuildPanel();
                DumpLocationTypes(zs);
                CheckIcons();

                s_generator = new LocationGenerator(zs);
                Plugin.Log.LogInfo("Validation: calculating locations the client way...");
            }

            // The stopwatch is never reset, so Elapsed sums only the time spent inside Step across
            // all ticks, without the frames in between.
            s_watch.Start();
            s_generator.Step(0.25);
            s_watch.Stop();

            if (!s_generator.Done) { return; }
            // Set before logging, so an exception below cannot run anything again. Example for the
            // estimate: 12 s of CPU time at a 5 ms budget is 12 / 0.005 = 2400 frames, which is 40
            // s at 60 fps, logged as 0.7 minutes.
            s_done = true;

            // The client spends at most GenerationBudgetMs per frame on this,
            // so compare that configured budget against what this machine just measured.
            Plugin.Log.LogInfo(
                string.Format("Validation: calculation took {0:0.0} s of CPU time ", s_watch.Elapsed.TotalSeconds) +
                string.Format("(about {0:0.0} minutes on a client at 60 fps with the configured budget)",
                              s_watch.Elapsed.TotalSeconds / (Plugin.GenerationBudgetMs.Value / 1000.0) / 60.0 / 60.0));

            // Both sides go through the same conversion, so names and positions are compared in
            // the same form.
            List<WorldLocation> real = zs.m_locationInstances.Values.Select(LocationStore.ToWorldLocation).ToList();
            List<WorldLocation> calculated = s_generator.Results.Select(LocationStore.ToWorldLocation).ToList();

            Compare(real, calculated);
        }

        /// <summary>
        /// The raw data the game works with. Useful for checking which Map Filters
        /// categories need new entries when the game gets new locations.
        /// </summary>
        private static void DumpLocationTypes(ZoneSystem zs)
        {
            foreach (ZoneSystem.ZoneLocation zoneLocation in zs.m_locations
                .Where(l => l.m_enable && l.m_quantity != 0)
                .OrderBy(l => l.m_prefab.Name))
            {
                Plugin.Log.LogInfo(
                    string.Format("LOCTYPE {0} | biome={1} qty={2} unique={3} ",
                                  zoneLocation.m_prefab.Name, zoneLocation.m_biome, zoneLocation.m_quantity, zoneLocation.m_unique) +
                    string.Format("iconAlways={0} iconPlaced={1} group={2} prio={3}",
                                  zoneLocation.m_iconAlways, zoneLocation.m_iconPlaced, zoneLocation.m_group, zoneLocation.m_prioritized));
            }
        }

        /// <summary>
        /// Matches by exact position first. The rest are compared as sets per location,
        /// because identical twins (swamp / troll caves) share a position exactly and
        /// which one lands on which instance is unknowable at this point.
        /// </summary>
        private static void Compare(List<WorldLocation> real, List<WorldLocation> calculated)
        {
            // Each calculated entry counts as identical when any real entry has its key. Example:
            // 3 real and 3 calculated, 2 keys shared, gives identical=2 (66.7%), and the remaining
            // calculated one is listed below as extra. An empty real list logs 0.0% rather than
            // dividing by zero.
            HashSet<string> realKeys = new HashSet<string>(real.Select(Key));
            int exact = calculated.Count(l => realKeys.Contains(Key(l)));
            Plugin.Log.LogInfo("Validation: real=" + real.Count + " calculated=" + calculated.Count + " identical=" + exact +
                               " (" + (real.Count == 0 ? 0 : 100f * exact / real.Count).ToString("0.0") + "%)");

            // Calculated locations without a real counterpart at the same position.
            foreach (IGrouping<string, WorldLocation> group in calculated.Where(l => !realKeys.Contains(Key(l))).GroupBy(l => l.Name).OrderBy(g => g.Key))
            {
                Plugin.Log.LogInfo("Validation: extra " + group.Key + ": " + group.Count());
            }

            // The second pass works from the real side, so each location name reports its real
            // instances that were missed; names with every instance matched stay silent.
            HashSet<string> calculatedKeys = new HashSet<string>(calculated.Select(Key));
            foreach (IGrouping<string, WorldLocation> group in real.GroupBy(l => l.Name).OrderBy(g => g.Key))
            {
                int same = group.Count(l => calculatedKeys.Contains(Key(l)));
                if (same != group.Count())
                {
                    Plugin.Log.LogInfo("Validation: " + group.Key + ": " + same + "/" + group.Count() + " identical");
                }
            }
        }

        /// <summary>
        /// x and z are rounded to whole units and height is ignored, so 10.4 and 9.6 both become 10
        /// and count as the same spot.
        /// </summary>
        private static string Key(WorldLocation l) { return l.Name + "@" + Mathf.RoundToInt(l.Position.x) + "," + Mathf.RoundToInt(l.Position.z); }
        /// <summary>
        /// Static initializers run before any static method here, so declaring this last does not
        /// matter.
        /// </summary>
        private static readonly Stopwatch s_watch = new Stopwatch();
    }
}
