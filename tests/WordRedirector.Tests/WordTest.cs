/*
 * Gives each test a new Word.Application with its own AddInLoader, and Load loads ThisAddIn into
 * it. Helpers find the File popup or a named bar, join captions, press a button, answer the next
 * modal dialog from a WinForms timer and read the add-in's error logs. Parallel runs are off
 * because tests share the add-in's static Globals field, Application.OpenForms and the working
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using WordRedirector;
using Word = Microsoft.Office.Interop.Word;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WordRedirector.Tests
{
    // A stand-in Word of its own for each test, with the add-in loaded as WordHost loads it.
    public abstract class WordTest
    {
        protected readonly Word.Application Word = new Word.Application();
        protected readonly AddInLoader Loader;
        protected object Missing = Type.Missing;

        protected WordTest()
        {
            Loader = new AddInLoader(Word);
        }

        protected void Load()
        {
            //VSTO gives each add-in an AppDomain of its own: Globals.ThisAddIn is set once in each
            typeof(ThisAddIn).Assembly.GetType("WordRedirector.Globals")
                .GetField("_ThisAddIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Loader.Load(typeof(ThisAddIn));
        }

        protected CommandBar Bar(string name)
        {
            return name == "File" ? ((CommandBarPopup)Word.CommandBars["Menu Bar"].Controls["File"]).CommandBar : Word.CommandBars[name];
        }

        protected static string Captions(CommandBar bar)
        {
            return string.Join(", ", bar.Controls.Select(control => control.Caption));
        }

        protected void Click(string bar, string caption)
        {
            ((CommandBarButton)Bar(bar).Controls[caption]).Execute();
        }

        // Answers the next dialog as a user would: fills it, then OK or Cancel.
        protected static Timer Answer(Action<Form> fill, DialogResult result)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The first visible open form is taken as the dialog; until one appears each tick
                // does nothing and the timer keeps running.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible);
                if (dlg != null)
                {
                    // Disposed before fill runs, so the timer cannot fire again and answer a later
                    // dialog.
                    timer.Dispose();
                    fill(dlg);
                    // Setting DialogResult on a modal form closes it, so ShowDialog returns this
                    // result to the add-in.
                    dlg.DialogResult = result;
                }
            };
            timer.Start();
            return timer;
        }

        protected static ListBox FileList(Form dlg)
        {
            return dlg.Controls.OfType<ListBox>().Single();
        }

        protected static string ErrorLog()
        {
            // Joins every matching log in the working directory, so a test compares lengths before
            // and after to read only new text.
            return string.Concat(Directory.GetFiles(".", "WordRedirector_Error_*.txt").Select(File.ReadAllText));
        }
    }
}
