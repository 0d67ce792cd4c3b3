/*
 * Checks what FormMain shows after browsing to an archive. Browse opens the window, puts the
 * archive path in the box and clicks the browse button. A timer answers the file dialog that the
 * click opens by pressing its Open button, and Browse then reads the message box and the output
 * folder box. For names.odp the test expects the file list and a folder named after the archive;
 * for pack.odp it expects the open error message.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BririZo;
using Xunit;

namespace Unpacker.Tests
{
    public class BrowseTests
    {
        private static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                // Depth-first search: a control matches only if it is a Button with exactly this
                // text, otherwise its children are searched; null when nothing matches.
                Button button = control as Button != null && control.Text == text ? (Button)control : FindButton(control, text);
                if (button != null)
                {
                    return button;
                }
            }
            return null;
        }

        /// <summary>
        /// Browses to archive, answering the dialog with Open, and returns the messages and the
        /// output folder.
        /// </summary>
        private static string[] Browse(string archive)
        {
            using (FormMain form = Ui.Open("English", Ui.Link))
            using (Timer timer = new Timer { Interval = 200 })
            {
                Ui.Get<TextBox>(form, "tb_ExtractArchive").Text = archive;
                // The browse click blocks inside the modal dialog, so the dialog can only be
                // answered from a timer tick run by the dialog's own message loop; the timer is
                // started before the click.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                    {
                        // Any open form other than the main window is taken to be the dialog;
                        // stopping the timer there makes Open get clicked once.
                        timer.Stop();
                        FindButton(dialog, "Open").PerformClick();
                    }
                };
                timer.Start();
                Ui.Get<Button>(form, "b_ExtractBrowseArchive").PerformClick();
                return new[] { Ui.Messages(form), Ui.Get<TextBox>(form, "tb_ExtractDirectory").Text };
            }
        }

        [Fact]
        public void BrowseArchive_ListsFilesAndNamesOutputFolder()
        {
            string data = Path.Combine(Ui.Base, "data");
            string[] shown = Browse(Path.Combine(data, "names.odp"));
            Assert.Equal(new[] { "File List:", "a.bin", "sub/b.txt", "" }, shown[0].Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // The expected folder is the archive path without its ".odp" extension, joined with a
            // backslash.
            Assert.Equal(data + "\\names", shown[1]);
            shown = Browse(Path.Combine(data, "pack.odp"));
            Assert.StartsWith("Can not release file as archive", shown[0]);
        }
    }
}
