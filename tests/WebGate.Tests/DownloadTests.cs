/*
 * End-to-end tests of the download step against the stub target server. Each test builds a
 * Client.zip in the server folder and wires the downloading, unpack and switch-panel view models
 * as App does. It then polls until an Extract flag is set. The first test checks that a good cab
 * is unpacked and enables Next. The second checks that a repeated download does not unpack again,
 * and that a file that is not a cab sets ExtractFailed with only Back enabled.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel;
using Xunit;

namespace WebGate.Tests
{
    public class DownloadTests
    {
        public DownloadTests()
        {
            // Five levels above the test output folder is expected to hold stubs, which is placed
            // first in PATH so programs there are found before others of the same name.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
            // The colon is the Unix PATH separator; Windows uses a semicolon.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        private static void ServeClientZip(string folder, string cab)
        {
            // Create mode fails when Client.zip already exists, which is why the second test
            // deletes it before building another.
            using (ZipArchive zip = ZipFile.Open(folder + "Client.zip", ZipArchiveMode.Create))
            {
                // CreateEntry adds a zero-byte SetUp.exe, while Runtime.cab takes its bytes from
                // the given file.
                zip.CreateEntry("Installer/SetUp.exe");
                zip.CreateEntryFromFile(cab, "Installer/Runtime.cab");
            }
        }

        /// <summary>
        /// Joins the download and unpack view models as App does and runs the download until the
        /// unpack reports success or failure.
        /// </summary>
        private static MainViewModel Download(string port, string directory)
        {
            MainViewModel mainvm = new MainViewModel();
            TargetDownloadingModel model = new TargetDownloadingModel { DownloadDirectory = directory };
            mainvm.TargetDownloadingViewModel = new TargetDownloadingViewModel(mainvm, model);
            mainvm.TargetUnpackViewModel = new TargetUnpackViewModel(mainvm, model);
            mainvm.SwitchPanelViewModel = new SwitchPanelViewModel(mainvm, null);
            mainvm.TargetDownloadingViewModel.StartDownload(new HttpRequest("admin", "secret", "127.0.0.1", port, false));
            // Polls every 50 ms up to 600 times, about 30 seconds, stopping once ExtractSuccess or
            // ExtractFailed is set; on timeout it just returns and the asserts fail.
            for (int i = 0; i < 600 && !mainvm.TargetDownloadingViewModel.ExtractSuccess && !mainvm.TargetDownloadingViewModel.ExtractFailed; i++)
            {
                Thread.Sleep(50);
            }
            mainvm.OnClose(null, EventArgs.Empty);
            return mainvm;
        }

        [Fact]
        public void DownloadUnpacksTheRuntimeAndEnablesNext()
        {
            string port, folder;
            Target.TargetServer server = TestTarget.Start(out port, out folder, "admin", "secret");
            // The fixture cab is read from the Data folder of the test output.
            ServeClientZip(folder, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/Runtime.cab"));
            string directory = TestTarget.NewFolder();

            MainViewModel mainvm = Download(port, directory);
            server.Stop();

            Assert.True(mainvm.TargetDownloadingViewModel.ExtractSuccess);
            // Koohi.txt holding "runtime\n" is the result expected from unpacking the fixture cab
            // into the download directory.
            Assert.Equal("runtime\n", File.ReadAllText(directory + "Koohi.txt"));
            Assert.True(File.Exists(directory + "Installer/downloadSucceeded.txt"));
            Assert.True(mainvm.SwitchPanelViewModel.NextButtonEnable);
        }

        [Fact]
        public void FinishedUnpackIsNotRepeatedAndABrokenCabFails()
        {
            string port, folder;
            Target.TargetServer server = TestTarget.Start(out port, out folder, "admin", "secret");
            ServeClientZip(folder, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/Runtime.cab"));
            string directory = TestTarget.NewFolder();
            Download(port, directory);
            // Deleting Koohi.txt shows whether the next download unpacks again: success without
            // the file reappearing means the unpack was skipped.
            File.Delete(directory + "Koohi.txt");

            Assert.True(Download(port, directory).TargetDownloadingViewModel.ExtractSuccess);
            Assert.False(File.Exists(directory + "Koohi.txt"));

            File.WriteAllText(folder + "broken.cab", "not a cab");
            // Removed first, because Create mode cannot open an existing archive.
            File.Delete(folder + "Client.zip");
            ServeClientZip(folder, folder + "broken.cab");
            // A fresh directory, so no earlier unpack result can be present.
            MainViewModel failed = Download(port, TestTarget.NewFolder());
            server.Stop();

            Assert.True(failed.TargetDownloadingViewModel.ExtractFailed);
            Assert.False(failed.SwitchPanelViewModel.NextButtonEnable);
            // After the failed unpack, Back is expected enabled while Next stays disabled.
            Assert.True(failed.SwitchPanelViewModel.BackButtonEnable);
        }
    }
}
