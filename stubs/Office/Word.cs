// Stand-in for Microsoft Word's object model (Microsoft.Office.Interop.Word), not Word itself:
// the members that WordRedirector calls, and the few that Word's own side (WordHost, the tests)
// needs to drive them. A document's content lives in a Windows Forms RichTextBox (RTF).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public enum WdCursorType { wdCursorWait = 0, wdCursorNormal = 2 }

    public enum WdSaveFormat { wdFormatTemplate = 1 }

    public class Application
    {
        public Application()
        {
            Templates.Add(CustomizationContext);
            CommandBar menuBar = new CommandBar("Menu Bar");
            menuBar.Controls.Put(new CommandBarPopup(new CommandBar("File", "New...", "Open...", "Close", "Save")), 0);
            CommandBars.Add(menuBar);
            CommandBars.Add(new CommandBar("Standard", "New", "Open...", "Save"));
            AddIns = new AddIns(this);
            Documents = new Documents(this);
            object missing = Type.Missing;
            Documents.Add(ref missing, ref missing, ref missing, ref missing);
        }

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        public Template CustomizationContext { get; set; } = new Template { FullName = "Normal.dot", Saved = true };

        public List<Template> Templates { get; } = new List<Template>();

        public AddIns AddIns { get; }

        public CommandBars CommandBars { get; } = new CommandBars();

        public Options Options { get; } = new Options { SaveInterval = 10 };

        public System System { get; } = new System();

        public Documents Documents { get; }

        public Document ActiveDocument { get; internal set; }

        public bool Visible { get; set; }

        internal void Save(Document doc)
        {
            // SaveAsUI is always false and nothing is written, only a line printed; Word sets
            // SaveAsUI for a document never saved.
            bool saveAsUI = false;
            bool cancel = false;
            DocumentBeforeSave?.Invoke(doc, ref saveAsUI, ref cancel);
            if (!cancel)
            {
                Console.WriteLine("Word writes " + doc.ActiveWindow.Caption + " to disk");
                doc.Saved = true;
            }
        }

        internal void Close(Document doc)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(doc, ref cancel);
            if (cancel)
            {
                return;
            }
            if (!doc.Saved)
            {
                Console.WriteLine("Word asks to save " + doc.ActiveWindow.Caption + ": yes");
                Save(doc);
            }
            Documents.Remove(doc);
            ActiveDocument = Documents.LastOrDefault();
        }
    }

    public class Template
    {
        public string FullName { get; set; }

        public bool Saved { get; set; }
    }

    public class AddIns
    {
        private readonly Application _application;

        internal AddIns(Application application)
        {
            _application = application;
        }

        public void Add(string FileName, ref object Install)
        {
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException("Word cannot open " + FileName, FileName);
            }
            _application.Templates.Add(new Template { FullName = FileName, Saved = true });
        }
    }

    public class Options
    {
        public int SaveInterval { get; set; }
    }

    public class System
    {
        public WdCursorType Cursor { get; set; }
    }

    public class Documents : List<Document>
    {
        private readonly Application _application;

        internal Documents(Application application)
        {
            _application = application;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            // The arguments are ignored, and the name counts open documents: after Document1 of
            // two closes, the next is Document2 again, which Word's running numbering would not
            // repeat.
            Document doc = new Document(_application, "Document" + (Count + 1));
            Add(doc);
            doc.Activate();
            return doc;
        }
    }

    public class Document
    {
        private readonly Application _application;

        internal Document(Application application, string name)
        {
            _application = application;
            ActiveWindow = new Window { Caption = name, Selection = new Selection(this) };
        }

        // Word's own side: the document's content.
        public RichTextBox Body { get; } = new RichTextBox();

        public Window ActiveWindow { get; }

        public bool Saved { get; set; } = true;

        public void Activate()
        {
            _application.ActiveDocument = this;
        }

        public Range Range(ref object Start, ref object End)
        {
            // Start and End must be ints here; in Word both are optional and a missing pair gives
            // the whole document.
            return new Range(this, (int)Start, (int)End);
        }

        public void SaveAs(ref object FileName, ref object FileFormat)
        {
            File.WriteAllText((string)FileName, Body.Rtf);
            Saved = true;
        }

        public void Save()
        {
            _application.Save(this);
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // The three arguments are ignored and an unsaved document is always saved, where Word
            // honours SaveChanges or asks the user.
            _application.Close(this);
        }
    }

    public class Window
    {
        public string Caption { get; set; }

        public Selection Selection { get; set; }
    }

    public class Selection
    {
        private readonly Document _document;

        internal Selection(Document document)
        {
            _document = document;
        }

        public void WholeStory()
        {
            _document.Body.SelectAll();
        }

        public void Copy()
        {
            Clipboard.SetData(DataFormats.Rtf, _document.Body.SelectedRtf);
        }

        public void TypeText(string Text)
        {
            // The text is appended at the end whatever is selected, where Word types at the
            // selection, replacing or preceding it.
            _document.Body.AppendText(Text);
            _document.Saved = false;
        }
    }

    public class Range
    {
        private readonly Document _document;
        private readonly int _start;
        private readonly int _end;

        internal Range(Document document, int start, int end)
        {
            _document = document;
            _start = start;
            _end = end;
        }

        public void Paste()
        {
            _document.Body.Select(_start, _end - _start);
            _document.Body.SelectedRtf = (string)Clipboard.GetData(DataFormats.Rtf);
            _document.Saved = false;
        }
    }
}
