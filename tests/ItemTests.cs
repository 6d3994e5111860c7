/*
 * Unit tests for the item classes: stack counts, weights and prices, copying, equality, weapon
 * loading and unloading, parsing special-item info text, matching SQL placeholders to parameters,
 * and writing one database row per item kind and reading it back. The factories build items with
 * fixed prices and weights, so every expected total can be worked out by hand. AllKinds yields one
 * item of each kind, and the placeholder test and the database test both walk it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Xunit;

public class ItemTests : SceneTest
{
    /// <summary>
    /// Items have the same size in every test, so size never explains a difference between two
    /// items.
    /// </summary>
    static readonly ItemSize size = new ItemSize(1, 2);

    /// <summary>
    /// Weighs 0.5 and costs 10 per unit, so a stack of 4 weighs 2 and costs 40. The icon path is
    /// the only argument the equality test varies.
    /// </summary>
    static AntiradinItem Antiradin(int count, string icon = "Icons/Antirad")
    {
        return new AntiradinItem("Antirad", "Lowers the dose", 0.5f, 10, size, icon, "Pickups/Antirad", count, 25, WearTypes.QuickSelect, WearState.Inventory);
    }

    /// <summary>
    /// Each round weighs 0.01 and costs 2, so 30 rounds add 0.3 weight and 60 price to a weapon.
    /// </summary>
    static AmmoItem Ammo(CALIBER caliber, int count)
    {
        return new AmmoItem("Rounds", "Ammo", 0.01f, 2, size, "Icons/Rounds", "Pickups/Rounds", count, caliber, WearTypes.None, WearState.Inventory);
    }

    /// <summary>
    /// The gun itself weighs 1 and costs 300. It takes 9x21 rounds, so passing ammo of another
    /// caliber exercises the rejection path.
    /// </summary>
    static WeaponItem Pistol(AmmoItem ammo)
    {
        return new WeaponItem("Pistol", "A pistol", 1, 300, size, "Icons/Pistol", "Pickups/Pistol", "Models/Pistol", CALIBER._9x21, 15, 0.7f, 0.8f, 30, 5, WearTypes.RightHand, WearState.Inventory, ammo);
    }

    /// <summary>Every item kind, with the values its row must hold.</summary>
    static IEnumerable<BaseItem> AllKinds()
    {
        yield return Ammo(CALIBER._5x45x39, 20);
        yield return Antiradin(2);
        yield return new BatteryItem("Battery", "d", 0.2f, 5, size, "Icons/Battery", "p", 3, 100, WearTypes.QuickSelect, WearState.Bag, 1);
        yield return new DrugItem("Medkit", "d", 0.3f, 50, size, "Icons/Medkit", "p", 1, "40", WearTypes.QuickSelect, WearState.Player, 2);
        yield return new EdibleItem("Bread", "d", 0.4f, 7, size, "Icons/Bread", "p", 2, WearTypes.QuickSelect, WearState.Inventory, "5", 300);
        yield return new FoodItem("Can", "d", 0.4f, 9, size, "Icons/Can", "p", 2, "5", 250, WearTypes.QuickSelect, WearState.Inventory);
        yield return new AquaItem("Water", "d", 0.5f, 3, size, "Icons/Water", "p", 1, "1", 0, WearTypes.QuickSelect, WearState.Inventory, 0);
        yield return new EnergyItem("Energy", "d", 0.3f, 12, size, "Icons/Energy", "p", 4, 20, WearTypes.QuickSelect, WearState.AllSaleItems);
        yield return new GarbageItem("Bolt", "d", 0.1f, 1, size, "Icons/Bolt", "p", 9, WearTypes.None, WearState.Inventory);
        yield return new SpecialItem("Detector", "d", 0.6f, 500, size, "Icons/Detector", "p", "radiationThreshold=2", "Prefabs/Detector", WearTypes.ArmorSlot, WearState.Inventory);
        yield return new ArmorItem("Suit", "d", 8, 900, size, "Icons/Suit", "p", null, WearTypes.Armor, WearState.Player);
        yield return Pistol(Ammo(CALIBER._9x21, 10));
    }

    [Fact]
    public void StackCountSplitUseAndText()
    {
        AntiradinItem item = Antiradin(4);
        List<int> counts = new List<int>();
        List<int> countsAtUse = new List<int>();
        item.OnUpdateCount += counts.Add;
        item.OnUseItem += () => countsAtUse.Add(item.Count);

        // Totals scale with Count: 4 × 0.5 = 2 weight and 4 × 10 = 40 price.
        Assert.Equal(2f, item.TotalWeight);
        Assert.Equal(40f, item.TotalPrice);

        // Copy(3) makes a separate stack of 3 and leaves the source at 4, and the item-specific
        // value carries over.
        AntiradinItem part = (AntiradinItem)item.Copy(3);
        Assert.Equal(3, part.Count);
        Assert.Equal(4, item.Count);
        Assert.Equal(item.AntiRadiation, part.AntiRadiation);

        // Using one unit drops 4 to 3. OnUseItem already sees 3, so the count changes before the
        // use event fires.
        item.UseItem();
        Assert.Equal(new[] { 3 }, counts);
        Assert.Equal(new[] { 3 }, countsAtUse);
        // Setting Count to the value it already holds still raises OnUpdateCount, which is why the
        // list holds 3 twice.
        item.Count = 3;
        Assert.Equal(new[] { 3, 3 }, counts);

        AmmoItem ammo = Ammo(CALIBER._9x21, 5);
        // The ammo text is expected to start with a garbage item's text even though description,
        // icon and pickup path differ, so the base part of ToString must leave those fields out.
        Assert.StartsWith(new GarbageItem("Rounds", "d", 0.01f, 2, size, "x", "p", 5, WearTypes.None, WearState.Inventory).ToString(), ammo.ToString());
        Assert.EndsWith("Caliber: _9x21", ammo.ToString());
        Assert.Contains("Healpower: 5, Calories: 300", AllKinds().OfType<EdibleItem>().First().ToString());
    }

    [Fact]
    public void StacksAreEqualByIconPathOnly()
    {
        // Counts 1 and 7 compare equal and hash the same. Only the icon path decides stack
        // equality.
        Assert.Equal(Antiradin(1), Antiradin(7));
        Assert.Equal(Antiradin(1).GetHashCode(), Antiradin(7).GetHashCode());
        Assert.NotEqual(Antiradin(1), Antiradin(1, "Icons/Other"));
        Assert.False(Antiradin(1).Equals(Pistol(null)));
        // Comparing with a different item type, or with null, must return false rather than throw.
        Assert.False(Antiradin(1).Equals((StackableItem)null));
    }

    [Fact]
    public void WeaponLoadsItsCaliberAndUnloadsEveryRound()
    {
        // A 5.56 magazine in a 9x21 gun is rejected and logged. The gun is left with no ammo and
        // only its own weight of 1.
        WeaponItem wrong = Pistol(Ammo(CALIBER._5x56x45, 10));
        Assert.Null(wrong.Ammo);
        Assert.Contains(logs, x => x.Contains("try load"));
        Assert.Equal(1f, wrong.TotalWeight);

        WeaponItem gun = Pistol(Ammo(CALIBER._9x21, 30));
        // 1 + 30 × 0.01 = 1.3, compared to four decimals because the float sum is not exact.
        Assert.Equal(1.3f, gun.TotalWeight, 4);
        // 300 + 30 × 2 = 360.
        Assert.Equal(360f, gun.TotalPrice);

        // The copy must own a separate ammo object. Otherwise unloading the original would also
        // empty the copy, and the check that the copy keeps 30 would fail.
        WeaponItem copy = (WeaponItem)gun.Copy();
        Assert.NotSame(gun.Ammo, copy.Ammo);

        AmmoItem heard = null;
        gun.OnUnload += x => heard = x;
        // Unload returns a new stack holding all 30 rounds and raises OnUnload with that same
        // object. The gun keeps an ammo stack of 0 rather than null, so its price falls back to
        // 300.
        AmmoItem rounds = gun.Unload();

        Assert.Same(rounds, heard);
        Assert.Equal(30, rounds.Count);
        Assert.Equal(CALIBER._9x21, rounds.Caliber);
        Assert.Equal(0, gun.Ammo.Count);
        Assert.Equal(30, copy.Ammo.Count);
        Assert.Equal(300f, gun.TotalPrice);
    }

    [Fact]
    public void SpecialItemInfoLinesBecomeFeatures()
    {
        // Features come from key=value lines. Of the four lines that are dropped (no '=', a
        // non-numeric value, an empty line, and two '='), exactly three are expected to log an
        // error. Valid lines keep their order.
        SpecialItem item = new SpecialItem("Artefact", "d", 1, 1, size, "i", "p", "heal=2\nbroken line\nradiation=x\n\nradiationThreshold=3=4\nradiation=5", "Prefabs/A", WearTypes.ArmorSlot, WearState.Inventory);

        Assert.Equal(new[] { "heal:2", "radiation:5" }, item.Infos.features.Select(x => x.featureName + ":" + x.featureValue));
        Assert.Equal(3, errors.Count);
        Assert.Empty(new SpecialItem("Empty", "d", 1, 1, size, "i", "p", "", "Prefabs/A", WearTypes.ArmorSlot, WearState.Inventory).Infos.features);
        Assert.Equal(1, item.Copy().Count);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, yet "1.5" must still read as 1.5, so value
        // parsing must not depend on the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        SpecialItem decimals = new SpecialItem("Artefact", "d", 1, 1, size, "i", "p", "heal=1.5", "Prefabs/A", WearTypes.ArmorSlot, WearState.Inventory);
        Assert.Equal(1.5f, decimals.Infos.features[0].featureValue);
        // Puts the original culture back so later tests run under the culture they started with.
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void EachKindsParametersMatchItsPlaceholders()
    {
        foreach (BaseItem item in AllKinds())
        {
            // Values is the SQL VALUES text, and every @name in it must have a parameter of the
            // same name, and the reverse.
            IEnumerable<string> placeholders = Regex.Matches(item.Values, @"@\w+").Select(x => x.Value);
            IEnumerable<string> names = item.GetParameters().Select(x => x.ParameterName);
            if (item is WeaponItem)
            {
                // A weapon's @AmmoId is not among its own parameters. The caller supplies it, as
                // the database test does.
                names = names.Append("@AmmoId");
            }
            // Both sides are sorted so order does not matter, but a duplicate or missing name
            // still fails the comparison.
            Assert.Equal(placeholders.OrderBy(x => x), names.OrderBy(x => x));
        }
    }

    [Fact]
    public void EachKindSavesOneRowThatReadsBack()
    {
        ItemDatabase database = ItemDatabase.Instance;
        Assert.True(database.Ready);

        foreach (BaseItem item in AllKinds())
        {
            // Each kind has its own table, named after its type, for example SavedAntiradinItem.
            string table = "Saved" + item.GetType().Name;
            List<SqliteParameter> parameters = item.GetParameters().ToList();
            if (item is WeaponItem)
            {
                // Any id works here, because the value is only compared when read back.
                parameters.Add(new SqliteParameter("@AmmoId", 17));
            }
            using (SqliteCommand insert = database.Connection.CreateCommand())
            {
                insert.CommandText = "INSERT INTO " + table + " VALUES " + item.Values;
                insert.Parameters.AddRange(parameters.ToArray());
                Assert.Equal(1, insert.ExecuteNonQuery());
            }
            using (SqliteCommand select = database.Connection.CreateCommand())
            {
                // last_insert_rowid() gives the Id of the row just inserted on this connection.
                select.CommandText = "SELECT * FROM " + table + " WHERE Id = last_insert_rowid()";
                using (SqliteDataReader row = select.ExecuteReader())
                {
                    Assert.True(row.Read());
                    // Column 0 is Id, which the database assigns, so the loop starts at 1.
                    for (int i = 1; i < row.FieldCount; i++)
                    {
                        // Each column name with '@' in front must match exactly one parameter.
                        object expected = parameters.Single(x => x.ParameterName == "@" + row.GetName(i)).Value;
                        // SQLite hands REAL columns back as double. Narrowing them to float makes
                        // the text match the float parameter, whereas 0.01f shown as a double
                        // prints as 0.009999999776482582.
                        Assert.Equal(Convert.ToString(expected), Convert.ToString(row.GetValue(i) is double d ? (float)d : row.GetValue(i)));
                    }
                }
            }
        }
    }

    [Fact]
    public void AmmoNamesForEveryCaliber()
    {
        Assert.Equal("9x18", Config.GetAmmoName(CALIBER._9x18));
        // This name uses a comma where the enum member has an 'x'.
        Assert.Equal("12,7x99", Config.GetAmmoName(CALIBER._12x7x99));
        // The test expects 15 distinct non-empty names across the enum's values and no error log
        // while they are looked up.
        Assert.Equal(15, Enum.GetValues<CALIBER>().Select(Config.GetAmmoName).Distinct().Count(x => x != ""));
        Assert.Empty(errors);

        // A value outside the enum yields an empty string and exactly one error.
        Assert.Equal("", Config.GetAmmoName((CALIBER)99));
        Assert.Single(errors);
    }
}
