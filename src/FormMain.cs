/*
 * Main window of an extractor that opens archives with a password and user number taken from
 * PackInfo, which is filled from the first command-line argument. The constructor registers an
 * odpack URL handler, checks for the two native libraries and loads the language list;
 * FormMain_Load then disables the controls if pack info was not obtained or its version exceeds
 * packVer. Extract opens the archive with SevenZipExtractor and starts extraction with
 * BeginExtractArchive. The extractor's events drive both progress bars and the message box, and
 * each finished file is stamped with PackInfo.uid through FingerPrint.WriteUid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SevenZip;

namespace BririZo
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Set from PackInfo.GetInfo only when an argument was passed; otherwise it stays false and
        /// FormMain_Load disables extraction.
        /// </summary>
        private bool isGetInfo;
        /// <summary>
        /// Output folder of the current extraction; extr_FileExtractionFinished uses it to build
        /// each extracted file's path.
        /// </summary>
        private string directory = string.Empty;
        /// <summary>
        /// Highest PackInfo.ver this build accepts.
        /// </summary>
        private int packVer = 1;
        /// <summary>
        /// config.ini beside the executable; it holds the chosen language under section config, key
        /// lang.
        /// </summary>
        private IniFile ConfigFile = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "\\config.ini");
        public FormMain(string[] args)
        {
            InitializeComponent();
            // Registration runs before the library checks, so it happens even when they fail; its
            // errors go to the message box.
            RegSoft();
            if (args.Length > 0)
            {
                isGetInfo = PackInfo.GetInfo(args[0]);
            }
            // A missing library disables the controls and returns before the language list loads,
            // so the window keeps its designer texts.
            if(!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\OdpService.dll"))
            {
                InfoBoxWriteLine(string.Format(Language.GetLang("text","CAN_NOT_FIND_FILE","Can't find file: {0}"), "OdpService.dll"));
                SetWorkingEnabled(false);
                return;
            }
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\odp64.dll"))
            {
                InfoBoxWriteLine(string.Format(Language.GetLang("text", "CAN_NOT_FIND_FILE", "Can't find file: {0}"), "odp64.dll"));
                SetWorkingEnabled(false);
                return;
            }
            // Points SevenZipSharp at odp64.dll as its native library.
            SevenZipBase.SetLibraryPath(AppDomain.CurrentDomain.BaseDirectory + "\\odp64.dll");
            GetLangList();
            // GetLangList may already have applied a language through the selection event; this
            // call also covers the case with no language files, where every text takes its
            // default.
            SetLanguage();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            if (!isGetInfo)
            {
                InfoBoxWriteLine(Language.GetLang("text","IS_NOT_PACK_INFO","Unsuccessful access to the Rip, please check the program is started via the corresponding thread."));
                SetWorkingEnabled(false);
                return;
            }
            // A pack version newer than packVer disables extraction.
            if (PackInfo.ver > packVer)
            {
                InfoBoxWriteLine(Language.GetLang("text", "SOFT_VER_IS_OLD", "The odp rip is beyond the capacity, please download the latest version to release the file."));
                SetWorkingEnabled(false);
            }
        }

        /// <summary>
        /// Raised after the last file; sets the work bar to block style and disposes the extractor
        /// that b_Extract_Click left open.
        /// </summary>
        private void extr_ExtractionFinished(object sender, EventArgs e)
        {
            pb_ExtractWork.Style= ProgressBarStyle.Blocks;
            l_ExtractProgress.Text = Language.GetLang("info","EXTRACT_FINISHED","Finished");
            InfoBoxWriteLine(Language.GetLang("info", "EXTRACT_FINISHED", "Finished"));
            (sender as SevenZipExtractor).Dispose();
        }

        /// <summary>
        /// Only logs the existing name; it does not change how the extractor handles the clash.
        /// </summary>
        private void extr_FileExists(object sender, FileOverwriteEventArgs e)
        {
            InfoBoxWriteLine(string.Format(Language.GetLang("text", "WARNING_FILE_ALREADY_EXISTS_OVERWRITTEN", "Warning: \"{0}\" already exists; overwritten"),e.FileName));
        }

        /// <summary>
        /// For each file, the work bar advances one step toward FilesCount and the file bar
        /// restarts at zero; Refresh repaints at once.
        /// </summary>
        private void extr_FileExtractionStarted(object sender, FileInfoEventArgs e)
        {
            l_ExtractProgress.Text = string.Format(Language.GetLang("info", "EXTRACT_EXTRACTING_FILE_NAME", "Extracting \"{0}\""),e.FileInfo.FileName);
            l_ExtractProgress.Refresh();
            pb_ExtractWork.Increment(1);
            pb_ExtractWork.Refresh();
            pb_ExtractProgress.Value=0;
            pb_ExtractProgress.Refresh();
        }

        /// <summary>
        /// Stamps the extracted copy at directory\FileName with PackInfo.uid; a file without the
        /// marker is left as is, because WriteUid then just returns false.
        /// </summary>
        private void extr_FileExtractionFinished(object sender, FileInfoEventArgs e)
        {
            FingerPrint.WriteUid(directory + "\\" + e.FileInfo.FileName, PackInfo.uid);
            pb_ExtractProgress.Value = 100;
            pb_ExtractProgress.Refresh();
            InfoBoxWriteLine(string.Format(Language.GetLang("text","INFO_FILE_IS_EXTRACTED", "\"{0}\" is extracted."),e.FileInfo.FileName));
        }

        /// <summary>
        /// Adds each percent delta only while the bar is below 95, leaving the jump to 100 to
        /// extr_FileExtractionFinished.
        /// </summary>
        private void extr_Extracting(object sender, ProgressEventArgs e)
        {
            if (pb_ExtractProgress.Value<95)
            {
                pb_ExtractProgress.Increment(e.PercentDelta);
                pb_ExtractProgress.Refresh();
            }
        }

        private void b_Extract_Click(object sender, EventArgs e)
        {
            SevenZipExtractor extr = null;
            try
            {
                // Controls are disabled first so a second extraction cannot start; the catch below
                // turns them back on if setup fails.
                SetWorkingEnabled(false);

                string file = tb_ExtractArchive.Text;
                directory = tb_ExtractDirectory.Text;
                string password = PackInfo.Password;
                extr = new SevenZipExtractor(file, password);
                // Work bar counts files: its Maximum is the archive's entry count, one step per
                // FileExtractionStarted.
                pb_ExtractWork.Maximum = (int)extr.FilesCount;
                extr.Extracting += new EventHandler<ProgressEventArgs>(extr_Extracting);
                extr.FileExtractionFinished += new EventHandler<FileInfoEventArgs>(extr_FileExtractionFinished);
                extr.FileExtractionStarted += new EventHandler<FileInfoEventArgs>(extr_FileExtractionStarted);
                extr.FileExists += new EventHandler<FileOverwriteEventArgs>(extr_FileExists);
                // Handlers are attached before BeginExtractArchive so no early event is missed.
                extr.ExtractionFinished += new EventHandler<EventArgs>(extr_ExtractionFinished);
                extr.BeginExtractArchive(directory);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Matches SevenZipSharp's exact message for an unreadable archive and swaps in the
                // localized hint; any other error is shown as is.
                if (err == "Invalid archive: open/read error! Is it encrypted and a wrong password was provided?\nIf your archive is an exotic one, it is possible that SevenZipSharp has no signature for its format and thus decided it is TAR by mistake.")
                {
                    err = Language.GetLang("text","ERROR_OPEN_READ_EXTRACTED","Can not release file as archive, please check the completeness and all components of the file, make sure the program is started via the corresponding thread.");
                }
                InfoBoxWriteLine(err);
                SetWorkingEnabled(true);
                if (extr != null)
                {
                    // Disposed here only if it was created; after a successful start,
                    // extr_ExtractionFinished disposes it instead.
                    extr.Dispose();
                }
            }
        }
        private void b_ExtractBrowseDirectory_Click(object sender, EventArgs e)
        {
            // The text box seeds the dialog only on first use; after that, the dialog keeps its
            // own last choice.
            if (tb_ExtractDirectory.Text != "" && fbd_Directory.SelectedPath == "")
            {
                fbd_Directory.SelectedPath = tb_ExtractDirectory.Text;
            }
            if (fbd_Directory.ShowDialog() == DialogResult.OK)
            {
                tb_ExtractDirectory.Text = fbd_Directory.SelectedPath;
            }
        }

        private void b_ExtractBrowseArchive_Click(object sender, EventArgs e)
        {
            if (tb_ExtractArchive.Text != "" && ofd_Archive.FileName == "")
            {
                ofd_Archive.FileName = tb_ExtractArchive.Text;
            }
            if (ofd_Archive.ShowDialog() == DialogResult.OK)
            {
                tb_ExtractArchive.Text = ofd_Archive.FileName;
                // Defaults the output to a folder named after the archive beside it: C:\a\b.odp
                // gives C:\a\b, and x.odp.001 gives x.odp, since only the last extension is
                // removed.
                tb_ExtractDirectory.Text = Path.GetDirectoryName(ofd_Archive.FileName) + "\\" + Path.GetFileNameWithoutExtension(ofd_Archive.FileName);
                // Opened without a password just to list entries; folders are skipped, and a read
                // error goes to the message box.
                using (SevenZipExtractor tmp = new SevenZipExtractor(ofd_Archive.FileName))
                {
                    try
                    {
                        if (tmp.ArchiveFileNames.Count > 0)
                        {
                            InfoBoxWriteLine(Language.GetLang("text", "PACK_FILE_LIST", "File List:"));
                            for (int i = 0; i < tmp.ArchiveFileNames.Count; i++)
                            {
                                if (!tmp.ArchiveFileData[i].IsDirectory)
                                {
                                    InfoBoxWriteLine(tmp.ArchiveFileNames[i]);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string err = ex.Message;
                        if (err == "Invalid archive: open/read error! Is it encrypted and a wrong password was provided?\nIf your archive is an exotic one, it is possible that SevenZipSharp has no signature for its format and thus decided it is TAR by mistake."){
                            err = Language.GetLang("text", "ERROR_OPEN_READ_EXTRACTED", "Can not release file as archive, please check the completeness and all components of the file, make sure the program is started via the corresponding thread.");
                        }
                        InfoBoxWriteLine(err);
                    }
                }
            }
        }
        /// <summary>
        /// 修改界面语言
        /// </summary>
        private void SetLanguage()
        {
            this.Text = Language.GetLang("win","SOFT_NAME","IxsaVik unPack soft");
            this.groupBox1.Text = Language.GetLang("win", "GROUPBOX_UNPACK", "un pack");
            this.l_ExtractProgress.Text = Language.GetLang("win", "LABEL_EXTRACT_PROGRESS", "Progress");
            this.b_Extract.Text = Language.GetLang("win", "BUTTON_EXTRACT", "Extract");
            this.l_ExtractArchiveName.Text = Language.GetLang("win", "LABEL_EXTRACT_ARCHIVE_FILE_PATH", "Archive file path");
            this.l_ExtractDirectory.Text = Language.GetLang("win", "LABEL_EXTRACT_OUT_DIRECTORY", "Output directory");
            this.b_ExtractBrowseArchive.Text = Language.GetLang("win", "BUTTON_BROWSE", "Browse");
            this.b_ExtractBrowseDirectory.Text = Language.GetLang("win", "BUTTON_BROWSE", "Browse");
            this.l_Language.Text= Language.GetLang("win", "LABEL_LANGUAGE", "Language");
        }
        /// <summary>
        /// 获得语言文件列表
        /// </summary>
        private void GetLangList()
        {
            // With no lang folder, the list stays empty and no language is loaded, so GetLang
            // keeps returning defaults.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\lang\\")) return;//目录不存在
            Array FilesInfo = GetXmlFiles(AppDomain.CurrentDomain.BaseDirectory + "\\lang\\");
            foreach (FileInfo Fi in FilesInfo)
            {
                comboBox_Language.Items.Add(Path.GetFileNameWithoutExtension(Fi.Name));
            }
            //读取配置文件
            string key = ConfigFile.ReadString("config", "lang", "-1");
            comboBox_Language.SelectedIndex = -1;
            // "-1" is the default ReadString returns when config.ini has no lang key.
            if (key != "-1")
            {
                for (int i = 0; i < comboBox_Language.Items.Count; i++)
                {
                    if ((string)comboBox_Language.Items[i] == key)
                    {
                        // Assigning SelectedIndex raises comboBox_Language_SelectedIndexChanged,
                        // which loads the file and applies the texts.
                        comboBox_Language.SelectedIndex = i;
                        break;
                    }
                }
            }
            //如果前面没有index被选中
            if (comboBox_Language.Items.Count > 0 && comboBox_Language.SelectedIndex == -1)
            {
                // Falls back to the first file when nothing was saved or the saved name has no
                // matching file.
                comboBox_Language.SelectedIndex = 0;
            }
        }

        //选中语言列表后在下拉列表中触发
        private void comboBox_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the -1 selection made while the list is filled; a real selection loads the
            // file, saves it as the new default and re-applies all texts.
            if (comboBox_Language.SelectedIndex > -1)
            {
                string key = (string)comboBox_Language.Items[comboBox_Language.SelectedIndex];
                Language.SetLang(key);
                ConfigFile.WriteString("config", "lang", key);
                SetLanguage();
            }
        }

        /// <summary>
        /// Toggles only the extraction inputs; the message box and language list stay usable.
        /// </summary>
        private void SetWorkingEnabled(bool isEnabled)
        {
            b_Extract.Enabled = isEnabled;
            tb_ExtractArchive.Enabled = isEnabled;
            b_ExtractBrowseArchive.Enabled = isEnabled;
            tb_ExtractDirectory.Enabled = isEnabled;
            b_ExtractBrowseDirectory.Enabled = isEnabled;
        }

        private void InfoBoxWriteLine(string text)
        {
            tb_Messages.AppendText(text + Environment.NewLine);
            // Keeps the newest line in view.
            tb_Messages.ScrollToCaret();
        }

        private Array GetXmlFiles(string strpath)// 获取指定目录下的所有指定类型文件（排除子目录）  
        {
            DirectoryInfo mydir = new DirectoryInfo(strpath);

            FileInfo[] AllFile = mydir.GetFiles();
            string extension = ".xml"; //指定筛选后的文件名 替换 extension。  
            System.Collections.ArrayList fileList = new System.Collections.ArrayList(AllFile);
            //循环剔除 不符合文件后缀名  
            int fileCount = fileList.Count;
            int index = 0;
            for (int i = 0; i < fileCount; i++)
            {
                FileInfo file = (FileInfo)fileList[index];
                // The extension is lowercased before comparing, so A.XML counts too.
                if (file.Extension.ToLower() != extension)
                {
                    fileList.Remove(file);
                    // index is the position in the shrinking list. After a removal it steps back so
                    // the next file, now moved into this slot, is not skipped. With a.xml, b.txt,
                    // c.xml, removing b.txt leaves index at 1, where c.xml now sits.
                    index--;
                }
                index++;
            }
            return fileList.ToArray();
        }

        private void RegSoft()
        {
            try
            {
                // Registers the odpack URL scheme under HKEY_CLASSES_ROOT, so such links start
                // this executable with the whole URL as its first argument, which reaches
                // PackInfo.GetInfo; any failure is logged.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("odpack");
                key.SetValue("", "URL:BririZo");
                key.SetValue("URL Protocol", "");
                Microsoft.Win32.RegistryKey shellKey = key.CreateSubKey("shell");
                Microsoft.Win32.RegistryKey openKey = shellKey.CreateSubKey("open");
                Microsoft.Win32.RegistryKey commandKey = openKey.CreateSubKey("command");
                // The command is the quoted executable path followed by a quoted "%1", which
                // Windows replaces with the URL.
                commandKey.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
                commandKey.Flush();
                commandKey.Close();
                openKey.Flush();
                openKey.Close();
                shellKey.Flush();
                shellKey.Close();
                key.Flush();
                key.Close();
            }
            catch (Exception ex)
            {
                InfoBoxWriteLine(ex.ToString());
            }
        }
    }
}
