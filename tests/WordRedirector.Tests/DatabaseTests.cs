/*
 * Runs the add-in's database Open and Save against the PostgreSQL named by the WordRedirector
 * connection string. Each test loads the add-in in its constructor and stores rows under Prefix
 * plus a new GUID, so tests do not see each other's rows, and Dispose deletes every row with that
 * prefix. Each dialog is answered through Answer set up before the click, save or close that shows
 * it.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Npgsql;
using WordRedirectorLib;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace WordRedirector.Tests
{
    public class DatabaseTests : WordTest, IDisposable
    {
        private const string Prefix = "WordRedirector.Tests ";

        public DatabaseTests()
        {
            Load();
        }

        public void Dispose()
        {
            // Deletes every row whose name starts with Prefix, which all names made here do, so
            // stored rows don't pile up across runs.
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["WordRedirector"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("delete from files where file_name like '" + Prefix + "%'", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        // Stores a document as ThisAddIn does: the BinaryFormatter bytes of its RTF.
        private static string Store(string text)
        {
            string name = Prefix + Guid.NewGuid();
            MemoryStream ms = new MemoryStream();
            // The RTF of a RichTextBox holding the text is serialized as a plain string, which
            // OpenFile's binder lets through.
            new BinaryFormatter().Serialize(ms, new RichTextBox { Text = text }.Rtf);
            new RedirectorHelper().SaveFile(name, ms.ToArray());
            return name;
        }

        // The names that the open dialog lists, cancelled.
        private string[] Listed()
        {
            string[] listed = null;
            // Answer is set up before the click because ShowDialog blocks; its timer ticks inside
            // the dialog's message loop.
            Answer(dlg => listed = FileList(dlg).Items.Cast<string>().ToArray(), DialogResult.Cancel);
            Click("Standard", "Open");
            return listed;
        }

        [Fact]
        public void OpenListsTheStoredNamesAndOpensTheChosenOne()
        {
            string first = Store("first text");
            string second = Store("second text");
            string[] listed = null;

            Answer(dlg =>
            {
                listed = FileList(dlg).Items.Cast<string>().ToArray();
                FileList(dlg).SelectedItem = second;
            }, DialogResult.OK);
            Click("File", "Open");

            Assert.Contains(first, listed);
            Assert.Contains(second, listed);
            // The opened document takes the stored name as its caption, and TrimEnd drops whatever
            // line end the loaded body carries.
            Assert.Equal(second, Word.ActiveDocument.ActiveWindow.Caption);
            Assert.Equal("second text", Word.ActiveDocument.Body.Text.TrimEnd());
        }

        [Fact]
        public void CancelledOpenOpensNothing()
        {
            Store("text");
            // Counted after Store, so any document a cancelled open added would show as a
            // difference.
            int count = Word.Documents.Count;

            Assert.NotEmpty(Listed());
            Assert.Equal(count, Word.Documents.Count);
        }

        [Fact]
        public void SaveStoresTheDocumentInsteadOfWordAndASecondSaveReplacesIt()
        {
            string name = Prefix + Guid.NewGuid();
            string offered = null;
            StringWriter output = new StringWriter();
            // Output is captured because Word's own save prints a line ending in "to disk"
            // whenever it goes ahead; none may appear.
            Console.SetOut(output);

            Word.ActiveDocument.ActiveWindow.Selection.TypeText("first");
            Answer(dlg =>
            {
                // The name offered first is the window caption, Document1 for the document Word
                // makes at start.
                offered = ((FileSaveDialog)dlg).FileName;
                ((FileSaveDialog)dlg).FileName = name;
            }, DialogResult.OK);
            Word.ActiveDocument.Save();
            Word.ActiveDocument.ActiveWindow.Selection.TypeText(" second");
            // Saving again under the same name overwrites the row, so opening it shows both typed
            // pieces.
            Answer(dlg => ((FileSaveDialog)dlg).FileName = name, DialogResult.OK);
            Word.ActiveDocument.Save();
            Answer(dlg => FileList(dlg).SelectedItem = name, DialogResult.OK);
            Click("Standard", "Open");

            Assert.Equal("Document1", offered);
            Assert.DoesNotContain("to disk", output.ToString());
            Assert.Equal(name, Word.ActiveDocument.ActiveWindow.Caption);
            Assert.Equal("first second", Word.ActiveDocument.Body.Text.TrimEnd());
        }

        [Fact]
        public void ClosingAChangedDocumentThatIsNotActiveOffersToStoreIt()
        {
            string name = Prefix + Guid.NewGuid();
            string offered = null;
            Word.Document closed = Word.ActiveDocument;
            closed.ActiveWindow.Selection.TypeText("closed text");
            // A second document becomes active, so the first is closed while it is not
            // ActiveDocument.
            Word.Documents.Add(ref Missing, ref Missing, ref Missing, ref Missing).ActiveWindow.Selection.TypeText("active text");
            Word.Document active = Word.ActiveDocument;

            Answer(dlg =>
            {
                offered = ((FileSaveDialog)dlg).FileName;
                ((FileSaveDialog)dlg).FileName = name;
            }, DialogResult.OK);
            closed.Close(ref Missing, ref Missing, ref Missing);
            Answer(dlg => FileList(dlg).SelectedItem = name, DialogResult.OK);
            Click("Standard", "Open");

            Assert.Equal("Document1", offered);
            Assert.DoesNotContain(closed, Word.Documents);
            // The active document still has unsaved changes, so the store touched only the closed
            // one.
            Assert.False(active.Saved);
            Assert.Equal("closed text", Word.ActiveDocument.Body.Text.TrimEnd());
        }

        [Fact]
        public void CancelOrAnEmptyNameStoresNothing()
        {
            string name = Prefix + Guid.NewGuid();
            Word.ActiveDocument.ActiveWindow.Selection.TypeText("text");

            // Cancel first, then OK with an empty name; neither may add a row, which the listing
            // afterwards checks.
            Answer(dlg => ((FileSaveDialog)dlg).FileName = name, DialogResult.Cancel);
            Word.ActiveDocument.Save();
            Answer(dlg => ((FileSaveDialog)dlg).FileName = "", DialogResult.OK);
            Word.ActiveDocument.Save();

            string[] listed = Listed();
            Assert.DoesNotContain(name, listed);
            Assert.DoesNotContain("", listed);
        }
    }
}
