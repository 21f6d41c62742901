using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DUpdateder.Properties;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DUpdateder.Tests
{
    // The launcher works in the working folder: each test runs in an empty game folder of its own,
    // inside a temporary folder that also catches what climbs out of it.
    public class LauncherTests : IDisposable
    {
        readonly string oldFolder = Environment.CurrentDirectory;
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LauncherTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "game"));
            Environment.CurrentDirectory = Path.Combine(folder, "game");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LoadCurVerReadsVersionTxtOrLeavesItEmpty()
        {
            Program.LoadCurVer();
            Assert.Equal("", Program.CurVer);

            File.WriteAllText("version.txt", "Current Version: 1.0");
            Program.LoadCurVer();
            Assert.Equal("Current Version: 1.0", Program.CurVer);
        }

        [Fact]
        public void GuaranteeONScripterWritesTheEngineFontAndSdl()
        {
            using (var launcher = new Launcher())
            {
                launcher.GuaranteeONScripter();
            }

            Assert.Equal(Resources.DEATH, File.ReadAllBytes("onscripter-en.exe"));
            Assert.Equal(Resources._default, File.ReadAllBytes("default.ttf"));
            Assert.Equal(Resources.SDL, File.ReadAllBytes("SDL.dll"));
        }

        [Fact]
        public void ExtractZipFileAppliesThePatchRules()
        {
            File.WriteAllText("arc1.nsa", "old");
            File.WriteAllText("DEATH.exe", "running launcher");
            using (var zip = new ZipOutputStream(File.Create("update.zip")))
            {
                foreach (var name in new[] { "new.txt", "arc1.nsa", "sub/file.txt", "DEATH.exe", "../outside.txt" })
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    var data = System.Text.Encoding.ASCII.GetBytes("patched " + name);
                    zip.Write(data, 0, data.Length);
                }
            }

            using (var launcher = new Launcher())
            {
                launcher.ExtractZipFile("update.zip", null, Environment.CurrentDirectory);
            }

            Assert.Equal("patched new.txt", File.ReadAllText("new.txt"));
            Assert.Equal("patched arc1.nsa", File.ReadAllText("arc1.nsa"));
            Assert.Equal("patched sub/file.txt", File.ReadAllText(Path.Combine("sub", "file.txt")));
            Assert.Equal("running launcher", File.ReadAllText("DEATH.exe"));
            Assert.False(File.Exists(Path.Combine(folder, "outside.txt")));
        }

        [Fact]
        public void FailedDownloadAndUnknownSizeLeaveTheLauncherWorking()
        {
            File.WriteAllText("version.txt", "Current Version: 1.0");
            File.WriteAllText("update.zip", "");
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            using (var launcher = new Launcher())
            using (var closer = new Timer { Interval = 100, Enabled = true })
            {
                // closes the error's message box
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        if (form != launcher)
                            form.Close();
                };
                typeof(Launcher).GetField("Working", flags).SetValue(launcher, true);
                typeof(Launcher).GetMethod("Downloader_DownloadFileCompleted", flags).Invoke(launcher,
                    new object[] { null, new AsyncCompletedEventArgs(new WebException("Connection refused"), false, null) });
                Assert.False((bool)typeof(Launcher).GetField("Working", flags).GetValue(launcher));
                Assert.Equal("Current Version: 1.0", File.ReadAllText("version.txt"));

                // a server that sends no length: the size is -1 while bytes arrive
                typeof(Launcher).GetField("Working", flags).SetValue(launcher, true);
                typeof(Launcher).GetField("Download_Total", flags).SetValue(launcher, -1);
                typeof(Launcher).GetField("Download_Finished", flags).SetValue(launcher, 100);
                typeof(Launcher).GetMethod("timer1_Tick", flags).Invoke(launcher, new object[] { null, EventArgs.Empty });
            }
        }
    }
}
