/*
 * Runs extraction through FormMain and checks the written files and the messages, then checks
 * FingerPrint's uid stamping directly. Extract opens the window with a link, points it at
 * data/pack.odp and a folder, and clicks Extract. It pumps messages until a given text appears,
 * then expects the Extract button disabled after a run with Ui.Link and enabled after any other
 * link.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BririZo;
using Xunit;

namespace Unpacker.Tests
{
    public class ExtractTests
    {
        /// <summary>
        /// The byte pattern WriteUid searches for; the tests expect the uid four bytes long, lowest
        /// byte first, starting 12 bytes after each occurrence's start.
        /// </summary>
        private static readonly byte[] Marker = { 0x1F, 0x14, 0x00, 0x11, 0x13, 0x1B, 0x1D, 0x11, 0x17, 0x11, 0x1D, 0x19 };

        private static string Extract(string link, string directory, string until)
        {
            using (FormMain form = Ui.Open("English", link))
            {
                Ui.Get<TextBox>(form, "tb_ExtractArchive").Text = Path.Combine(Ui.Base, "data", "pack.odp");
                Ui.Get<TextBox>(form, "tb_ExtractDirectory").Text = directory;
                Ui.Get<Button>(form, "b_Extract").PerformClick();
                Ui.WaitFor(form, until);
                Assert.Equal(link != Ui.Link, Ui.Get<Button>(form, "b_Extract").Enabled);
                return Ui.Messages(form);
            }
        }

        [Fact]
        public void Extract_WritesAndStampsEveryFile_ThenWarnsOfOverwrite()
        {
            // A fresh folder named by a GUID means the first run meets no existing files, so
            // "already exists" must be absent.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string first = Extract(Ui.Link, directory, "Finished");
            Assert.Contains("Finished", first);
            Assert.DoesNotContain("already exists", first);
            string file = Path.Combine(directory, "a.bin");
            // 305419896 is the uid inside Ui.Link, so the extracted file must carry the uid from
            // the link.
            Assert.Equal(305419896u, FingerPrint.ReadUid(file));
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), File.GetLastWriteTimeUtc(file));
            Assert.Equal("second file\n", File.ReadAllText(Path.Combine(directory, "sub", "b.txt")));
            // The second run into the same folder meets every file again and must report the
            // overwrite.
            Assert.Contains("already exists; overwritten", Extract(Ui.Link, directory, "Finished"));
            Directory.Delete(directory, true);
        }

        [Fact]
        public void WrongPassword_ShowsOpenReadError()
        {
            // The password "wrong" cannot open pack.odp, so the wait ends on the open error text
            // rather than "Finished".
            string messages = Extract("odpack://1/1/wrong", Path.GetTempPath(), "Can not release file as archive");
            Assert.Contains("Can not release file as archive", messages);
        }

        [Fact]
        public void WriteUid_StampsEveryMarker_AcrossReadChunks()
        {
            string path = Path.GetTempFileName();
            byte[] data = new byte[2048576 + 100];
            // The first marker straddles the end of the first read chunk.
            Array.Copy(Marker, 0, data, 2048576 - 6, Marker.Length);
            Array.Copy(Marker, 0, data, 2048576 + 40, Marker.Length);
            File.WriteAllBytes(path, data);
            Assert.True(FingerPrint.WriteUid(path, 0xA1B2C3D4));
            data = File.ReadAllBytes(path);
            // The first marker starts at 2048576-6, so its uid starts 12 bytes later at 2048576+6;
            // the second, at 2048576+40, gives 2048576+52.
            Assert.Equal(new byte[] { 0xD4, 0xC3, 0xB2, 0xA1 }, new ArraySegment<byte>(data, 2048576 + 6, 4));
            Assert.Equal(new byte[] { 0xD4, 0xC3, 0xB2, 0xA1 }, new ArraySegment<byte>(data, 2048576 + 52, 4));
            Assert.Equal(0xA1B2C3D4, FingerPrint.ReadUid(path));
            File.WriteAllBytes(path, new byte[100]);
            // A file of zeros has no marker, so WriteUid reports false and ReadUid gives 0.
            Assert.False(FingerPrint.WriteUid(path, 1));
            Assert.Equal(0u, FingerPrint.ReadUid(path));
            // ReadUid must have let go of the file, or this write is refused.
            File.WriteAllBytes(path, new byte[1]);
            File.Delete(path);
        }
    }
}
