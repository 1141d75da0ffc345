/*
 * Looks panel texts up by id in a fixed table whose columns follow s_languages. The column comes
 * from the language that the game's Localization reports, and falls back to the English first
 * column when that language is missing or not listed. Get and Format serve the add-on's own
 * labels, while Game asks the game's Localization for a token, so specific place names read as
 * they do on the in-game map. Both paths handle a null Localization.instance by returning English
 * or the caller's fallback.
 */
using System;
using System.Collections.Generic;

namespace SeedMap
{
    /// <summary>
    /// Own translations for the panel, picked by the game's selected language,
    /// falling back to English.
    ///
    /// New language: add it to s_languages and a matching text to every entry below.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Read on every Get call rather than cached, so a change of the selected language takes
        /// effect at the next lookup. With no Localization instance it reports English, which is
        /// column 0.
        /// </summary>
        internal static string Language
        {
            get { return Localization.instance == null ? "English" : Localization.instance.GetSelectedLanguage(); }
        }

        /// <summary>
        /// For an unknown key this returns the id itself, so a misspelt id shows as raw text on the
        /// panel instead of throwing. Example: with Language "German", IndexOf finds 2 and
        /// "Traders" yields "Händler"; with a language absent from s_languages, IndexOf gives -1
        /// and column 0, English, is used.
        /// </summary>
        internal static string Get(string id)
        {
            string[] line;
            if (!s_texts.TryGetValue(id, out line)) { return id; }
            int index = Array.IndexOf(s_languages, Language);
            return line[index < 0 ? 0 : index];
        }

        /// <summary>
        /// Substitutes arg for {0} in the chosen text, so each translation places the number
        /// itself: "Count" gives "12 locations" in English but "Мест: 12" in Russian. A text with
        /// any placeholder beyond {0} would make string.Format throw, because only one argument is
        /// passed. An unknown id has no braces, so it comes back unchanged.
        /// </summary>
        internal static string Format(string id, object arg) { return string.Format(Get(id), arg); }

        /// <summary>
        /// Names of specific locations, from the game's own localization so they always
        /// match the in-game map's wording.
        /// </summary>
        internal static string Game(string token, string fallback)
        {
            // Unlike Get, this never consults s_texts: the caller supplies both the game token and
            // the text to use when the game cannot translate it.
            if (Localization.instance == null) { return fallback; }
            string value = Localization.instance.Localize(token);
            // A null or empty result, or one starting with "[", counts as untranslated and is
            // replaced by the fallback, so a bracketed result never reaches the panel.
            return !string.IsNullOrEmpty(value) && !value.StartsWith("[") ? value : fallback;
        }

        /// <summary>
        /// Sets the column order of every s_texts row, and each row must hold at least this many
        /// entries or Get throws for the later languages. Names are compared exactly with what
        /// GetSelectedLanguage returns, so any spelling that differs sends that language to
        /// English. Adding a language means appending it here and appending its text at the same
        /// position in every row.
        /// </summary>
        private static readonly string[] s_languages = new string[] {
            "English", "Spanish", "German", "French", "Portuguese_Brazilian", "Russian", "Polish", "Italian" };

        // English, then every other language.
        private static readonly Dictionary<string, string[]> s_texts = new Dictionary<string, string[]>
        {
            { "Bosses",          new string[] { "Bosses", "Jefes", "Bosse", "Boss", "Chefes", "Боссы", "Bossowie", "Boss" } },
            { "Traders",         new string[] { "Traders", "Comerciantes", "Händler", "Marchands", "Comerciantes", "Торговцы", "Handlarze", "Mercanti" } },
            { "HildirQuests",    new string[] { "Hildir's quests", "Misiones de Hildir", "Hildirs Aufträge", "Quêtes de Hildir", "Missões de Hildir", "Задания Хильдир", "Zadania Hildir", "Missioni di Hildir" } },
            { "StartTemple",     new string[] { "Sacrificial stones", "Piedras de sacrificio", "Opfersteine", "Pierres sacrificielles", "Pedras sacrificiais", "Жертвенные камни", "Kamienie ofiarne", "Pietre sacrificali" } },
            { "Crypts",          new string[] { "Burial chambers", "Cámaras funerarias", "Grabkammern", "Chambres funéraires", "Câmaras funerárias", "Погребальные камеры", "Komory grobowe", "Camere sepolcrali" } },
            { "TrollCaves",      new string[] { "Troll caves", "Cuevas de trol", "Trollhöhlen", "Grottes de trolls", "Cavernas de troll", "Пещеры троллей", "Jaskinie trolli", "Caverne dei troll" } },
            { "SunkenCrypts",    new string[] { "Sunken crypts", "Criptas hundidas", "Versunkene Krypten", "Cryptes englouties", "Criptas submersas", "Затонувшие склепы", "Zatopione krypty", "Cripte sommerse" } },
            { "FrostCaves",      new string[] { "Frost caves", "Cuevas de hielo", "Frosthöhlen", "Grottes de givre", "Cavernas congeladas", "Ледяные пещеры", "Lodowe jaskinie", "Caverne di ghiaccio" } },
            { "InfestedMines",   new string[] { "Infested mines", "Minas infestadas", "Befallene Minen", "Mines infestées", "Minas infestadas", "Заражённые шахты", "Zainfekowane kopalnie", "Miniere infestate" } },
            { "Fortresses",      new string[] { "Charred fortresses", "Fortalezas carbonizadas", "Verkohlte Festungen", "Forteresses calcinées", "Fortalezas carbonizadas", "Обугленные крепости", "Zwęglone fortece", "Fortezze carbonizzate" } },
            { "MorgenHoles",     new string[] { "Morgen holes", "Guaridas de morgen", "Morgen-Höhlen", "Repaires de morgens", "Covis de morgen", "Логова моргенов", "Nory morgenów", "Tane dei morgen" } },
            { "Runestones",      new string[] { "Runestones", "Piedras rúnicas", "Runensteine", "Pierres runiques", "Pedras rúnicas", "Рунные камни", "Kamienie runiczne", "Pietre runiche" } },
            { "DragonEggs",      new string[] { "Dragon egg nests", "Nidos de dragón", "Drachennester", "Nids de dragon", "Ninhos de dragão", "Драконьи гнёзда", "Smocze gniazda", "Nidi di drago" } },
            { "FulingVillages",  new string[] { "Fuling villages", "Aldeas de fulings", "Fuling-Dörfer", "Villages fulings", "Vilas de fulings", "Деревни фулингов", "Wioski fulingów", "Villaggi dei fuling" } },
            { "TarPits",         new string[] { "Tar pits", "Pozos de brea", "Teergruben", "Fosses de goudron", "Poços de piche", "Смоляные ямы", "Doły smołowe", "Pozze di catrame" } },
            { "DvergrOutposts",  new string[] { "Dvergr outposts", "Puestos dvergr", "Dvergr-Außenposten", "Avant-postes dvergrs", "Postos dvergr", "Аванпосты двергров", "Posterunki dvergrów", "Avamposti dvergr" } },
            { "Giants",          new string[] { "Giant remains", "Restos de gigantes", "Überreste von Riesen", "Restes de géants", "Restos de gigantes", "Останки великанов", "Szczątki olbrzymów", "Resti di giganti" } },
            { "Villages",        new string[] { "Abandoned villages", "Aldeas abandonadas", "Verlassene Dörfer", "Villages abandonnés", "Vilas abandonadas", "Заброшенные деревни", "Opuszczone wioski", "Villaggi abbandonati" } },
            { "Unique",          new string[] { "Unique places", "Lugares únicos", "Einzigartige Orte", "Lieux uniques", "Lugares únicos", "Уникальные места", "Unikalne miejsca", "Luoghi unici" } },
            { "Other",           new string[] { "Everything else", "Todo lo demás", "Alles andere", "Tout le reste", "Todo o resto", "Всё остальное", "Wszystko inne", "Tutto il resto" } },
            { "Fog",             new string[] { "Biomes without fog", "Biomas sin niebla", "Biome ohne Nebel", "Biomes sans brouillard", "Biomas sem névoa", "Биомы без тумана", "Biomy bez mgły", "Biomi senza nebbia" } },
            { "Calculating",     new string[] { "Calculating locations... {0}%", "Calculando ubicaciones... {0}%", "Orte werden berechnet... {0}%", "Calcul des lieux... {0}%", "Calculando locais... {0}%", "Вычисление мест... {0}%", "Obliczanie miejsc... {0}%", "Calcolo dei luoghi... {0}%" } },
            { "Count",           new string[] { "{0} locations", "{0} ubicaciones", "{0} Orte", "{0} lieux", "{0} locais", "Мест: {0}", "Miejsc: {0}", "{0} luoghi" } },
            { "Exact",           new string[] { "exact", "exactas", "exakt", "exacts", "exatos", "точно", "dokładne", "esatti" } },
            { "FromSeed",        new string[] { "from the seed", "desde la semilla", "aus dem Seed", "depuis la graine", "pela semente", "по сиду", "z ziarna", "dal seed" } },
            { "Waiting",         new string[] { "Waiting for the world...", "Esperando al mundo...", "Warte auf die Welt...", "En attente du monde...", "Aguardando o mundo...", "Ожидание мира...", "Oczekiwanie na świat...", "In attesa del mondo..." } },
            { "Unsupported",     new string[] { "Game version not supported", "Versión del juego no soportada", "Spielversion nicht unterstützt", "Version du jeu non prise en charge", "Versão do jogo não suportada", "Версия игры не поддерживается", "Nieobsługiwana wersja gry", "Versione del gioco non supportata" } },
            { "Possible",        new string[] { "possible", "posible", "möglich", "possible", "possível", "возможно", "możliwe", "possibile" } },
            { "DeepNorthBoss",   new string[] { "Deep North boss", "Jefe del Norte Profundo", "Boss des Hohen Nordens", "Boss du Grand Nord", "Chefe do Norte Profundo", "Босс Глубокого Севера", "Boss Dalekiej Północy", "Boss del Profondo Nord" } },
            { "AncientStation",  new string[] { "Ancient table", "Mesa antigua", "Uralter Tisch", "Table ancienne", "Mesa antiga", "Древний стол", "Starożytny stół", "Tavolo antico" } },
        };
    }
}
