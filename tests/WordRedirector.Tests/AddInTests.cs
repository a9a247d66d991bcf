/*
 * Loads the add-in into a new Word.Application for each test and checks what loading changes: the
 * File menu and the Standard bar show its Open in place of Word's Open..., AutoSave is off, and
 * the customization context becomes WordRedirector.dot. Unloading must hand back the Normal
 * template marked saved, and the automation object must be one AddInUtilities instance. The last
 * two tests break loading on purpose and expect the add-in's Open to be in place anyway.
 */
using System.IO;
using WordRedirectorLib;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace WordRedirector.Tests
{
    public class AddInTests : WordTest
    {
        [Fact]
        public void LoadingPutsTheAddInsOpenInPlaceOfWordsAndTurnsOffAutoSave()
        {
            Load();

            Assert.Equal("New..., Open, Close, Save", Captions(Bar("File")));
            Assert.Equal("New, Open, Save", Captions(Bar("Standard")));
            Assert.Equal(0, Word.Options.SaveInterval);
            Assert.EndsWith("WordRedirector.dot", Word.CustomizationContext.FullName);
        }

        [Fact]
        public void UnloadingGivesBackTheNormalTemplateSaved()
        {
            Word.Template normal = Word.CustomizationContext;
            Load();
            // Marked unsaved after loading, so Saved being true after Unload comes from the
            // add-in's shutdown.
            normal.Saved = false;

            Loader.Unload();

            Assert.Same(normal, Word.CustomizationContext);
            Assert.True(normal.Saved);
        }

        [Fact]
        public void TheAutomationObjectIsTheSameEachTimeItIsAskedFor()
        {
            Load();

            object utilities = Loader.AutomationObject;

            Assert.IsType<AddInUtilities>(utilities);
            Assert.Same(utilities, Loader.AutomationObject);
        }

        [Fact]
        public void AStandardBarThatLostWordsOpenStillGetsTheAddInsOpen()
        {
            Bar("Standard").Controls["Open..."].Delete(true);
            // The log is read before loading so that only the text the load appends is searched
            // below.
            string log = ErrorLog();

            Load();

            Assert.Equal("New, Open, Save", Captions(Bar("Standard")));
            Assert.Contains("There is no Open... on Standard", ErrorLog().Substring(log.Length));
        }

        [Fact]
        public void ATemplateThatCannotBeMadeStillLeavesTheAddInsOpen()
        {
            string template = Path.Combine(Path.GetDirectoryName(typeof(ThisAddIn).Assembly.Location), "WordRedirector.dot");
            File.Delete(template);
            // A directory under the template's file name makes creating the template fail.
            Directory.CreateDirectory(template);
            try
            {
                Load();
            }
            finally
            {
                Directory.Delete(template);
            }

            Assert.Equal("New..., Open, Close, Save", Captions(Bar("File")));
            Assert.Equal("New, Open, Save", Captions(Bar("Standard")));
        }
    }
}
