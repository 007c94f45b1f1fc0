/*
 * Drives the game updater against a local server standing in for Firebase Storage. Each test
 * writes files under Data/ and storage/farmworld/, points an Update at the server, and checks what
 * it reads, refuses or installs. UpdateForm does the download and install. It runs as a WinForms
 * message loop on one shared background thread, and the test goes on only once the form has closed
 * or a minute has passed.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FarmWorldHub.Tests
{
    // Each test runs in a new current folder, with the Firebase Storage stand-in serving storage/ in it.
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the folder from
        /// before the test's folder is made current; Dispose puts it back.
        /// </summary>
        readonly string _previousFolder = Environment.CurrentDirectory;
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly HttpListener _storage;
        readonly Update _update;

        // Under Mono, WinForms hands every form's awaits to the thread that ran the first form, so all forms run on one thread.
        static readonly BlockingCollection<Action> _formThread = new BlockingCollection<Action>();

        /// <summary>
        /// One background consumer runs the queued actions in order for the whole test run; being a
        /// background thread, it does not keep the process alive.
        /// </summary>
        static UpdateTests() =>
            new Thread(() => { foreach (var action in _formThread.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();

        /// <summary>
        /// Blocks until Application.Run returns, which is when the form closes; gives false after
        /// one minute, so a form that never closes fails the test instead of hanging it.
        /// </summary>
        static bool RunForm(Form form)
        {
            var closed = new ManualResetEventSlim();
            _formThread.Add(() => { Application.Run(form); closed.Set(); });
            return closed.Wait(TimeSpan.FromMinutes(1));
        }

        public UpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "storage", "farmworld"));
            Directory.CreateDirectory(Path.Combine(_folder, "Data"));
            Environment.CurrentDirectory = _folder;
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The relative "storage" is resolved against the current folder at each request, so it
            // serves _folder/storage only while that folder stays current.
            _storage = FirebaseStorage.Server.Start("storage", port);
            _update = new Update(
                remotePath: $"http://127.0.0.1:{port}/v0/b/your-project-id.appspot.com/o/farmworld%2F{{0}}?alt=media",
                updateFile: "farmworld.zip",
                dataFolder: "Data");
        }

        public void Dispose()
        {
            _storage.Close();
            Environment.CurrentDirectory = _previousFolder;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CurrentVersionIsReadFromDataFolder()
        {
            // A missing version.txt and a non-number both read as 0; a number is read as written.
            Assert.Equal(0, _update.GetCurrentVersion());
            File.WriteAllText("Data/version.txt", "none");
            Assert.Equal(0, _update.GetCurrentVersion());
            File.WriteAllText("Data/version.txt", "1700000000");
            Assert.Equal(1700000000, _update.GetCurrentVersion());
        }

        [Theory]
        [InlineData("5")]
        [InlineData("4")]
        [InlineData("five")]
        public void NoUpdateUnlessRemoteVersionIsNewer(string remoteVersion)
        {
            // With local version 5, an equal, an older and an unreadable remote version must all
            // give no update.
            File.WriteAllText("Data/version.txt", "5");
            File.WriteAllText("storage/farmworld/version.txt", remoteVersion);
            Assert.False(_update.CheckForUpdate(out _));
        }

        [Fact]
        public void FailedDownloadsKeepTheInstalledVersion()
        {
            // Storage holds no files, so the check finds nothing newer and the form's downloads
            // get 404; the form must still close and leave version.txt at 1.
            File.WriteAllText("Data/version.txt", "1");
            Assert.False(_update.CheckForUpdate(out _));
            Assert.True(RunForm(new UpdateForm(_update, 1700000000)));
            Assert.Equal("1", File.ReadAllText("Data/version.txt"));
        }

        [Fact]
        public void UpdateReplacesDataThenTheGameStarts()
        {
            // old.txt shows whether the install clears Data/ rather than merging into it.
            File.WriteAllText("Data/old.txt", "old");
            File.WriteAllText("Data/version.txt", "1");
            File.WriteAllText("storage/farmworld/version.txt", "1700000000");
            // The startup entry is a shell script that writes started.txt in the current folder;
            // the last assertions run it through GetExePath.
            using (var zip = ZipFile.Open("storage/farmworld/farmworld.zip", ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("startup").Open()))
                    writer.Write("#!/bin/sh\necho started > started.txt\n");
                using (var writer = new StreamWriter(zip.CreateEntry("game.dat").Open()))
                    writer.Write("game");
            }

            Assert.True(_update.CheckForUpdate(out long newVersion));
            Assert.Equal(1700000000, newVersion);
            Assert.True(RunForm(new UpdateForm(_update, newVersion)));

            Assert.Equal("game", File.ReadAllText("Data/game.dat"));
            Assert.Equal("1700000000", File.ReadAllText("Data/version.txt"));
            Assert.False(File.Exists("Data/old.txt"));
            // The downloaded zip in the current folder must be gone once it is unpacked.
            Assert.False(File.Exists("farmworld.zip"));
            // WaitForExit makes sure the script has written started.txt before the file is read.
            Process.Start(new ProcessStartInfo {
                FileName = _update.GetExePath(),
                UseShellExecute = false,
            }).WaitForExit();
            Assert.Equal("started\n", File.ReadAllText("started.txt"));
        }
    }
}
