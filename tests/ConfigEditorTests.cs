/*
 * Drives the settings-file editor's view model through creating, filling, pruning, saving and
 * deleting an XML settings file. The result is read back through MainPageViewModel or XmlHelper.
 * Each test that uses the editor first runs StandardSetup, so a.xml with its groups Core, Web and
 * Ops already exists in the fresh working folder under Root. Names set on the editor, such as
 * "edit" or "gone", become xml files beside a.xml.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UITFS.Helpers;
using UITFS.ViewModels;
using Xunit;

public class ConfigEditorTests : TestFolder
{
    /// <summary>
    /// The editor's view model, created as HandleConfig_Click creates it.
    /// </summary>
    private static ManageConfigXMLFileViewModel Editor()
    {
        // The main page is built only so the editor gets its ConfigFiles and path. It is built
        // after StandardSetup, so the list already names a.
        var main = new MainPageViewModel();
        return new ManageConfigXMLFileViewModel(main.ConfigFiles, main.path);
    }

    [Fact]
    public void EditedFileIsSavedAndReadBackByTheMainPage()
    {
        StandardSetup();
        var editor = Editor();
        editor.NewFileName = "edit";
        editor.CreateFile();
        editor.SelectedFileParams.FirstServerName = "Prod";
        editor.SelectedFileParams.FirstServerUrl = "file:///srv/prod/";
        editor.SelectedFileParams.SecondServerName = "Test";
        editor.SelectedFileParams.SecondServerUrl = "file:///srv/test/";
        // CollectionName is set again on every pass, and both adds are expected to succeed. The
        // editor's list ends as Core then Old.
        foreach (string group in new[] { "Core", "Old" })
        {
            editor.NewGroupName = group;
            editor.CollectionName = "Main";
            Assert.True(editor.AddNewGroup());
        }
        // Trace: group 0 is Core and gets Alpha then Beta. RemoveProject(0) drops Alpha, and then
        // Old at index 1 is removed. The saved file should hold only Core with Beta, which is what
        // the checks below expect.
        editor.SelectGroupFromList(0);
        foreach (string project in new[] { "Alpha", "Beta" })
        {
            editor.NewProjectName = project;
            editor.AddProject();
        }
        editor.RemoveProject(0);
        editor.SelectGroupFromList(1);
        editor.RemoveGroup();
        editor.SaveFile();

        var main = Open("edit");
        Assert.Equal("file:///srv/prod/", main.ParamA.FirstServerUrl);
        Assert.Equal("Test", main.ParamA.SecondServerName);
        // A file made by CreateFile reads back with an empty local folder, unlike a.xml, whose
        // folder is Root/local.
        Assert.Equal("", main.ParamA.LocalPath);
        var saved = Assert.Single(main.ProjectsGruopsList);
        Assert.Equal("Core", saved.GroupName);
        Assert.Equal("Main", saved.CollectionName);
        Assert.Equal(new[] { "Beta" }, saved.ProjectsNames);

        // Saving a picked file keeps its local folder.
        editor.SelectedFileName = "a";
        editor.SaveFile();
        Assert.Equal(Path.Combine(Root, "local"), Open("a").ParamA.LocalPath);
    }

    [Fact]
    public void GroupAddedToTheFileIsReadBackWithItsCollection()
    {
        StandardSetup();
        string file = Path.Combine(Root, "a.xml");

        // The new group is expected at the end of the file, after Core, Web and Ops, which is why
        // the read-back takes Last().
        Assert.True(new XmlHelper().AddGruop("New", new List<string> { "Gamma" }, "Main", file));

        var added = new XmlHelper().GetProjectsGroups(file).Last();
        Assert.Equal("New", added.GroupName);
        Assert.Equal("Main", added.CollectionName);
        Assert.Equal(new[] { "Gamma" }, added.ProjectsNames);
    }

    [Fact]
    public void AddGroupNeedsGroupAndCollectionName()
    {
        StandardSetup();
        var editor = Editor();
        editor.SelectedFileName = "a";

        // On a fresh editor CollectionName is still unset, so this add has a group name but no
        // collection. The next add has a collection but an empty group name, and both must fail.
        editor.NewGroupName = "New";
        Assert.False(editor.AddNewGroup());
        editor.NewGroupName = "";
        editor.CollectionName = "Main";
        Assert.False(editor.AddNewGroup());

        // The editor lists every group of a.xml whatever its collection, unlike the Wits page,
        // which shows only the groups of the chosen collection.
        Assert.Equal(new[] { "Core", "Web", "Ops" }, editor.SelectedFileParams.GroupsList.Select(g => g.GroupName));
    }

    [Fact]
    public void DeleteFileRemovesItAndAClearedSelectionWritesNothing()
    {
        StandardSetup();
        var editor = Editor();
        editor.NewFileName = "gone";
        editor.CreateFile();

        // After the delete, clearing the selection must not write a file named ".xml", as an empty
        // file name would give. It must also leave the editor with no file selected.
        editor.DeleteFile();
        editor.SelectedFileName = null;

        Assert.False(File.Exists(Path.Combine(Root, "gone.xml")));
        Assert.DoesNotContain("gone", editor.FilesList);
        Assert.False(File.Exists(Path.Combine(Root, ".xml")));
        Assert.False(editor.IsFileSelected);
    }
}
