/*
 * Checks what FormMain does on start, seen through the registry, the messages and the Extract
 * button's enabled state. It registers the odpack protocol, reports a missing odp64.dll, and
 * rejects a missing, malformed or too new link. It also tests PackInfo.GetInfo's parsing directly.
 */
using System.IO;
using System.Windows.Forms;
using BririZo;
using Microsoft.Win32;
using Xunit;

namespace Unpacker.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_RegistersOdpackProtocol()
        {
            // The key is deleted first (false means no error if it is absent), so the assertion
            // proves that starting the window wrote it.
            Registry.ClassesRoot.DeleteSubKeyTree("odpack", false);
            using (Ui.Open("English", Ui.Link))
            using (RegistryKey command = Registry.ClassesRoot.OpenSubKey("odpack\\shell\\open\\command"))
            {
                // The quoted program path and "%1" make Windows pass the clicked link as a single
                // argument.
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command.GetValue(""));
            }
        }

        [Fact]
        public void MissingNativeLibrary_IsReportedAndDisablesExtract()
        {
            // The library is renamed rather than deleted, and finally puts it back so later tests
            // still find it.
            File.Move(Path.Combine(Ui.Base, "odp64.dll"), Path.Combine(Ui.Base, "odp64.dll.away"));
            try
            {
                using (FormMain form = Ui.Open("English", Ui.Link))
                {
                    Assert.Contains("Can't find file: odp64.dll", Ui.Messages(form));
                    Assert.False(Ui.Get<Button>(form, "b_Extract").Enabled);
                }
            }
            finally
            {
                File.Move(Path.Combine(Ui.Base, "odp64.dll.away"), Path.Combine(Ui.Base, "odp64.dll"));
            }
        }

        [Fact]
        public void GoodLink_LeavesExtractEnabled()
        {
            using (FormMain form = Ui.Open("English", Ui.Link))
            {
                Assert.True(Ui.Get<Button>(form, "b_Extract").Enabled);
                // With the library present and a good link, nothing at all is reported.
                Assert.Equal("", Ui.Messages(form));
            }
        }

        [Fact]
        public void MissingOrMalformedLink_IsNotPackInfo()
        {
            // No argument and a link with a non-numeric uid must both give the same message.
            foreach (string[] args in new[] { new string[0], new[] { "odpack://1/x/secret" } })
            {
                using (FormMain form = Ui.Open("English", args))
                {
                    Assert.Contains("Unsuccessful access to the Rip", Ui.Messages(form));
                    Assert.False(Ui.Get<Button>(form, "b_Extract").Enabled);
                }
            }
        }

        [Fact]
        public void NewerPackVersion_AsksForNewerProgram()
        {
            // Version 2 is refused while Ui.Link's version 1 is accepted.
            using (FormMain form = Ui.Open("English", "odpack://2/1/x"))
            {
                Assert.Contains("The odp rip is beyond the capacity", Ui.Messages(form));
                Assert.False(Ui.Get<Button>(form, "b_Extract").Enabled);
            }
        }

        [Fact]
        public void GetInfo_ReadsOnlyWholeOdpackLinks()
        {
            // The trailing '/' is dropped and escapes are undone after splitting, so %2F stays
            // inside the password; 4294967295 is the largest UInt32.
            Assert.True(PackInfo.GetInfo("odpack://3/4294967295/a%2Fb%20c/"));
            Assert.Equal(3, PackInfo.ver);
            Assert.Equal(4294967295u, PackInfo.uid);
            Assert.Equal("a/b c", PackInfo.Password);
            // Rejected in turn: wrong scheme, two parts, empty password, non-numeric version,
            // negative uid, a uid one past the UInt32 range, four parts.
            foreach (string link in new[] { "http://1/2/p", "odpack://1/2", "odpack://1/2/", "odpack://v/2/p", "odpack://1/-2/p", "odpack://1/4294967296/p", "odpack://1/2/p/q" })
            {
                Assert.False(PackInfo.GetInfo(link), link);
            }
        }
    }
}
