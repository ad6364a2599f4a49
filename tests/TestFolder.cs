using System;
using System.IO;
using System.Reflection;
using UITFS.Helpers;
using UITFS.ViewModels;
using Xunit;

// The view models read the working folder and share one static Logger: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own working folder, with stand-in server folders and settings files in it.
/// </summary>
public abstract class TestFolder : IDisposable
{
    protected readonly string Root;

    protected TestFolder()
    {
        Root = Path.Combine(Path.GetTempPath(), "uitfs_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Root);
        Directory.SetCurrentDirectory(Root);
        // The Logger keeps the folder of its first caller: start each test with a new one.
        typeof(Logger).GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(Path.GetTempPath());
        Directory.Delete(Root, true);
    }

    /// <summary>
    /// Writes a server folder holding the given "Collection/Project/Type.xml" files; returns its URI.
    /// </summary>
    protected string Server(string name, params string[] typeFiles)
    {
        string folder = Path.Combine(Root, name);
        Directory.CreateDirectory(folder);
        foreach (string typeFile in typeFiles)
        {
            string file = Path.Combine(folder, typeFile);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<WITD><WORKITEMTYPE name=\"" + Path.GetFileNameWithoutExtension(file) + "\" /></WITD>");
        }
        return new Uri(folder + "/").AbsoluteUri;
    }

    protected void Settings(string name, string servers, string groups, string localPath)
    {
        File.WriteAllText(Path.Combine(Root, name + ".xml"), "<Tfs><Servers>" + servers + "</Servers><Groups>" + groups
            + "</Groups><LocalFolder Path=\"" + localPath + "\" /></Tfs>");
    }

    protected static string ServerEntry(string name, string url)
    {
        return "<Server ServerName=\"" + name + "\" ServerPath=\"" + url + "\" />";
    }

    /// <summary>
    /// Prod (Main: Alpha with Bug and Task, Beta with Bug, Gamma with Epic; Other: Delta), Test
    /// (Main: Alpha), and "a.xml" naming both, with groups Core (main: Alpha), Web (Main: Beta)
    /// and Ops (Other: Delta).
    /// </summary>
    protected void StandardSetup()
    {
        string prod = Server("prod", "Main/Alpha/Bug.xml", "Main/Alpha/Task.xml", "Main/Beta/Bug.xml", "Main/Gamma/Epic.xml", "Other/Delta/Bug.xml");
        string test = Server("test", "Main/Alpha/Bug.xml");
        Settings("a", ServerEntry("Prod", prod) + ServerEntry("Test", test),
            "<Group GroupName=\"Core\" CollectionName=\"main\"><Project ProjectName=\"Alpha\" /></Group>"
            + "<Group GroupName=\"Web\" CollectionName=\"Main\"><Project ProjectName=\"Beta\" /></Group>"
            + "<Group GroupName=\"Ops\" CollectionName=\"Other\"><Project ProjectName=\"Delta\" /></Group>",
            Path.Combine(Root, "local"));
        Directory.CreateDirectory(Path.Combine(Root, "local"));
    }

    /// <summary>
    /// The Wits page of the standard setup's collection Main.
    /// </summary>
    protected CopyWitsViewModel OpenMain()
    {
        StandardSetup();
        return Wits(Open("a"), "Main");
    }

    /// <summary>
    /// The main page's view model with a settings file picked, as its combo box picks it.
    /// </summary>
    protected static MainPageViewModel Open(string configFile)
    {
        var main = new MainPageViewModel();
        main.SelectedConfigFile = configFile;
        return main;
    }

    /// <summary>
    /// The Wits page's view model, created as Wits_Click creates it.
    /// </summary>
    protected static CopyWitsViewModel Wits(MainPageViewModel main, string collection)
    {
        main.ParamA.CollectionNameSelected = collection;
        main.GetGruops();
        return new CopyWitsViewModel(main.ParamA);
    }
}
