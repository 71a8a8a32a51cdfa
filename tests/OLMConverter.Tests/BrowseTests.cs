using System.IO;
using System.Reflection;
using GardaBex;
using Xunit;

public class BrowseTests
{
    // Add Folder (recurseDirectory): only .olm files (any case), each once, named in lower case without ".olm".
    [Fact]
    public void AddFolderListsEachOlmFileOnce()
    {
        string dir = Path.Combine(Path.GetTempPath(), "BrowseTests");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Mail.OLM"), "");
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
        var dialog = new BrowseLoadDialog();
        MethodInfo addFolder = typeof(BrowseLoadDialog).GetMethod("recurseDirectory", BindingFlags.NonPublic | BindingFlags.Instance);
        addFolder.Invoke(dialog, new object[] { dir });
        addFolder.Invoke(dialog, new object[] { dir });
        sourceFileList file = Assert.Single(dialog.sourceFileListData);
        Assert.Equal("mail", file.FileName);
        Assert.Equal(Path.Combine(dir, "Mail.OLM"), file.FilePath);
        Directory.Delete(dir, true);
    }
}
