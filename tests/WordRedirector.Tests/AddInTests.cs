using System.Windows.Forms;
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
        public void ClosingAChangedDocumentClosesItWithoutSaving()
        {
            Load();
            Word.Document doc = Word.ActiveDocument;
            doc.ActiveWindow.Selection.TypeText("changed");
            bool asked = false;

            using (Answer(dlg => asked = true, DialogResult.Cancel))
            {
                doc.Close(ref Missing, ref Missing, ref Missing);
            }

            Assert.False(asked);
            Assert.DoesNotContain(doc, Word.Documents);
        }

        [Fact]
        public void UnloadingGivesBackTheNormalTemplateSaved()
        {
            Word.Template normal = Word.CustomizationContext;
            Load();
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
            string log = ErrorLog();

            Load();

            Assert.Equal("New, Open, Save", Captions(Bar("Standard")));
            Assert.Contains("There is no Open... on Standard", ErrorLog().Substring(log.Length));
        }
    }
}
