/*
 * Places the location types from the seed alone, as a client can. Each type has its own random
 * sequence from the seed and its name, and tries random 64 m zones within its distance range until
 * its quantity stands or its tries are spent; a zone takes one location, in the type's biomes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

namespace SeedMap
{
    /// <summary>Calculates one world's locations, a time slice at a time.</summary>
    internal class LocationGenerator
    {
        private const float ZoneSize = 64f;
        private const int MaxTries = 100000;

        private readonly List<ZoneSystem.ZoneLocation> m_types;
        private readonly int m_seed = WorldGenerator.instance.GetSeed();
        private readonly HashSet<Vector2i> m_taken = new HashSet<Vector2i>();
        /// <summary>The type being placed, its random sequence, its placed locations and its tries.</summary>
        private int m_type, m_placed, m_tries;
        private System.Random m_random;

        internal List<ZoneSystem.LocationInstance> Results { get; } = new List<ZoneSystem.LocationInstance>();
        internal bool Done { get { return m_type >= m_types.Count; } }
        /// <summary>The share of types done, 0 to 1.</summary>
        internal float Progress { get { return Done ? 1f : (float)m_type / m_types.Count; } }

        /// <summary>Takes the enabled types with a nonzero quantity, prioritized ones first.</summary>
        internal LocationGenerator(ZoneSystem zs)
        {
            m_types = zs.m_locations.Where(l => l.m_enable && l.m_quantity != 0).OrderByDescending(l => l.m_prioritized).ToList();
        }

        /// <summary>Tries zones until the seconds have passed in this call, at least once, or all is done.</summary>
        internal void Step(double seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Done)
            {
                TryZone();
                if (watch.Elapsed.TotalSeconds >= seconds) { return; }
            }
        }

        private void TryZone()
        {
            ZoneSystem.ZoneLocation type = m_types[m_type];
            if (m_random == null) { m_random = new System.Random(unchecked(m_seed + StableHash(type.m_prefab.Name))); }
            m_tries++;

            // A max of 0 means the whole world, 10000 m.
            float maxDistance = type.m_maxDistance == 0 ? 10000f : type.m_maxDistance;
            int zones = (int)(maxDistance / ZoneSize);
            Vector2i zone = new Vector2i(m_random.Next(-zones, zones + 1), m_random.Next(-zones, zones + 1));
            float x = zone.x * ZoneSize, z = zone.y * ZoneSize, distance = (float)System.Math.Sqrt(x * x + z * z);
            if (distance >= type.m_minDistance && distance <= maxDistance && !m_taken.Contains(zone) &&
                (WorldGenerator.instance.GetBiome(x, z) & type.m_biome) != 0)
            {
                Vector3 position = new Vector3(x + (float)(m_random.NextDouble() - 0.5) * ZoneSize, 0f, z + (float)(m_random.NextDouble() - 0.5) * ZoneSize);
                Results.Add(new ZoneSystem.LocationInstance { m_location = type, m_position = position });
                m_taken.Add(zone);
                m_placed++;
            }

            if (m_placed >= type.m_quantity || m_tries >= MaxTries)
            {
                m_type++;
                m_placed = m_tries = 0;
                m_random = null;
            }
        }

        /// <summary>A hash of the name that is the same in every run, unlike string.GetHashCode.</summary>
        private static int StableHash(string name)
        {
            int hash = 17;
            foreach (char c in name) { hash = unchecked(hash * 31 + c); }
            return hash;
        }
    }
}
