/*
 * Checks the language switch and its persistence, Language.GetLang's fallback, and IniFile.
 * Selecting an item in comboBox_Language relabels the controls at once. The choice is stored in
 * config.ini, so a window opened without a language starts with it. Every test that changes the
 * language sets English back, since later tests share config.ini and the loaded language.
 */
using System.IO;
using System.Windows.Forms;
using BririZo;
using Xunit;

namespace Unpacker.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// The controls are private fields of FormMain, reached by name through reflection in
        /// Ui.Get.
        /// </summary>
        private static void AssertTexts(FormMain form, string group, string extract, string archive, string browse, string language)
        {
            Assert.Equal(group, Ui.Get<GroupBox>(form, "groupBox1").Text);
            Assert.Equal(extract, Ui.Get<Button>(form, "b_Extract").Text);
            Assert.Equal(archive, Ui.Get<Label>(form, "l_ExtractArchiveName").Text);
            Assert.Equal(browse, Ui.Get<Button>(form, "b_ExtractBrowseDirectory").Text);
            Assert.Equal(language, Ui.Get<Label>(form, "l_Language").Text);
        }

        [Fact]
        public void ChoosingLanguage_RelabelsWindow()
        {
            using (FormMain form = Ui.Open("English", Ui.Link))
            {
                ComboBox list = Ui.Get<ComboBox>(form, "comboBox_Language");
                list.SelectedItem = "Chinese";
                AssertTexts(form, "解包", "解压", "压缩包路径", "浏览", "语言");
                list.SelectedItem = "English";
                // "un pack" is the exact English group box text the window is expected to show.
                AssertTexts(form, "un pack", "Extract", "Archive file path", "Browse", "Language");
            }
        }

        [Fact]
        public void ChosenLanguage_IsSelectedAtNextStart()
        {
            using (FormMain form = Ui.Open("English", Ui.Link))
            {
                Ui.Get<ComboBox>(form, "comboBox_Language").SelectedItem = "Chinese";
            }
            // Opening with null leaves config.ini as the first window saved it, so the selection
            // must come from that file.
            using (FormMain form = Ui.Open(null, Ui.Link))
            {
                Assert.Equal("Chinese", Ui.Get<ComboBox>(form, "comboBox_Language").SelectedItem);
                // Restores English so later tests, which read the same config.ini, start from it.
                Ui.Get<ComboBox>(form, "comboBox_Language").SelectedItem = "English";
            }
        }

        [Fact]
        public void GetLang_FallsBackToDefault()
        {
            // Blank.xml holds a BLANK entry whose text is only a space; the asserts show such text
            // gives the default, as a missing key does.
            File.WriteAllText(Path.Combine(Ui.Base, "lang", "Blank.xml"), "<LanguageInfo><text><BLANK> </BLANK></text></LanguageInfo>");
            try
            {
                Language.SetLang("Blank");
                Assert.Equal("d", Language.GetLang("text", "BLANK", "d"));
                Assert.Equal("d", Language.GetLang("text", "MISSING", "d"));
                Language.SetLang("English");
                Assert.Equal("Extract", Language.GetLang("win", "BUTTON_EXTRACT", "d"));
                // An unknown group falls back even when the key exists elsewhere in the loaded
                // file.
                Assert.Equal("d", Language.GetLang("missing", "BUTTON_EXTRACT", "d"));
                Language.SetLang("NoSuchLanguage");
                // An unknown language name leaves every lookup at its default.
                Assert.Equal("d", Language.GetLang("win", "BUTTON_EXTRACT", "d"));
            }
            finally
            {
                File.Delete(Path.Combine(Ui.Base, "lang", "Blank.xml"));
                Language.SetLang("English");
            }
        }

        [Fact]
        public void IniFile_ReadsAndWritesKeysBySection()
        {
            string path = Path.GetTempFileName();
            // GetTempFileName creates the file, so deleting it lets the first read see a missing
            // file.
            File.Delete(path);
            IniFile ini = new IniFile(path);
            Assert.Equal("-1", ini.ReadString("config", "lang", "-1"));
            File.WriteAllText(path, "; kept\n[other]\nlang=X\n");
            // "lang" exists only under [other], so a [config] lookup still gives the default: keys
            // are found per section.
            Assert.Equal("-1", ini.ReadString("config", "lang", "-1"));
            ini.WriteString("config", "lang", "English");
            ini.WriteString("config", "lang", "Chinese");
            ini.WriteString("other", "size", "2");
            Assert.Equal("Chinese", ini.ReadString("config", "lang", "-1"));
            Assert.Equal("X", ini.ReadString("other", "lang", "-1"));
            // size=2 is inserted after [other]'s last line and before the appended [config]; the
            // second write replaced lang in place instead of adding a line, and the comment
            // survives.
            Assert.Equal(new[] { "; kept", "[other]", "lang=X", "size=2", "[config]", "lang=Chinese" }, File.ReadAllLines(path));
            File.Delete(path);
        }
    }
}
