/*
 * A modal dialog base: a subclass passes a title and one input control, which fills the form above
 * OK and Cancel, and the subclass reads the value back through Field.
 */
using System.Windows.Forms;

namespace WordRedirectorLib
{
    // A small dialog: one field above OK (AcceptButton) and Cancel (CancelButton).
    public class DatabaseDialog : Form
    {
        protected readonly Control Field;

        protected DatabaseDialog(string title, Control field)
        {
            Field = field;
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            field.Dock = DockStyle.Fill;
            Controls.Add(field);
            // The field is added first because WinForms docks in reverse z-order, so the button
            // strip takes the bottom and Fill gets only the space left above it.
            Controls.Add(buttons);

            Text = title;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
