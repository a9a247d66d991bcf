/*
 * Lists the given names and returns the highlighted one; FileName is null when none was selected,
 * and OpenFile then opens nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WordRedirectorLib
{
    public class FileOpenDialog : DatabaseDialog
    {
        public FileOpenDialog(IEnumerable<string> fileNames) : base("Open from database", new ListBox())
        {
            ((ListBox)Field).Items.AddRange(fileNames.ToArray());
        }

        public string FileName
        {
            get { return (string)((ListBox)Field).SelectedItem; }
        }
    }
}
