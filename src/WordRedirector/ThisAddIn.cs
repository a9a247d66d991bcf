/*
 * Replaces Word's own Open buttons on the File menu and the Standard toolbar with buttons that
 * load a document's RTF content from a database through RedirectorHelper, and turns saves into
 * database saves. At Startup the current customization template is recorded and its Open...
 * buttons are deleted. Next, a separate WordRedirector.dot template is found or created and made
 * the customization context, and the new buttons are added there before the save and close events
 * are hooked. Content moves through the clipboard both ways: it is pasted as RTF on open, and
 * copied as RTF and binary-serialized on save. Shutdown switches back to the original template and
 * makes its Open... buttons visible.
 */
using System;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using WordRedirectorLib;

namespace WordRedirector
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Assigned by the designer's Initialize from the host object before Startup fires.
        /// </summary>
        internal Word.Application Application;

        private Microsoft.Office.Core.CommandBarButton _btnMenuBarOpen;
        private Microsoft.Office.Core.CommandBarButton _btnStandardOpen;

        private Word.Template _customTemplate;
        private Word.Template _originalTemplate;
        private AddInUtilities utilities;
        /// <summary>
        /// Passed by ref for each optional COM parameter left at Word's default.
        /// </summary>
        private object missing = Type.Missing;

        /// <summary>
        /// Set only when OpenFile receives a DbFile whose name and content are both non-null.
        /// </summary>
        private string _fileName = string.Empty;


        #region Internal initialization and clean-up code

        private void InitializeApplication()
        {
            // Must be captured before GetCustomTemplate and RemoveDuplicateMenuItem switch
            // CustomizationContext, since RestoreOriginalMenuItems uses it to switch back.
            _originalTemplate = Application.CustomizationContext;

            RemoveOriginalMenuItems();

            GetCustomTemplate();

            // Runs after GetCustomTemplate because it moves the customization context to
            // _customTemplate, which is where AddCommandButtons then places the new buttons.
            RemoveDuplicateMenuItem();

            this.AddCommandButtons();

            try
            {
                // A value of 0 turns off Word's AutoRecover saves; a failure here is logged and
                // shown, and the buttons added above stay in place.
                Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void RemoveOriginalMenuItems()
        {
            Office.CommandBar cmdBar;
            Office.CommandBarPopup cmdBarPopup;
            Office.CommandBarButton cmdBtn;

            // Each bar has its own try, so a missing Menu Bar, File popup or Open... control still
            // lets the Standard toolbar be processed.
            try
            {

                cmdBar = Application.CommandBars["Menu Bar"];
                cmdBarPopup = (Office.CommandBarPopup)cmdBar.Controls["File"];

                cmdBtn = (Office.CommandBarButton)cmdBarPopup.CommandBar.Controls["Open..."];
                // In the Office object model, Delete(true) removes the control only for the
                // current session.
                cmdBtn.Delete(true);
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }

            try
            {
                cmdBar = Application.CommandBars["Standard"];
                cmdBtn = (Office.CommandBarButton)cmdBar.Controls["Open..."];
                cmdBtn.Delete(true);
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }

            // Marks the template unchanged so that the deletions do not prompt a save of it.
            _originalTemplate.Saved = true;
        }

        /// <summary>
        /// Finds the template WordRedirector.dot beside the add-in's assembly among the loaded
        /// templates, creating and loading it when it is absent. For an assembly in folder X the
        /// path is X\WordRedirector.dot, compared exactly against each template's FullName.
        /// </summary>
        private void GetCustomTemplate()
        {
            //The add-in's own global template, so that the Normal template stays untouched
            string templatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "WordRedirector.dot");

            try
            {
                if (!Application.Templates.Cast<Word.Template>().Any(t => t.FullName == templatePath))
                {
                    if (!File.Exists(templatePath))
                    {
                        object newTemplate = true;
                        object visibility = false;
                        object fileName = templatePath;
                        object fileFormat = Word.WdSaveFormat.wdFormatTemplate;

                        // NewTemplate true and Visible false open a hidden blank template, which
                        // SaveAs writes to disk in template format and Close then closes.
                        Word.Document doc = Application.Documents.Add(ref missing, ref newTemplate, ref missing, ref visibility);
                        doc.SaveAs(ref fileName, ref fileFormat);
                        doc.Close(ref missing, ref missing, ref missing);
                    }

                    object install = true;
                    // Install true loads the file as a global template, so it appears in
                    // Application.Templates for the lookup below.
                    Application.AddIns.Add(templatePath, ref install);
                }

                // First throws if the template is still not listed, which lands in the catch and
                // falls back to the original template.
                _customTemplate = Application.Templates.Cast<Word.Template>().First(t => t.FullName == templatePath);
            }
            catch (Exception ex)
            {
                //Without a template of its own the add-in's bar changes go to the original one
                _customTemplate = _originalTemplate;
                Error.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Same Delete(true) pattern as RemoveOriginalMenuItems, but it runs in the custom template
        /// and targets controls captioned Open, the caption AddCommandButtons gives its own
        /// buttons, so an existing one is not doubled.
        /// </summary>
        private void RemoveDuplicateMenuItem()
        {
            // The context stays on the custom template after this method returns, until
            // RestoreOriginalMenuItems switches it back.
            Application.CustomizationContext = _customTemplate;

            Office.CommandBar cmdBar;
            Office.CommandBarPopup cmdBarPopup;
            Office.CommandBarButton cmdBtn;

            try
            {
                cmdBar = Application.CommandBars["Menu Bar"];
                cmdBarPopup = (Office.CommandBarPopup)cmdBar.Controls["File"];
                cmdBtn = (Office.CommandBarButton)cmdBarPopup.CommandBar.Controls["Open"];

                if (cmdBtn != null)
                {
                    cmdBtn.Delete(true);
                }
            }
            catch (Exception ex)
            {                    
                Error.LogError(ex.Message);
            }

            try
            {
                cmdBar = Application.CommandBars["Standard"];
                cmdBtn = (Office.CommandBarButton)cmdBar.Controls["Open"];

                if (cmdBtn != null)
                {
                    cmdBtn.Delete(true);
                }
            }
            catch (Exception ex)
            {                    
                Error.LogError(ex.Message);
            }

            _customTemplate.Saved = true;
        }

        /// <summary>
        /// Adds a temporary button at the 1-based position given, to the popup's bar when a popup
        /// name is given, otherwise to the bar itself. Returns null when the bar name is empty or
        /// creation fails. A failure while setting the caption or picture is only logged, and the
        /// button is still returned.
        /// </summary>
        private Office.CommandBarButton AddNewCommandButton(string commandBarName, string commandBarPopupName, string commandBarButtonName, int position, stdole.IPictureDisp picture)
        {
            Office.CommandBar cmdBar = null;
            Office.CommandBarPopup cmdBarPopup = null;
            Office.CommandBarButton cmdBtn = null;

            try
            {
                if (!string.IsNullOrEmpty(commandBarName))
                {
                    cmdBar = Application.CommandBars[commandBarName];

                    if (!string.IsNullOrEmpty(commandBarPopupName))
                    {
                        cmdBarPopup = (Office.CommandBarPopup)cmdBar.Controls[commandBarPopupName];
                    }
                    if (!String.IsNullOrEmpty(commandBarPopupName) && cmdBarPopup != null)
                    {
                        cmdBtn =
                            (Office.CommandBarButton)cmdBarPopup.CommandBar.Controls.Add(
                            Office.MsoControlType.msoControlButton,
                            missing,
                            missing,
                            position,
                            true);
                    }
                    else if (cmdBar != null)
                    {
                        cmdBtn =
                            (Office.CommandBarButton)cmdBar.Controls.Add(
                            Office.MsoControlType.msoControlButton,
                            missing,
                            missing,
                            position,
                            true);
                    }
                }

                if (cmdBtn != null)
                {
                    cmdBtn.Tag = Guid.NewGuid().ToString();
                }
            }
            catch (Exception ex)
            {
                // Clearing the result keeps the caption step below from touching a button whose
                // setup failed.
                cmdBtn = null;
                Error.LogError(ex.Message);
            }

            try
            {
                if (cmdBtn != null)
                {
                    cmdBtn.Caption = commandBarButtonName;
                    cmdBtn.Picture = picture;
                }
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }
            return cmdBtn;
        }

        private void AddCommandButtons()
        {
            try
            {
                // Position 2 puts each Open button in the second slot of its bar. If this call
                // returns null, the Click subscription throws and the Standard toolbar button is
                // not added either.
                _btnMenuBarOpen = AddNewCommandButton("Menu Bar", "File", "Open", 2, null);
                _btnMenuBarOpen.Click += new Office._CommandBarButtonEvents_ClickEventHandler(cbbMenuBarOpen_Click);

                _btnStandardOpen = AddNewCommandButton("Standard", null, "Open", 2, null);
                _btnStandardOpen.Click += new Office._CommandBarButtonEvents_ClickEventHandler(cbbStandardOpen_Click);
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }
        }

        void cbbStandardOpen_Click(Office.CommandBarButton Ctrl,
        ref bool CancelDefault)
        {
            // OpenFile catches its own exceptions, so the reset to the normal cursor below still
            // runs when opening fails.
            Application.System.Cursor = Word.WdCursorType.wdCursorWait;

            OpenFile();

            Application.System.Cursor = Word.WdCursorType.wdCursorNormal;
        }

        void cbbMenuBarOpen_Click(Office.CommandBarButton Ctrl,
        ref bool CancelDefault)
        {
            Application.System.Cursor = Word.WdCursorType.wdCursorWait;

            OpenFile();

            Application.System.Cursor = Word.WdCursorType.wdCursorNormal;
        }

        private void OpenFile()
        {
            try
            {
                RedirectorHelper helper = new RedirectorHelper();
                DbFile dbFile = helper.OpenFile();

                // Unless all three are non-null, nothing is loaded and no message is shown.
                if (dbFile != null && dbFile.FileName != null && dbFile.FileContent != null)
                {
                    _fileName = dbFile.FileName;

                    LoadFile(_fileName, dbFile.FileContent);
                }
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void Application_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
        {
            //Unsaved changes are offered to the database first, through DocumentBeforeSave
            if (!Doc.Saved)
            {
                // Save raises DocumentBeforeSave, which has already set Saved and Cancel by the
                // time its dialog appears, so Word writes no file here.
                Doc.Save();
            }

            //Force Word not to close and save the document, since it's closing would also
            //kill our application. So set the saved property to true, so that Word does not
            //try to close it.

            Doc.Saved = true;
        }

        /// <summary>
        /// Opens the database content in a new visible document by putting it on the clipboard as
        /// RTF and pasting it into the empty document. Whatever the clipboard held before is
        /// replaced and then cleared.
        /// </summary>
        private void LoadFile(String fileName, object fileContent)
        {
            object newTemplate = false;
            object visibility = true;

            //Add a new document to host the input opened via the ctrl + o
            Word.Document doc = Application.Documents.Add(ref missing, ref newTemplate, ref missing, ref visibility);

            //Name the document to what the actual document name which will be visible as the caption
            //in the title bar
            Application.ActiveDocument.ActiveWindow.Caption = fileName;

            Application.Visible = true;
            doc.Activate();

            // The content from RedirectorHelper goes onto the clipboard unchanged under the Rtf
            // format.
            Clipboard.SetData(DataFormats.Rtf, fileContent);

            object start = 0;
            object end = 0;

            // A range from 0 to 0 is the empty point at the document's start, so Paste inserts all
            // of the content there.
            Word.Range wordDocRange = doc.Range(ref start, ref end);
            wordDocRange.Paste();

            Clipboard.Clear();
        }

        /// <summary>
        /// Saved and Cancel are set first so that Word writes nothing to disk on any path out of
        /// this handler: a cancelled dialog, an empty name or a caught exception.
        /// </summary>
        private void Application_DocumentBeforeSave(Word.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            Doc.Saved = true;
            Cancel = true;

            try
            {
                //Save the file to database
                FileSaveDialog dlg = new FileSaveDialog();
                // Prefills the dialog with the window caption, which LoadFile set to the database
                // file name.
                dlg.FileName = Doc.ActiveWindow.Caption;

                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.Cancel)
                    return;

                string fileName = dlg.FileName;

                // Selecting the whole story and copying it puts the document on the clipboard,
                // replacing what was there, and the Rtf format is then read back.
                Doc.ActiveWindow.Selection.WholeStory();
                Doc.ActiveWindow.Selection.Copy();

                IDataObject data = Clipboard.GetDataObject();
                object documentContent = data.GetData(DataFormats.Rtf);
                Clipboard.Clear();

                //Serialize the data
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                // SaveFile therefore receives BinaryFormatter bytes of the clipboard's RTF object,
                // not raw RTF text.
                serializer.Serialize(ms, documentContent);

                byte[] content = ms.ToArray();

                ms.Close();

                RedirectorHelper helper = new RedirectorHelper();
                if (!string.IsNullOrEmpty(fileName))
                {
                    helper.SaveFile(fileName, content);
                }
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates one AddInUtilities on the first request and returns that same object on every
        /// later one, exposing it to COM callers of the add-in.
        /// </summary>
        protected override object RequestComAddInAutomationService()
        {
            if (utilities == null)
            {
                utilities = new AddInUtilities();
            }

            return utilities;
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            InitializeApplication();

            // The handlers are attached only after InitializeApplication, so the hidden template
            // saved and closed in GetCustomTemplate is not routed to the database dialog.
            Application.DocumentBeforeSave += new Word.ApplicationEvents4_DocumentBeforeSaveEventHandler(Application_DocumentBeforeSave);
            Application.DocumentBeforeClose += new Word.ApplicationEvents4_DocumentBeforeCloseEventHandler(Application_DocumentBeforeClose);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            RestoreOriginalMenuItems();
        }

        /// <summary>
        /// Switches the context back to the recorded original template, so the Open... controls are
        /// looked up and made visible there; each bar has its own try, as at startup.
        /// </summary>
        private void RestoreOriginalMenuItems()
        {
            Application.CustomizationContext = _originalTemplate;
            Office.CommandBar cmdBar;
            Office.CommandBarPopup cmdBarPopup;
            Office.CommandBarButton cmdBtn;

            try
            {
                cmdBar = Application.CommandBars["Menu Bar"];
                cmdBarPopup = (Office.CommandBarPopup)cmdBar.Controls["File"];

                cmdBtn = (Office.CommandBarButton)cmdBarPopup.CommandBar.Controls["Open..."];
                cmdBtn.Visible = true;
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }

            try
            {
                cmdBar = Application.CommandBars["Standard"];
                cmdBtn = (Office.CommandBarButton)cmdBar.Controls["Open..."];
                cmdBtn.Visible = true;
            }
            catch (Exception ex)
            {
                Error.LogError(ex.Message);
            }

            // Marks the original template unchanged so that Word does not prompt to save it.
            _originalTemplate.Saved = true;
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // Called from the designer's FinishInitialization before OnStartup, which wires both
            // handlers in time.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
        #endregion
    }
}
