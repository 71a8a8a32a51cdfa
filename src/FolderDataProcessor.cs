using System.Collections.Generic;

namespace GardaBex
{
    // Post-processing of the folders read from an OLM file; the main window keeps no result of it.
    public class FolderDataProcessor
    {
        public void ProcessFolders(List<OLMFolderInfo> folders)
        {
        }
    }
}
