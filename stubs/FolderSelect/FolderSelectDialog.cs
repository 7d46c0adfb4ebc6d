// Stand-in for the FolderSelect folder picker, which no package serves: the members the pages
// call, over Windows Forms' FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace FolderSelect
{
    public class FolderSelectDialog
    {
        public string Title { get; set; }

        public string FileName { get; private set; }

        /// <summary>
        /// True with FileName set when a folder was chosen; false on Cancel or with no folder chosen.
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                if (dialog.ShowDialog(Control.FromHandle(hWndOwner)) != DialogResult.OK
                    || string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    return false;
                }
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
