/*
 * Turns the game's location instances into WorldLocations, the form that is shown and compared.
 */
namespace SeedMap
{
    /// <summary>Conversions from the game's location data.</summary>
    internal static class LocationStore
    {
        /// <summary>The instance's prefab name and position.</summary>
        internal static WorldLocation ToWorldLocation(ZoneSystem.LocationInstance instance)
        {
            return new WorldLocation { Name = instance.m_location.m_prefab.Name, Position = instance.m_position };
        }
    }
}
