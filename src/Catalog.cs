/*
 * The map's categories, in the order of their Strings ids, each claiming the location names that
 * start with one of its prefixes. A name that no prefix claims falls to "Other", the last one.
 */
using System;
using System.Linq;

namespace SeedMap
{
    /// <summary>One toggle of the panel: a Strings id, the item whose icon its pins show, and its name prefixes.</summary>
    internal class Category
    {
        internal readonly string Id;
        /// <summary>An item prefab of the game; empty when the category has no icon.</summary>
        internal readonly string IconItem;
        internal readonly string[] Prefixes;

        internal Category(string id, string iconItem, params string[] prefixes)
        {
            Id = id;
            IconItem = iconItem;
            Prefixes = prefixes;
        }
    }

    /// <summary>All categories, and which one a location name belongs to.</summary>
    internal static class Catalog
    {
        internal static readonly Category[] Categories = new Category[] {
            new Category("Bosses", "TrophyEikthyr", "Eikthyrnir", "GDKing", "Bonemass", "Dragonqueen", "GoblinKing", "Mistlands_DvergrBossEntrance", "FaderLocation"),
            new Category("Traders", "Coins", "Vendor_BlackForest", "Hildir_camp", "BogWitch_Camp"),
            new Category("HildirQuests", "chest_hildir1", "Hildir_cave", "Hildir_crypt", "Hildir_plainsfortress"),
            new Category("StartTemple", "", "StartTemple"),
            new Category("Crypts", "TrophySkeleton", "Crypt"),
            new Category("TrollCaves", "TrophyFrostTroll", "TrollCave"),
            new Category("SunkenCrypts", "TrophyDraugr", "SunkenCrypt"),
            new Category("FrostCaves", "TrophyCultist", "MountainCave"),
            new Category("InfestedMines", "TrophySeeker", "Mistlands_DvergrTownEntrance"),
            new Category("Fortresses", "TrophyCharredMelee", "CharredFortress"),
            new Category("MorgenHoles", "TrophyMorgen", "MorgenHole"),
            new Category("Runestones", "", "Runestone"),
            new Category("DragonEggs", "DragonEgg", "DrakeNest"),
            new Category("FulingVillages", "TrophyGoblin", "GoblinCamp"),
            new Category("TarPits", "Tar", "TarPit"),
            new Category("DvergrOutposts", "TrophyDvergr", "Mistlands_Harbour", "Mistlands_Excavation"),
            new Category("Giants", "Softtissue", "Mistlands_Giant"),
            new Category("Villages", "TrophyDraugrElite", "WoodVillage", "WoodFarm"),
            new Category("Unique", ""),
            new Category("Other", ""),
        };

        /// <summary>The first category with a prefix that the name starts with, else Other.</summary>
        internal static Category For(string prefabName)
        {
            return Categories.FirstOrDefault(c => c.Prefixes.Any(p => prefabName.StartsWith(p, StringComparison.Ordinal))) ??
                   Categories[Categories.Length - 1];
        }
    }
}
