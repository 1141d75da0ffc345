/*
 * The rules of the client's calculation, on stand-in worlds.
 */
using System;
using System.Linq;
using SeedMap;
using UnityEngine;
using Xunit;

public class GeneratorTests
{
    /// <summary>
    /// Runs whatever world World.Load set up last. It allows one second per Step, so each call
    /// usually tries many zones before Done.
    /// </summary>
    internal static LocationGenerator Finished()
    {
        LocationGenerator generator = new LocationGenerator(ZoneSystem.instance);
        while (!generator.Done) { generator.Step(1); }
        return generator;
    }

    private static float[] Xs(int seed)
    {
        // Each call loads a new world, so the two seeds in the test below never share generator
        // state.
        World.Load(new[] { "seed " + seed, "type Crypt2 BlackForest 5" }, false);
        return Finished().Results.Select(r => r.m_position.x).ToArray();
    }

    [Fact]
    public void TheSameSeedGivesTheSameResults()
    {
        Assert.Equal(Xs(4711), Xs(4711));
        Assert.NotEqual(Xs(4711), Xs(4712));
    }

    [Fact]
    public void BiomeDistanceAndQuantityAreHonoured()
    {
        // Nowhere has no max, so its range is 10000 m, but this world is only ocean beyond that.
        // It spends all its tries and places nothing, which leaves only the troll caves to check.
        World.Load(new[] { "seed 4711", "type TrollCave02 BlackForest 8", "type Nowhere Ocean 3" }, false);
        ZoneSystem.instance.m_locations[0].m_minDistance = 2000;
        ZoneSystem.instance.m_locations[0].m_maxDistance = 2500;
        // A position is at most 32 m off its zone centre, so dividing by 64 and rounding gives the
        // zone back. For example, 2090 / 64 ≈ 32.7 rounds to 33, which gives 2112.
        var zones = Finished().Results.Select(r => (x: Mathf.RoundToInt(r.m_position.x / 64) * 64f, z: Mathf.RoundToInt(r.m_position.z / 64) * 64f)).ToList();

        // Eight distinct zones show that the quantity was met and that no zone was used twice.
        Assert.Equal(8, zones.Distinct().Count());
        Assert.All(zones, c => Assert.Equal(Heightmap.Biome.BlackForest, WorldGenerator.instance.GetBiome(c.x, c.z)));
        Assert.All(zones, c => Assert.InRange(Math.Sqrt(c.x * c.x + c.z * c.z), 2000, 2500));
    }

    [Fact]
    public void PrioritizedTypesArePlacedFirst()
    {
        World.Load(new[] { "seed 4711", "type Crypt2 Meadows 2", "type Eikthyrnir Meadows 1 prioritized" }, false);
        Assert.Equal("Eikthyrnir", Finished().Results[0].m_location.m_prefab.Name);
    }

    [Fact]
    public void ATinyBudgetNeedsSeveralSteps()
    {
        World.Load(new[] { "seed 4711", "type Crypt2 BlackForest 3" }, false);
        LocationGenerator generator = new LocationGenerator(ZoneSystem.instance);
        // A zero budget still tries one zone, which cannot place all three crypts.
        generator.Step(0);
        Assert.False(generator.Done);
    }
}
