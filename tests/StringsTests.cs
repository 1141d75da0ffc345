/*
 * The translations job, and the categories' texts. The game's singletons are static, so no two
 * tests run at once.
 */
using SeedMap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StringsTests
{
    [Fact]
    public void TextsFollowTheSelectedLanguage()
    {
        // With no Localization instance, Get returns the English text and Game returns its
        // fallback.
        Localization.instance = null;
        Assert.Equal("Traders", Strings.Get("Traders"));
        Assert.Equal("fallback", Strings.Game("$place", "fallback"));

        Localization.instance = new Localization { m_language = "German" };
        Assert.Equal("Händler", Strings.Get("Traders"));
        // Format puts 12 into the German "Count" text, while an unknown id comes back unchanged.
        Assert.Equal("12 Orte", Strings.Format("Count", 12));
        Assert.Equal("NoSuchId", Strings.Get("NoSuchId"));
        // Game uses the fallback until the game's own word table holds the key.
        Assert.Equal("fallback", Strings.Game("$place", "fallback"));
        Localization.instance.m_words["$place"] = "Ort";
        Assert.Equal("Ort", Strings.Game("$place", "fallback"));

        // A language with no translations falls back to English.
        Localization.instance.m_language = "Klingon";
        Assert.Equal("Traders", Strings.Get("Traders"));
    }

    [Fact]
    public void NamesGoToTheCategoryOfTheirPrefixElseOther()
    {
        // A name goes to the category whose prefix it starts with, so SunkenCrypt4 lands in
        // SunkenCrypts, not Crypts.
        Assert.Equal("TrollCaves", Catalog.For("TrollCave02").Id);
        Assert.Equal("SunkenCrypts", Catalog.For("SunkenCrypt4").Id);
        Assert.Equal("Other", Catalog.For("Waymarker01").Id);
        Localization.instance = new Localization { m_language = "German" };
        // Every category must have a German text that differs from its id.
        Assert.All(Catalog.Categories, c => Assert.NotEqual(c.Id, Strings.Get(c.Id)));
    }
}
