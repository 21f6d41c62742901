/*
 * A Windows Forms launcher that checks on load that the game archives are present, then offers two
 * actions: Play writes bundled files from resources into the working directory, starts one of them
 * and exits, while Check for Updates compares two version strings from Program and, if they differ
 * and the user agrees, downloads a zip and unpacks it over the working directory. The Working flag
 * keeps the two actions from overlapping. The download handlers write byte counters that
 * timer1_Tick reads every tick to drive the progress bar, status text and button states. The
 * update path runs bt_checkUpdates_Click, OfferUpdate, StartUpdate,
 * Downloader_DownloadFileCompleted, ExtractZipFile and then Program.LoadCurVer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using DUpdateder.Properties;

namespace DUpdateder
{
    public partial class Launcher : Form
    {
        /// <summary>
        /// Set by either button handler. It is cleared when there is no update, when the update is
        /// declined, and when the download fails or finishes. The Play path never clears it because
        /// the application exits.
        /// </summary>
        bool Working = false;
        /// <summary>
        /// Written by the progress event, reset to 0 on completion and read by the timer to show
        /// progress.
        /// </summary>
        int Download_Total = 0;
        int Download_Finished = 0;

        WebClient Downloader = new WebClient();
        string UpdLoc = "http://patches.example/TGD/tgd_patch.rar";
        /// <summary>
        /// An archive entry with one of these names is left alone when a file of that name already
        /// exists in the working directory.
        /// </summary>
        public List<string> Skippable = new List<string>() { "ICSharpCode.SharpZipLib.dll", "DEATH.exe" };
        public Launcher()
        {
            InitializeComponent();

            Downloader.DownloadProgressChanged += Downloader_DownloadProgressChanged;
            Downloader.DownloadFileCompleted += Downloader_DownloadFileCompleted;
        }

        private void bt_play_Click(object sender, EventArgs e)
        {
            if (Working)
                return;

            Working = true;
            bt_play.Enabled = false;
            bt_checkUpdates.Enabled = false;

            // The resources are written on every launch, so any existing copies are overwritten
            // before the process starts.
            GuaranteeONScripter();

            System.Diagnostics.Process.Start("onscripter-en.exe");
            Application.Exit();
        }


        public void GuaranteeONScripter()
        {
            File.WriteAllBytes("onscripter-en.exe", Resources.DEATH);
            File.WriteAllBytes("default.ttf", Resources._default);
            File.WriteAllBytes("SDL.dll", Resources.SDL);
        }

        private void bt_checkUpdates_Click(object sender, EventArgs e)
        {
            if (Working)
                return;

            Working = true;
            bt_play.Enabled = false;
            bt_checkUpdates.Enabled = false;

            // The update button is enabled only by timer1_Tick once neither value reads
            // "LOADING...". Any string difference counts as an update, with no newer-or-older
            // test.
            string _new = Program.NewVer;
            string _old = Program.CurVer;

            // An empty current version becomes display text, so it differs from any real new
            // version and reads sensibly in the dialog.
            if (_old == "")
                _old = "No Version Installed";

            if (_new != _old)
            {
                OfferUpdate(_old, _new);
            }
            else
            {
                MessageBox.Show("No update available.");
                Working = false;
            }
        }

        private void OfferUpdate(string _old, string _new)
        {
            // Strips the prefix if present, so "Current Version: 1.2" is shown as "1.2".
            _old = _old.Replace("Current Version: ", "");
            _new = _new.Replace("Current Version: ", "");
            string message = "There is a new version available\r\n\r\n" +
                             "Current version: " + _old + "\r\n" +
                             "New version: " + _new + "\r\n\r\nUpdate?";
            DialogResult result = MessageBox.Show(message, "Update?", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                StartUpdate();
            }
            else
            {
                Working = false;
            }
        }

        void StartUpdate()
        {
            // Removes any leftover file so the download starts fresh. Working stays true until the
            // completion handler runs.
            File.Delete("update.zip");
            Downloader.DownloadFileAsync(new Uri(UpdLoc), "update.zip");
        }

        private void Downloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // TotalBytesToReceive is -1 when the size is unknown. The timer's Math.Max then uses
            // BytesReceived as the maximum, so the bar never gets a negative range.
            Download_Finished = (int)e.BytesReceived;
            Download_Total = (int)e.TotalBytesToReceive;
        }

        private void Downloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The counters are reset before the error check, so either outcome leaves the timer
            // showing zeros.
            Download_Total = 0;
            Download_Finished = 0;
            if (e.Error != null || e.Cancelled)
            {
                // On cancellation e.Error is null, so only the first line of the message appears.
                MessageBox.Show("ERROR: Could not download the update.\r\n" + e.Error?.Message);
                Working = false;
                return;
            }
            ExtractZipFile("update.zip", null, Environment.CurrentDirectory);
            File.Delete("update.zip");
            // File.Move fails if the destination exists, so the old version.txt is deleted first.
            // If the archive had no new.txt, the Move throws, the exception is swallowed and
            // version.txt is unchanged.
            if (File.Exists("new.txt"))
                File.Delete("version.txt");
            try
            {
                File.Move("new.txt", "version.txt");
            }
            catch
            {

            }
            // Reloads the current version so the next comparison sees the new value.
            Program.LoadCurVer();

            Working = false;
        }


        public void ExtractZipFile(string archive, string pass, string outFolder)
        {
            ZipFile zf = null;
            try
            {
                zf = new ZipFile(File.OpenRead(Path.GetFullPath(archive)));
                // The trailing separator keeps the prefix check exact: without it, "C:\game" would
                // also match "C:\gameX\file".
                string baseFolder = Path.GetFullPath(String.IsNullOrEmpty(outFolder) ? "." : outFolder);
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseFolder += Path.DirectorySeparatorChar;
                if (!String.IsNullOrEmpty(pass))
                {
                    zf.Password = pass;
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        continue;           // Ignore directories
                    }
                    String entryFileName = zipEntry.Name;
                    // Entries such as "..\x.dll" resolve outside baseFolder and are skipped by the
                    // next check.
                    String fullZipToPath = Path.GetFullPath(Path.Combine(outFolder, entryFileName));
                    if (!fullZipToPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                        continue;           // Ignore entries outside the output folder

                    // This check and the delete below use the entry name relative to the working
                    // directory, not fullZipToPath. They refer to the same file here because the
                    // only caller passes Environment.CurrentDirectory.
                    if (Skippable.Contains(entryFileName) && File.Exists(entryFileName))
                        continue;

                    if (File.Exists(entryFileName))
                        File.Delete(entryFileName);

                    byte[] buffer = new byte[4096];
                    Stream zipStream = zf.GetInputStream(zipEntry);

                    // Creates nested folders for entries like "data/sub/file.txt" before the file
                    // is created.
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (zf != null)
                {
                    // Makes Close also close the FileStream opened by File.OpenRead.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }


        /// <summary>
        /// Runs every 300 ms. Each property is compared before it is set, so repeated ticks change
        /// nothing once the state is reached.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // pre-check for ready
            var Checks = new List<Func<bool>>()
            {
                delegate { return !Working; },
                delegate { return !bt_checkUpdates.Enabled; },
                delegate { return Program.CurVer != "LOADING..."; },
                delegate { return Program.NewVer != "LOADING..."; },
            };

            if (Working)
            {
                // Maximum is set before Value so Value never exceeds Maximum, which the progress
                // bar rejects.
                pb_update.Maximum = Math.Max(Download_Total, Download_Finished);
                pb_update.Value = Download_Finished;

                if (bt_play.Enabled)
                    bt_play.Enabled = false;

                if (!pb_update.Visible)
                    pb_update.Visible = true;

                string _new = "Downloading: " + Download_Finished + " / " + Download_Total + " bytes";
                if (lb_status.Text != _new)
                    lb_status.Text = _new;

                if (bt_checkUpdates.Enabled)
                    bt_checkUpdates.Enabled = false;
            }
            else
            {
                // Value is zeroed before Maximum drops to 0, for the same reason.
                pb_update.Value = 0;
                pb_update.Maximum = 0;
                if (!bt_play.Enabled)
                    bt_play.Enabled = true;

                if (pb_update.Visible)
                    pb_update.Visible = false;
                if (lb_status.Text != "Ready")
                    lb_status.Text = "Ready";

                // All four Checks pass only while idle, with the button still disabled and both
                // versions loaded.
                if (Checks.All(f => f()))
                    bt_checkUpdates.Enabled = true;
            }
        }

        private void Launcher_Load(object sender, EventArgs e)
        {
            bool found = true;
            // Looks for arc.nsa and arc1.nsa through arc7.nsa, plus arc10.nsa and arc11.nsa,
            // stopping at the first one missing.
            for (int i = 0; i < 12; ++i)
            {
                if (i > 7 && i < 10) // exclude 8 and 9
                    continue;
                if (!File.Exists("arc" + SpecialToString(i) + ".nsa"))
                {
                    found = false;
                    break;
                }
            }
            if (!found)
            {
                MessageBox.Show("ERROR: Can not locate game files.\r\nExiting...");
                Application.Exit();
            }
        }

        /// <summary>
        /// Zero and negative values map to an empty string, so index 0 yields "arc.nsa".
        /// </summary>
        string SpecialToString(int val)
        {
            if (val <= 0)
                return "";
            return val.ToString();
        }
    }
}
