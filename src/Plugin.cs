/*
 * The start: BepInEx creates the plug-in and calls Awake, which binds the settings; Unity calls
 * Update every frame, which drives the server validation and the client's map overlay.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace SeedMap
{
    /// <summary>The plug-in that BepInEx loads.</summary>
    [BepInPlugin("seedmap", "SeedMap", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        internal static ManualLogSource Log;
        internal static ConfigEntry<bool> ValidateOnServer;
        internal static ConfigEntry<int> GenerationBudgetMs;

        private void Awake()
        {
            Log = Logger;
            ValidateOnServer = Config.Bind("Debug", "ValidateOnServer", false, "On a dedicated server, log once how the calculation compares with the real locations.");
            GenerationBudgetMs = Config.Bind("General", "GenerationBudgetMs", 5, "Milliseconds a frame that the client spends calculating.");
        }

        private void Update()
        {
            ServerValidation.Tick();
            MapOverlay.Tick();
        }
    }
}
