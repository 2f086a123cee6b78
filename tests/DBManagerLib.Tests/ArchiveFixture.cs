using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DBManagerLib;
using Xunit;

/// <summary>An archived call: its searchable fields carry [Queryable].</summary>
public class TestCall
{
    [Queryable] public string caller;
    [Queryable] public string words;
    public int channel;
}

public class TestText
{
    [Queryable] public string words;
}

/// <summary>A unit that names the unit it reports to.</summary>
public class TestUnit
{
    [Queryable] public string name;
    public TestUnit parent;
}

public class TestVehicle
{
    [Queryable] public string name;
    public TestRadio radio;
}

public class TestRadio
{
    public char band;
}

/// <summary>A temporary archive folder with a DBManager on it, removed afterwards.</summary>
public sealed class Archive : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "archive" + Guid.NewGuid().ToString("N"));
    public readonly DBManager Manager;

    public Archive()
    {
        Directory.CreateDirectory(Root);
        Manager = new DBManager(Root, new SQLiteDBFileFactory());
    }

    /// <summary>Runs a query as the viewer does and returns its first page's records.</summary>
    public static List<DBObject> FirstPage(DatabaseQueryResult result)
    {
        var done = new ManualResetEvent(false);
        result.OnQueryComplete += r => done.Set();
        result.Start();
        Assert.True(done.WaitOne(20000));
        DatabasePageInfo page = result.GetPage(1);
        return page == null ? new List<DBObject>() : page.Records;
    }

    public List<DBObject> Query(DateTime start, DateTime end, bool all, bool notesOnly, string[] keywords, params Type[] types)
    {
        return FirstPage(Manager.QueryDatabase(new SQLiteDatabaseQuery(start, end, all, notesOnly, keywords, types)));
    }

    public void Dispose()
    {
        Manager.Dispose();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
