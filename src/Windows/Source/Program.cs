/*
 * Checks the network, updates the program if needed, then launches it. Main first pings the
 * required hosts and quits if the user gives up. It then asks Update whether the remote version is
 * newer than the installed one. If it is, Main shows UpdateForm, which downloads and unpacks it.
 * Application.Run blocks until that form closes, so the launch only happens after the update has
 * finished or failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FarmWorldHub
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // If the user cancels the network error dialog, the program exits without updating or
            // launching anything.
            if(!PingHosts(new List<(string, string)>{
                ("www.googleapis.com", "Google APIs"),
                ("firebasestorage.googleapis.com", "Firebase Storage"),
                ("securetoken.googleapis.com", "Google authentication API"),
                ("www.cloudfunctions.net", "Firebase Cloud Functions"),
                ("docs.google.com", "Google Docs"),
                ("your-project-id.firebaseio.com", "Firebase"),
            })) return;

            var update = new Update(
                remotePath: Environment.GetEnvironmentVariable("FARMWORLD_REMOTE_PATH") ?? @"https://firebasestorage.googleapis.com/v0/b/your-project-id.appspot.com/o/farmworld%2F{0}?alt=media",
                updateFile: "farmworld.zip",
                dataFolder: "Data");

            if (update.CheckForUpdate(out long newVersion))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // This blocks until UpdateForm closes itself, whether the update succeeded or hit
                // a network error.
                Application.Run(new UpdateForm(update, newVersion));
            }

            string exePath = update.GetExePath();

            // The executable is only present after at least one successful update, so a failed
            // first install starts nothing.
            if (File.Exists(exePath))
                Process.Start(new ProcessStartInfo {
                    FileName = exePath,
                    UseShellExecute = false,
                });
        }
        /// <summary>
        /// Pings every target in parallel and keeps only the failures as the new target list, so
        /// each Retry pings just the hosts that failed last time. Returns true once none remain and
        /// false on Cancel.
        /// </summary>
        private static bool PingHosts(IEnumerable<(string host, string name)> targets)
        {
            while (true)
            {
                // Each ping runs on the thread pool, and .Result blocks the calling thread until
                // all of them have finished.
                targets = Task.WhenAll(targets.Select(target => Task.Run(async () =>
                {
                    using (var ping = new Ping())
                    {
                        try
                        {
                            return (target.host, target.name, reply: await ping.SendPingAsync(target.host));
                        }
                        catch (Exception ex) when (ex is PingException || ex is SocketException)
                        {
                            // Ping and socket errors become a null reply, which the filter below
                            // treats the same as a non-success status.
                            return (target.host, target.name, reply: (PingReply)null);
                        }
                    }
                }))).Result.Where(r => r.reply == null || r.reply.Status != IPStatus.Success).Select(r => (r.host, r.name)).ToList();

                if (!targets.Any())
                    return true; // all good
                else
                {
                    var result = MessageBox.Show("The following required services could not be reached:\n\n" +
                        string.Join("\n",
                        targets.Select(t => t.name).ToArray())
                        + "\n\nVerify your internet connection and your firewall settings."
                        , "BriroRen World Hub - Network error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);

                    if (result == DialogResult.Cancel)
                        return false;
                }
            }
        }
    }
}
