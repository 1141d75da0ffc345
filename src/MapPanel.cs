/*
 * The panel on the large map: a status text and one toggle per category. It is built once under
 * the map's large root and its texts are renewed at every Tick, in the game's selected language.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SeedMap
{
    /// <summary>The category toggles and the calculation's status.</summary>
    internal static class MapPanel
    {
        private const string PanelName = "SeedMapPanel";
        private const string StatusName = "Status";

        /// <summary>Builds the panel when the map has none yet, then updates its texts.</summary>
        internal static void Tick(Minimap minimap, Dictionary<string, bool> enabled, Dictionary<string, int> counts)
        {
            Transform panel = minimap.m_largeRoot.transform.Find(PanelName);
            if (panel == null) { panel = Build(minimap, enabled); }

            panel.Find(StatusName).GetComponent<Text>().text =
                counts != null ? Strings.Format("Count", counts.Values.Sum()) :
                MapOverlay.Generator != null ? Strings.Format("Calculating", Mathf.RoundToInt(MapOverlay.Generator.Progress * 100)) :
                Strings.Get("Waiting");

            foreach (Category c in Catalog.Categories)
            {
                panel.Find(c.Id).Find("Label").GetComponent<Text>().text = Strings.Get(c.Id) + (counts == null ? "" : " (" + counts[c.Id] + ")");
            }
        }

        private static Transform Build(Minimap minimap, Dictionary<string, bool> enabled)
        {
            Transform panel = new GameObject(PanelName).transform;
            panel.SetParent(minimap.m_largeRoot.transform);

            GameObject status = DefaultControls.CreateText(new DefaultControls.Resources());
            status.name = StatusName;
            status.transform.SetParent(panel);

            foreach (Category c in Catalog.Categories)
            {
                GameObject toggleObject = DefaultControls.CreateToggle(new DefaultControls.Resources());
                toggleObject.name = c.Id;
                toggleObject.transform.SetParent(panel);
                Toggle toggle = toggleObject.GetComponent<Toggle>();
                toggle.isOn = enabled[c.Id];
                string id = c.Id;
                toggle.onValueChanged.AddListener(on => enabled[id] = on);
            }
            return panel;
        }
    }
}
