/*
 * Keeps the update files in two places. The remote side holds a version file and a zip archive,
 * reached through a URL template. The local side is a data folder with the extracted program and
 * its own version file. CheckForUpdate compares the two version numbers. UpdateNow downloads the
 * archive, replaces the data folder and records the new version last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;

namespace FarmWorldHub
{
    public class Update
    {
        public const string LocalPath = ".";
        public const string ExeName = "startup";
        public const string VersionFile = "version.txt";

        public readonly string RemotePath;
        public readonly string DataFolder;
        public readonly string UpdateFile;

        public Update(string remotePath, string updateFile, string dataFolder)
        {
            RemotePath = remotePath;
            UpdateFile = updateFile;
            DataFolder = dataFolder;
        }

        /// <summary>
        /// RemotePath is a format string, and the file name fills its {0} slot.
        /// </summary>
        public string GetRemote(string name) =>
            string.Format(RemotePath, name);

        public string GetLocal(params string[] names) =>
            Path.Combine(LocalPath, Path.Combine(names));

        public string GetExePath()
        {
            return GetLocal(DataFolder, ExeName);
        }

        /// <summary>
        /// A missing or unparsable local version counts as 0, so any positive remote version
        /// triggers an update.
        /// </summary>
        public long GetCurrentVersion()
        {
            if(
                File.Exists(GetLocal(DataFolder, VersionFile)) &&
                long.TryParse(File.ReadAllText(GetLocal(DataFolder,VersionFile)), out var v))
                    return v;
            else
                return 0;
        }

        public bool CheckForUpdate(out long remoteVersion)
        {
            using (var wc = new WebClient())
            {
                try
                {
                    // Remote text that is not a number gives false, and so does a WebException, so
                    // a network failure just skips the update.
                    return long.TryParse(wc.DownloadString(GetRemote(VersionFile)), out remoteVersion) && remoteVersion > GetCurrentVersion();
                }
                catch (WebException)
                {
                    remoteVersion = 0;
                    return false;
                }
            }
        }

        public async Task UpdateNow(long newVersion, DownloadProgressChangedEventHandler onProgressChanged)
        {
            using(var wc = new WebClient())
            {
                wc.DownloadProgressChanged += onProgressChanged;

                // The archive is saved beside the data folder, not inside it, because the folder
                // is deleted before extraction.
                await wc.DownloadFileTaskAsync(GetRemote(UpdateFile), GetLocal(UpdateFile));

                wc.DownloadProgressChanged -= onProgressChanged;

                if (Directory.Exists(GetLocal(DataFolder)))
                    Directory.Delete(GetLocal(DataFolder), true);

                // Null event arguments tell the handler that the download has ended and extraction
                // is starting.
                onProgressChanged?.Invoke(this, null);

                await Task.Run(() => ZipFile.ExtractToDirectory(GetLocal(UpdateFile), GetLocal(DataFolder)));

                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("chmod", $"+x \"{GetExePath()}\"").WaitForExit();

                File.Delete(GetLocal(UpdateFile));

                // Written last, so an update interrupted after the folder was deleted leaves no
                // version file, and the next run tries again.
                File.WriteAllText(GetLocal(DataFolder, VersionFile), newVersion.ToString());
            }
        }
    }
}
