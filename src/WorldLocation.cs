/*
 * Display name plus world position; as a struct, assignments copy both fields.
 */
using UnityEngine;

namespace SeedMap
{
    /// <summary>A world location as shown on the map: position plus the name to display.</summary>
    internal struct WorldLocation
    {
        public string Name;
        public Vector3 Position;
    }
}
