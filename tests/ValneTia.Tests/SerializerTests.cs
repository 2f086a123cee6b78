/*
 * Checks that CompactSerializer writes objects of registered types to bytes and reads them back,
 * and that FileSettingsSerializer saves public fields to a file and loads them into a fresh
 * instance. The static constructor of SerializerTests registers Msg and Inner under numeric ids
 * before any test uses them. The first two bytes of the output hold that id, and Deserialize uses
 * it to choose the type. The settings test works in its own temp folder and expects a missing file
 * to leave every field at its initializer value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CustomSerializer;
using ValneTia.Utils;
using Xunit;

public enum Mode { Idle = 0, Busy = 7 }

public class Inner
{
    public int a;
    public string s;
}

public class Msg
{
    public const int Version = 2;
    public static int Counter = 5;
    public int id;
    public string name;
    public Mode mode;
    public Inner inner;
    /// <summary>
    /// Left null in the test so that a null reference field must read back as null.
    /// </summary>
    public Inner missing;
    public int[] values;
    public Inner[] inners;
    public List<string> names;
    public DateTime when;
    public long big;
    public bool flag;
    public int[][] grid;
    public List<int[]> rows;
    public List<List<string>> lists;
}

/// <summary>
/// Never registered, so Serialize must refuse it and RegisterType must reject it under an id that
/// is already in use.
/// </summary>
public class NotRegistered
{
    public int x;
}

public class SerializerTests
{
    static SerializerTests()
    {
        // A static constructor runs once per type, so each registration happens once; registering
        // the same id or the same type again throws, as the second test expects.
        CompactSerializer.RegisterType(1001, typeof(Msg));
        CompactSerializer.RegisterType(1002, typeof(Inner));
    }

    [Fact]
    public void CompactSerializerRoundTripsRegisteredTypes()
    {
        // The values cover edge cases: a negative int, a non-ASCII string, a non-zero enum, an int
        // of zero, a null field, a long past the int range, and jagged or nested collections.
        var msg = new Msg
        {
            id = -42, name = "héllo", mode = Mode.Busy, inner = new Inner { a = 0, s = "in" }, missing = null,
            values = new[] { 1, 0, 3 }, inners = new[] { new Inner { a = 9, s = "x" } },
            names = new List<string> { "a", "b" }, when = new DateTime(2020, 1, 2, 3, 4, 5), big = 1L << 40, flag = true,
            grid = new[] { new[] { 1, 2 }, new[] { 3 } }, rows = new List<int[]> { new[] { 4 } }, lists = new List<List<string>> { new List<string> { "z" } }
        };

        byte[] bytes = CompactSerializer.Serialize(msg);
        Assert.Equal(1001, BitConverter.ToUInt16(bytes, 0));
        var back = (Msg)CompactSerializer.Deserialize(bytes);

        Assert.Equal(-42, back.id);
        Assert.Equal("héllo", back.name);
        Assert.Equal(Mode.Busy, back.mode);
        Assert.Equal(0, back.inner.a);
        Assert.Equal("in", back.inner.s);
        Assert.Null(back.missing);
        Assert.Equal(new[] { 1, 0, 3 }, back.values);
        Assert.Equal(9, back.inners[0].a);
        Assert.Equal(new[] { "a", "b" }, back.names);
        Assert.Equal(msg.when, back.when);
        Assert.Equal(1L << 40, back.big);
        Assert.True(back.flag);
        // Arrays and lists of arrays or lists read back as their declared types.
        Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3 } }, back.grid);
        Assert.Equal(new[] { 4 }, back.rows.Single());
        Assert.Equal("z", back.lists.Single().Single());

        // A top-level array is read back by its element id.
        Assert.Equal(new[] { "p", "q" }, (string[])CompactSerializer.Deserialize(CompactSerializer.Serialize(new[] { "p", "q" })));
    }

    [Fact]
    public void CompactSerializerRefusesUnregisteredTypesAndIds()
    {
        var ex = Assert.Throws<Exception>(() => CompactSerializer.Serialize(new NotRegistered()));
        Assert.Contains("not registered", ex.Message);
        // An id with no registered type gives null rather than an exception.
        Assert.Null(CompactSerializer.Deserialize(new byte[] { 0xF0, 0xF0, 1 }));
        // Data cut inside a field's string fails the read (id 2, flag 1, int 4, then 4 of 9 bytes).
        byte[] cut = CompactSerializer.Serialize(new Msg { id = 1, name = "truncated" }).Take(13).ToArray();
        Assert.Throws<Exception>(() => CompactSerializer.Deserialize(cut));
        // Id 1001 already belongs to Msg.
        Assert.Throws<Exception>(() => CompactSerializer.RegisterType(1001, typeof(NotRegistered)));
        // Msg already has id 1001, so a second id for the same type is refused.
        Assert.Throws<Exception>(() => CompactSerializer.RegisterType(1003, typeof(Msg)));
    }
}

/// <summary>
/// The field initializers are the defaults that LoadSettings keeps when no file exists.
/// </summary>
public class TestSettings : FileSettingsSerializer
{
    public string title = "default";
    public int count = 1;
    public Mode mode = Mode.Idle;
    public List<string> users = new List<string>();
    public Inner[] items = new Inner[0];
    public Inner extra = null;
    public System.Drawing.Color color = System.Drawing.Color.Orange;
    public double lat = 0;
    /// <summary>
    /// Region has only a constructor with parameters, yet its Lat and Lng are expected to load
    /// back.
    /// </summary>
    public Region region = new Region(1, 2);

    public TestSettings(string path) : base(path) { }
}

public class Region
{
    public double Lat;
    public double Lng;

    public Region(double lat, double lng) { Lat = lat; Lng = lng; }
}

public class FileSettingsSerializerTests
{
    [Fact]
    public void SettingsSaveAndLoadBackAndMissingFileKeepsDefaults()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            string file = Path.Combine(dir, "settings.cfg");
            var saved = new TestSettings(file) { title = "Dispatch", count = 7, mode = Mode.Busy };
            saved.users.Add("alice");
            // The null element checks that null entries inside arrays survive the file.
            saved.items = new[] { new Inner { a = 3, s = "three" }, null };
            saved.color = System.Drawing.Color.FromArgb(10, 20, 30);
            // Fifteen significant digits, compared exactly below, so the file must keep doubles
            // without losing precision.
            saved.lat = 39.0982931234567;
            saved.region = new Region(-84.5, 7.25);
            saved.SaveSettings();

            var loaded = new TestSettings(file);
            loaded.LoadSettings();
            Assert.Equal(file, loaded.GetFilename());
            Assert.Equal("Dispatch", loaded.title);
            Assert.Equal(7, loaded.count);
            Assert.Equal(Mode.Busy, loaded.mode);
            Assert.Equal(new[] { "alice" }, loaded.users);
            Assert.Equal(3, loaded.items[0].a);
            Assert.Equal("three", loaded.items[0].s);
            Assert.Null(loaded.items[1]);
            Assert.Null(loaded.extra);
            // ToArgb compares only the channel values; Color equality also weighs name and
            // known-color state, which a loaded color need not match.
            Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30).ToArgb(), loaded.color.ToArgb());
            Assert.Equal(39.0982931234567, loaded.lat);
            Assert.Equal(-84.5, loaded.region.Lat);
            Assert.Equal(7.25, loaded.region.Lng);

            // Built with a null path and given one afterwards; loading a file that does not exist
            // must neither throw nor change any field.
            var missing = new TestSettings(null);
            missing.SetFilename(Path.Combine(dir, "none.cfg"));
            missing.LoadSettings();
            Assert.Equal("default", missing.title);
            Assert.Equal(1, missing.count);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
