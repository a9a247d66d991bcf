/*
 * A text box whose text is the name to store under; setting FileName before showing presets the
 * offered name.
 */
using System.Windows.Forms;

namespace WordRedirectorLib
{
    public class FileSaveDialog : DatabaseDialog
    {
        public FileSaveDialog() : base("Save to database", new TextBox())
        {
        }

        public string FileName
        {
            get { return Field.Text; }
            set { Field.Text = value; }
        }
    }
}
