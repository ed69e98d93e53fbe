/*
 * Checks the start-up routines. Program.GetFolders scans a temporary device folder and stores the
 * program folder once it finds SeldeVel.EXE under Program Files\SeldeVel, but a scan that finds
 * only a root-level seldevel.exe keeps the stored value. Program.FileDelete removes a category's
 * articles older than DownloadDay together with their picture folders. Dispose deletes each test's
 * device folder and clears DefaultDirectory.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace SeldeVel.Tests
{
    public class StartTests : IDisposable
    {
        readonly string device = Path.Combine(Path.GetTempPath(), "seldevel-start-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void ScanStoresTheProgramFolderAndCleanupDeletesOnlyExpiredArticles()
        {
            Directory.CreateDirectory(Path.Combine(device, "Windows", "Fonts"));
            string program = Directory.CreateDirectory(Path.Combine(device, "Program Files", "SeldeVel")).FullName;
            File.WriteAllText(Path.Combine(program, "SeldeVel.EXE"), "");

            Program.GetFolders(device);
            Assert.Equal(program, Registry.GetValue(Ui.Key, "DownloadPath", ""));

            CodeLib.DefaultDirectory = program;
            string category = Directory.CreateDirectory(Path.Combine(program, "연예")).FullName;
            // Articles 4 days old exceed the 3-day limit and 2-day-old ones do not, so count ends
            // at 1 and the same-named picture folder goes too.
            Age(Path.Combine(category, "11.xml"), 4);
            Directory.CreateDirectory(Path.Combine(category, "11"));
            Age(Path.Combine(category, "11", "a.jpg"), 4);
            Age(Path.Combine(category, "12.xml"), 2);
            Registry.SetValue(Ui.Key, "DownloadDay", "3");

            Program.count = 0;
            Program.FileDelete("연예");

            Assert.Equal(1, Program.count);
            Assert.False(File.Exists(Path.Combine(category, "11.xml")));
            Assert.False(Directory.Exists(Path.Combine(category, "11")));
            Assert.True(File.Exists(Path.Combine(category, "12.xml")));
        }

        [Fact]
        public void ScanWithoutTheProgramKeepsTheStoredFolder()
        {
            Registry.SetValue(Ui.Key, "DownloadPath", "kept");
            Directory.CreateDirectory(Path.Combine(device, "a", "b"));
            File.WriteAllText(Path.Combine(device, "seldevel.exe"), "");

            Program.GetFolders(device);

            Assert.Equal("kept", Registry.GetValue(Ui.Key, "DownloadPath", ""));
        }

        [Fact]
        public void StartStopsItsLoadingScreenOnceTheCleanupIsDone()
        {
            Registry.SetValue(Ui.Key, "AuthCheck", 1);
            CodeLib.DefaultDirectory = Directory.CreateDirectory(device).FullName;
            SeldeVel form = new SeldeVel();
            form.Show();
            Loading loading = form.loading;
            Assert.NotNull(loading);
            // Pumps up to 100 times 50 ms, about 5 s, for the loading screen to be disposed once
            // cleanup ends.
            for (int i = 0; i < 100 && !loading.IsDisposed; i++)
                Ui.Pump(50);
            Assert.True(loading.IsDisposed, "the loading screen still shows 5 s after the start");

            // IsClosed is a shared static, raised around Close as Ui.Dispose does it and then
            // lowered.
            CodeLib.IsClosed = true;
            form.Close();
            form.Dispose();
            CodeLib.IsClosed = false;
        }

        static void Age(string file, int days)
        {
            File.WriteAllText(file, "x");
            // Both creation and last-write times are aged, so the test holds whichever one the
            // cleanup reads.
            File.SetCreationTime(file, DateTime.Now.AddDays(-days));
            File.SetLastWriteTime(file, DateTime.Now.AddDays(-days));
        }

        public void Dispose()
        {
            CodeLib.DefaultDirectory = string.Empty;
            Directory.Delete(device, true);
        }
    }
}
