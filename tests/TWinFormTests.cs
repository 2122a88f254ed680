/*
 * Each job of the label program, through the real TWinForm: controls found by name, clicks
 * performed, the file dialog answered by a timer while it is up, and the label application
 * stand-in's output read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lppx2_frame;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Console.SetOut affects the whole process; with parallel runs disabled for the assembly, each
    /// test's log gets only that test's lines.
    /// </summary>
    public sealed class TWinFormTests : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter log = new StringWriter();
        /// <summary>
        /// A folder with a new Guid name for each test holds its label files, and Dispose deletes
        /// it with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly TWinForm form = new TWinForm();

        public TWinFormTests()
        {
            Directory.CreateDirectory(folder);
            Console.SetOut(log);
            // The form is shown so that Answer can tell it apart from the dialog by reference, and
            // so that form.Handle exists.
            form.Show();
        }

        public void Dispose()
        {
            // The form is disposed before Console.Out is restored and the folder is deleted.
            form.Dispose();
            Console.SetOut(console);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The stub counts one variable for each line that has '=' after its first character, so
        /// the contents decide whether the label has variables.
        /// </summary>
        private string Label(string name, string contents)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, contents);
            return path;
        }

        private Control Find(string name)
        {
            // The string indexer searches only the form's direct children and returns null for an
            // unknown name.
            return form.Controls[name];
        }

        private void Click(string name)
        {
            ((Button) Find(name)).PerformClick();
        }

        /// <summary>Clicks the button and hands the dialog it brings up to answer while it is up.</summary>
        private void Answer(string name, Action<Form> answer)
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread; the modal dialog's
            // message loop keeps it ticking while Click below is blocked.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open != form && open.Visible);
                // The dialog may not be up yet, so this tick returns and the next one checks
                // again.
                if (dialog == null)
                    return;
                // Stopping before answering keeps a later tick from answering the same dialog a
                // second time.
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            Click(name);
            timer.Dispose();
        }

        /// <summary>Clicks Browse and answers the file dialog with path, or cancels it when path is null.</summary>
        private void Browse(string path)
        {
            Answer("b_browse", dialog =>
            {
                if (path != null)
                    dialog.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(button => button.Text == (path != null ? "Open" : "Cancel")).PerformClick();
            });
        }

        [Fact]
        public void BrowseOpensTheChosenLabelAndEnablesItsButtons()
        {
            string withVariables = Label("with.lab", "name=Widget\nprice=3\n");
            Browse(withVariables);

            // The dialog field is private, so reflection reads it to check how the form set it up.
            OpenFileDialog dialog = (OpenFileDialog) typeof(TWinForm).GetField("OpenFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // The stub's DefaultFilePath returns the working directory, so this is where the
            // dialog is expected to start.
            Assert.Equal(Environment.CurrentDirectory, dialog.InitialDirectory);
            Assert.EndsWith("|*.lab", dialog.Filter);
            Assert.Equal(withVariables, Find("t_labFile").Text);
            Assert.Contains("Documents.Open(" + withVariables + ", False)", log.ToString());
            Assert.Contains("Document.CopyToClipboardEx(True, 0, 0, 0, 100)", log.ToString());
            Assert.True(Find("b_print").Enabled && Find("b_pageSetup").Enabled && Find("b_varForm").Enabled);

            string before = log.ToString();
            Browse(null);
            // Cancelling must not call the label application at all, so the log and the file box
            // stay unchanged.
            Assert.Equal(before, log.ToString());
            Assert.Equal(withVariables, Find("t_labFile").Text);

            // No line here contains '=', so the stub counts zero variables: printing stays enabled
            // and the variables form button is disabled.
            string without = Label("without.lab", "no variables here\n");
            Browse(without);
            Assert.Equal(without, Find("t_labFile").Text);
            Assert.True(Find("b_print").Enabled);
            Assert.False(Find("b_varForm").Enabled);
        }

        [Fact]
        public void PrintPrintsTheQuantityAndRefusesTextThatIsNoNumber()
        {
            Browse(Label("a.lab", "name=Widget\n"));
            Find("t_qty").Text = "3";
            Click("b_print");
            Assert.Contains("Document.PrintDocument(3)", log.ToString());

            // Empty and non-numeric quantities are each expected to raise a message box captioned
            // with the window's title instead of a print.
            foreach (string quantity in new[] { "", "three" })
            {
                Find("t_qty").Text = quantity;
                string reported = null;
                Answer("b_print", dialog => { reported = dialog.Text; dialog.Close(); });
                Assert.Equal(form.Text, reported);
            }
            // Of all the attempts, only the quantity 3 may reach PrintDocument.
            Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("Document.PrintDocument"));
        }

        [Fact]
        public void VariablesFormAndPageSetupShowTheirDialogsOverTheWindow()
        {
            Browse(Label("a.lab", "name=Widget\n"));
            Click("b_varForm");
            Click("b_pageSetup");
            // The dialogs are expected to be shown with the main window's handle as owner, and the
            // stub prints that handle.
            Assert.Contains("Dialogs.Item(enumdlgPrinterVariables).Show(" + form.Handle + ")", log.ToString());
            Assert.Contains("Dialogs.Item(enumdlgPageSetup).Show(" + form.Handle + ")", log.ToString());
        }

        [Fact]
        public void SaveSavesTheActiveLabel()
        {
            string path = Label("a.lab", "name=Widget\n");
            Click("b_save");
            // No label is open yet, so ActiveDocument is null and Save is expected not to reach
            // the stub.
            Assert.DoesNotContain("Document.Save", log.ToString());
            Browse(path);
            Click("b_save");
            Assert.Contains("Document.Save(" + path + ")", log.ToString());
        }

        [Fact]
        public void QuitClosesWithoutSavingQuitsAndEndsTheProgram()
        {
            // A form that is only built and disposed, without running, must not write to the log,
            // so disposal alone does not quit the application.
            new TWinForm().Dispose();
            Assert.Equal("", log.ToString());
            TWinForm running = new TWinForm();
            // Quit is clicked only once the form is shown inside Application.Run, which returns
            // after the form closes.
            running.Shown += delegate { ((Button) running.Controls["b_quit"]).PerformClick(); };
            Application.Run(running);
            Assert.True(running.IsDisposed);
            // The labels are closed without saving before Quit, and these are the last two lines
            // written.
            Assert.EndsWith("Documents.CloseAll(False)" + Environment.NewLine + "Quit()" + Environment.NewLine, log.ToString());
        }
    }
}
