// The example: a console program that does Word's part for the WordRedirector add-in. It creates
// the stand-in Word (stubs/Office), loads the add-in as the VSTO runtime does and turns typed
// commands into Word's clicks and events.
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using WordRedirector;

namespace WordHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application word = new Application();
            AddInLoader loader = new AddInLoader(word);
            loader.Load(typeof(ThisAddIn));
            PrintBars(word);
            Console.WriteLine("Automation object: " + loader.AutomationObject.GetType());

            object missing = Type.Missing;
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string[] command = line.Trim().Split(new[] { ' ' }, 2);
                Document doc = word.ActiveDocument;
                try
                {
                    switch (command[0])
                    {
                        case "click":
                            string[] names = command[1].Split('/');
                            ((CommandBarButton)Bar(word, names[0]).Controls[names[1]]).Execute();
                            break;
                        case "type":
                            doc.ActiveWindow.Selection.TypeText(command[1]);
                            break;
                        case "show":
                            Console.WriteLine(doc.ActiveWindow.Caption + ": " + doc.Body.Text);
                            break;
                        case "save":
                            doc.Save();
                            break;
                        case "close":
                            doc.Close(ref missing, ref missing, ref missing);
                            break;
                        case "bars":
                            PrintBars(word);
                            break;
                        default:
                            Console.WriteLine("Commands: click File/Open, click Standard/Open, type TEXT, show, save, close, bars, quit");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(doc == null ? "No document is open" : ex.Message);
                }
            }
            loader.Unload();
        }

        private static void PrintBars(Application word)
        {
            foreach (CommandBar bar in new[] { Bar(word, "File"), Bar(word, "Standard") })
            {
                Console.WriteLine(bar.Name + ": " + string.Join(", ", bar.Controls.Select(control => control.Caption)));
            }
        }

        // The File menu is a popup on "Menu Bar"; other names are bars of their own.
        private static CommandBar Bar(Application word, string name)
        {
            return name == "File" ? ((CommandBarPopup)word.CommandBars["Menu Bar"].Controls["File"]).CommandBar : word.CommandBars[name];
        }
    }
}
