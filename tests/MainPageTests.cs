/*
 * Checks what MainPageViewModel does when it is created and when a settings file is picked. This
 * covers the log entry it writes and the settings files it lists. It also covers the servers,
 * groups, collections and local folder it loads, and the message it shows for each missing piece.
 * Further checks cover the default file written over a missing or broken one, and the names
 * PremissionHandleViewModel lists from the server's Everyone group. Settings files and server
 * folders come from TestFolder's helpers, and Open picks a file as the combo box would.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UITFS.ViewModels;
using Xunit;

public class MainPageTests : TestFolder
{
    [Fact]
    public void StartLogsNewRunAndListsSettingsFiles()
    {
        StandardSetup();

        // Creating the view model alone appends "New Run" to Logges.txt in the working folder and
        // lists the settings files there.
        var main = new MainPageViewModel();

        Assert.Contains("New Run", File.ReadAllText(Path.Combine(Root, "Logges.txt")));
        // On Windows the entry is "a"; under Mono it keeps its folder.
        Assert.EndsWith("a", Assert.Single(main.ConfigFiles));
        // Before a file is picked, the message asks for a server.
        Assert.Equal("Server Data Missing . . . . select TFS", main.Message);
    }

    [Fact]
    public void PickingASettingsFileLoadsServersGroupsAndCollections()
    {
        StandardSetup();

        var main = Open("a");

        Assert.Equal("Prod", main.ParamA.FirstServerName);
        Assert.Equal("Test", main.ParamA.SecondServerName);
        Assert.Equal(Path.Combine(Root, "local"), main.ParamA.LocalPath);
        Assert.Equal(new[] { "Core", "Web", "Ops" }, main.ProjectsGruopsList.Select(g => g.GroupName));
        // Main and Other are the sub-folders of the prod folder, the first server's, in ordinal
        // order; test holds only Main.
        Assert.Equal(new[] { "Main", "Other" }, main.CollectionsList);
        Assert.Equal("Select Collection", main.Message);
    }

    [Fact]
    public void MessagesForNoFileNoServerAndNoConnection()
    {
        // In an empty working folder there is no settings file, so the message asks for one to be
        // created.
        Assert.Equal("Configs xml Files are missing (try create new one)", new MainPageViewModel().Message);

        Settings("none", "", "", "");
        Assert.Equal("Server Data Missing . . . . select TFS", Open("none").Message);

        // This URL names no folder, so the stub connection throws TF31002. The page then shows no
        // collections and a "No Collection" message.
        Settings("gone", ServerEntry("Gone", "file:///nowhere/tfs/"), "", "");
        var main = Open("gone");
        Assert.Empty(main.CollectionsList);
        Assert.StartsWith("No Collection", main.Message);
    }

    [Fact]
    public void MissingOrBrokenSettingsFileIsReplacedByTheDefault()
    {
        StandardSetup();
        File.WriteAllText(Path.Combine(Root, "broken.xml"), "<Tfs><Servers>");

        // The "missing" file never existed, and the "broken" one is not well-formed XML. Both are
        // expected to be rewritten with empty Servers and Groups and a LocalFolder with an empty
        // Path, and to load no server name and no groups.
        foreach (string name in new[] { "broken", "missing" })
        {
            var main = Open(name);
            XElement root = XDocument.Load(Path.Combine(Root, name + ".xml")).Root;
            Assert.Equal(new[] { "Servers", "Groups", "LocalFolder" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("", root.Element("LocalFolder").Attribute("Path").Value);
            Assert.Null(main.ParamA.FirstServerName);
            Assert.Empty(main.ProjectsGruopsList);
        }
    }

    [Fact]
    public void OneServerFillsBothSlotsAndAGroupWithoutCollectionGivesThePlaceholder()
    {
        string prod = Server("prod", "Main/Alpha/Bug.xml");
        Settings("one", ServerEntry("Prod", prod), "<Group GroupName=\"Core\"><Project ProjectName=\"Alpha\" /></Group>", "");

        var main = Open("one");

        // With one server entry, the second slot repeats the first one's name and URL.
        Assert.Equal("Prod", main.ParamA.SecondServerName);
        Assert.Equal(prod, main.ParamA.SecondServerUrl);
        // The group has no CollectionName attribute, so it is listed under the placeholder text
        // instead of its own name.
        Assert.Equal("missing collection name in config file", Assert.Single(main.ProjectsGruopsList).GroupName);
    }

    [Fact]
    public void TeamsListsTheMembersOfEveryone()
    {
        StandardSetup();
        // Everyone.txt sits in the prod server's folder. The names are expected back in file
        // order, Zoe before Adam, not sorted.
        File.WriteAllLines(Path.Combine(Root, "prod", "Everyone.txt"), new[] { "Zoe Park", "Adam Lee" });
        var main = Open("a");
        main.ParamA.CollectionNameSelected = "Main";

        var teams = new PremissionHandleViewModel(main.ParamA);

        Assert.Equal(new[] { "Zoe Park", "Adam Lee" }, teams.GroupsList);
    }
}
