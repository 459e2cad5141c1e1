/*
 * Returns a folder that exists on disk from a FolderBrowserDialog. That is the selected path when
 * it exists; otherwise the most recently written subfolder of its parent; otherwise an empty
 * string.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Alrinor.Scanning.View.Infrastructure;

public static class FolderBrowserDialogExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetExistingSelectedPath(this FolderBrowserDialog dlg)
    {
        string dir = string.Empty;
        if (Directory.Exists(dlg.SelectedPath))
            dir = dlg.SelectedPath;
        else
        {
            string dirPath = Path.GetDirectoryName(dlg.SelectedPath);
            // A null parent, as for a root path, skips the fallback and leaves the empty result.
            if (dirPath != null && Directory.Exists(dirPath))
            {
                var durs = new DirectoryInfo(dirPath);

                var dirs = durs.GetDirectories();
                // The newest sibling by LastWriteTimeUtc is returned, not the selected path. If
                // the parent has no subfolders, dir stays empty.
                var dInfo = dirs.OrderByDescending(d => d.LastWriteTimeUtc).FirstOrDefault();
                if (dInfo != null)
                    dir = dInfo.FullName;
            }
        }

        return dir;
    }
}
