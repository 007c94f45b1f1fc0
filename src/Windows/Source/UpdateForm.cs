/*
 * Runs the update when the dialog loads and shows its progress in the bar and label. It closes
 * itself when the update ends or a network error occurs, which lets Main go on to launch the
 * program.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using VelveRia;

namespace FarmWorldHub
{
    public partial class UpdateForm : Form
    {
        private readonly Update _update;
        private readonly long _newVersion;

        public UpdateForm(Update update, long newVersion)
        {
            _update = update;
            _newVersion = newVersion;
            InitializeComponent();
        }

        async void Main_Load(object sender, EventArgs e)
        {
            try
            {
                await _update.UpdateNow(_newVersion, (_, progress) =>
                {
                    // UpdateNow sends null once the download ends and extraction begins.
                    if(progress is null)
                    {
                        // extracting
                        this.progress.Value = 100;
                        label.Text = "Applying update...";
                    }
                    else
                    {
                        this.progress.Value = progress.ProgressPercentage;
                        // The version number is shown as a Unix-seconds timestamp.
                        label.Text = $"Downloading update {DateTimeOffset.FromUnixTimeSeconds(_newVersion)}...\n\nReceived {HumanReadable.Size(progress.BytesReceived)} out of {HumanReadable.Size(progress.TotalBytesToReceive)}";
                    }
                });
            }
            catch (WebException)
            {
                // the installed version starts
            }
            // Closing the form ends Application.Run in Main.
            Close();
        }
    }
}
