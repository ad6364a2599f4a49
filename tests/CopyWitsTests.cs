/*
 * Checks the Wits page's view model over the collection Main of the Prod server from
 * StandardSetup. It covers which projects and work item types are listed and how group selection
 * and ViewAllGroups set each project's availability and order. It also covers select-all, search
 * by exact name, and which server URL the two radio buttons pick. Each test starts from OpenMain,
 * so Projectslist holds Alpha, Beta and Gamma, and PMA.GroupsList holds the groups of Main.
 */
using System.Linq;
using System.IO;
using UITFS.ViewModels;
using Xunit;

public class CopyWitsTests : TestFolder
{
    [Fact]
    public void WitsListsProjectsTypesAndTheCollectionsGroups()
    {
        var wits = OpenMain();

        // Projects and types come out in ordinal name order, as the server folders list them, so
        // Alpha's types are Bug then Task.
        Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, wits.Projectslist.Select(p => p.ProjectName));
        Assert.Equal(new[] { "Bug", "Task" }, wits.Projectslist[0].WorkItemsList.Select(w => w.WorkItemName));
        // "main" matches the collection "Main"; Ops belongs to Other.
        Assert.Equal(new[] { "Core", "Web", "All The Rest" }, wits.PMA.GroupsList.Select(g => g.GroupName));
        // Alpha is in Core and Beta is in Web, so Gamma is the only project of Main in no group
        // and lands in All The Rest.
        Assert.Equal(new[] { "Gamma" }, wits.PMA.GroupsList[2].ProjectsNames);
        // Every project starts both available and included.
        Assert.All(wits.Projectslist, p => Assert.True(p.Avaliable && p.Include));
    }

    [Fact]
    public void GroupSelectionDecidesAvailabilityAndOrder()
    {
        var wits = OpenMain();

        // Deselecting Core, whose only project is Alpha, takes effect only after the refresh.
        // Beta, in Web, and Gamma, in All The Rest, stay available.
        wits.PMA.GroupsList[0].Selected = false;
        wits.RefreshTheAllGroup();

        Assert.False(wits.Projectslist.Single(p => p.ProjectName == "Alpha").Avaliable);
        Assert.True(wits.Projectslist.Single(p => p.ProjectName == "Beta").Avaliable);
        // The refresh sorts: available projects first, each part in its order; reading the flag
        // leaves the list as it is.
        Assert.Equal(new[] { "Beta", "Gamma", "Alpha" }, wits.Projectslist.Select(p => p.ProjectName));
        Assert.False(wits.ViewAllGroups);
        Assert.False(wits.ViewAllGroups);
        Assert.Equal(new[] { "Beta", "Gamma", "Alpha" }, wits.Projectslist.Select(p => p.ProjectName));

        // With ViewAllGroups on, every project becomes available again, but the order from the
        // earlier refresh is kept.
        wits.ViewAllGroups = true;
        wits.RefreshTheAllGroup();
        Assert.All(wits.Projectslist, p => Assert.True(p.Avaliable));
        Assert.Equal(new[] { "Beta", "Gamma", "Alpha" }, wits.Projectslist.Select(p => p.ProjectName));
    }

    [Fact]
    public void SelectAllAndSearchByExactName()
    {
        var wits = OpenMain();

        // Clearing select-all clears Include on every work item of every project, and the flag
        // reads back as set.
        wits.IsSellectAll = false;
        Assert.All(wits.Projectslist.SelectMany(p => p.WorkItemsList), w => Assert.False(w.Include));
        Assert.False(wits.IsSellectAll);
        wits.IsSellectAll = true;
        Assert.True(wits.IsSellectAll);

        // The search matches the exact name and deselects every group. The lower-case "beta" below
        // matches nothing, so the match is case-sensitive.
        wits.SearchProject = "Beta";
        wits.SearchForProject();
        Assert.Equal(new[] { "Beta" }, wits.Projectslist.Where(p => p.Avaliable).Select(p => p.ProjectName));
        Assert.All(wits.PMA.GroupsList, g => Assert.False(g.Selected));

        wits.SearchProject = "beta";
        wits.SearchForProject();
        Assert.DoesNotContain(wits.Projectslist, p => p.Avaliable);
    }

    [Fact]
    public void RadioButtonsChooseTheServerAndLocalPathComesFromSettings()
    {
        var wits = OpenMain();

        // LocalPath comes from a.xml's LocalFolder, and the first server is chosen before any
        // radio button is touched.
        Assert.Equal(Path.Combine(Root, "local"), wits.LocalPath);
        Assert.Equal(wits.PMA.FirstServerUrl, wits.SelectedServer);
        // Checking one radio button unchecks the other, whose binding then receives false.
        wits.FromSecond = true;
        wits.FromFirst = false;
        Assert.Equal(wits.PMA.SecondServerUrl, wits.SelectedServer);
        Assert.False(wits.FromFirst);
        wits.FromFirst = true;
        wits.FromSecond = false;
        Assert.Equal(wits.PMA.FirstServerUrl, wits.SelectedServer);
    }
}
