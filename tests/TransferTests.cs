using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UITFS.Helpers;
using UITFS.Models;
using UITFS.ViewModels;
using Xunit;

public class TransferTests : TestFolder
{
    private string Local(string file)
    {
        // The local folder that StandardSetup names in a.xml and creates.
        return Path.Combine(Root, "local", file);
    }

    private string Log()
    {
        return File.ReadAllText(Path.Combine(Root, "Logges.txt"));
    }

    [Fact]
    public void DownloadWitsExportsOnlyChosenTypesOfAvailableProjects()
    {
        var wits = OpenMain();
        // Alpha without Task; Beta not available; Gamma with no type chosen.
        wits.Projectslist[0].WorkItemsList[1].Include = false;
        wits.PMA.GroupsList[1].Selected = false;
        wits.RefreshTheAllGroup();
        wits.Projectslist.Single(p => p.ProjectName == "Gamma").Include = false;

        Assert.True(wits.DownLoadWits());

        Assert.Equal(new[] { "Alpha_Bug.xml" }, Directory.GetFiles(Path.Combine(Root, "local")).Select(Path.GetFileName));
        // The exported file must be a byte-for-byte copy of the type file in the prod folder.
        Assert.Equal(File.ReadAllText(Path.Combine(Root, "prod", "Main", "Alpha", "Bug.xml")), File.ReadAllText(Local("Alpha_Bug.xml")));
        // The message is expected to start with a newline and a dashed separator before the export
        // line.
        Assert.Equal("\n---------------------\nExported work item type Bug of Alpha to " + Local("Alpha_Bug.xml"), wits.Message.Message);
        Assert.Contains("Try to Download Wits", Log());
        Assert.Contains("Exported work item type Bug", Log());
    }

    [Fact]
    public async Task DownloadWitsOfManyTypesDoesNotHang()
    {
        // Enough types that cmd's output fills its pipe before all the commands are written.
        string[] types = Enumerable.Range(0, 300).Select(i => "Main/Alpha/" + new string('T', 200) + i + ".xml").ToArray();
        Server("prod", types);
        var wits = OpenMain();

        var download = Task.Run(() => wits.DownLoadWits());

        // If the two-minute delay finishes first, the test fails instead of hanging with the
        // download.
        Assert.Same(download, await Task.WhenAny(download, Task.Delay(TimeSpan.FromMinutes(2))));
        Assert.True(await download);
        // Trace: StandardSetup writes its own types into the same prod folder, adding Bug and Task
        // to Alpha, Bug to Beta and Epic to Gamma. That gives 300 + 2 + 1 + 1 = 304 files, or
        // types.Length + 4. Other's Delta is not in collection Main.
        Assert.Equal(types.Length + 4, Directory.GetFiles(Path.Combine(Root, "local")).Length);
    }

    [Fact]
    public void UploadWitsImportsIntoTheSelectedServer()
    {
        var wits = OpenMain();
        // The local file differs from prod's Bug, so the checks below can tell which server
        // received it.
        File.WriteAllText(Local("Alpha_Bug.xml"), "<WITD><WORKITEMTYPE name=\"Bug\"><FIELDS /></WORKITEMTYPE></WITD>");
        // Clearing select-all and then including only Alpha's Bug leaves a single type to import.
        // FromSecond points the upload at the Test server.
        wits.IsSellectAll = false;
        wits.Projectslist[0].WorkItemsList[0].Include = true;
        wits.FromSecond = true;

        Assert.True(wits.UploadWits());

        Assert.Equal(File.ReadAllText(Local("Alpha_Bug.xml")), File.ReadAllText(Path.Combine(Root, "test", "Main", "Alpha", "Bug.xml")));
        // Prod's Bug keeps its original self-closing type, which shows the import touched only the
        // selected server.
        Assert.Contains("<WITD><WORKITEMTYPE name=\"Bug\" />", File.ReadAllText(Path.Combine(Root, "prod", "Main", "Alpha", "Bug.xml")));
        Assert.Contains("Imported work item type Bug into Alpha", wits.Message.Message);
        Assert.Contains("Try to Upload Wits", Log());
    }

    [Fact]
    public void GlobalListGoesFromOneServerToTheOther()
    {
        var wits = OpenMain();
        // The global list lives in the collection folder, prod/Main. The download uses the first
        // server, which is chosen by default.
        File.WriteAllText(Path.Combine(Root, "prod", "Main", "GlobalList.xml"), "<GLOBALLISTS />");

        Assert.True(wits.DownLoadGlobalList());
        Assert.Equal("<GLOBALLISTS />", File.ReadAllText(Local("GlobalList.xml")));

        wits.FromSecond = true;
        Assert.True(wits.UpLoadGlobalList());
        Assert.Equal("<GLOBALLISTS />", File.ReadAllText(Path.Combine(Root, "test", "Main", "GlobalList.xml")));
        Assert.Contains("Imported the global list", wits.Message.Message);
        Assert.Contains("Try to Download Global List", Log());
        Assert.Contains("Try to Upload Global List", Log());

        // The message box's Clear button.
        wits.ClearMessage();
        // Clearing the message leaves an empty string, not null.
        Assert.Equal("", wits.Message.Message);
    }

    [Fact]
    public void QuotingStripsQuotesPercentSignsAndLineBreaks()
    {
        StandardSetup();
        File.WriteAllText(Path.Combine(Root, "prod", "Main", "GlobalList.xml"), "<GLOBALLISTS />");
        var message = new MessageViewModel();

        // Trace: removing the quote, the percent sign, CR and LF from "M\"a%i\r\nn" leaves "Main".
        // The export therefore finds prod/Main/GlobalList.xml, and an empty return string goes
        // with that success.
        Assert.Equal("", new CmdHelper().DownloadGlobalList(Server("prod"), "M\"a%i\r\nn", Path.Combine(Root, "local"), message));

        Assert.True(File.Exists(Local("GlobalList.xml")));
        Assert.Contains("Exported the global list", message.Message);
    }
}
