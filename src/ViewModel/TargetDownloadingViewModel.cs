/*
 * Downloads Client.zip from the target on a background thread, saves it to the shared model's
 * download directory and extracts it there. Value moves through 0, 30, 50, 80 and 85, and
 * DownloadingSuccess is set at the end. After extraction it records the cab paths in
 * TargetDownloadingModel and gives TargetUnpackViewModel an ActionExtract check. On a bad status
 * or any exception, the error is logged and shown, and
 * SwitchPanelViewModel.VisabilityEnable(false, true) is called.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Windows.Input;
using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel.Commands;

namespace WebGate.ViewModel
{
    class TargetDownloadingViewModel : ViewModelBase
    {
        private double m_Value;
        private bool m_DownloadingSuccess;
        private bool m_ExtractFailed;
        private bool m_ExtractInfo;
        private bool m_ExtractSuccess;
        private bool m_IsDownloadKilled;

        public TargetDownloadingViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            ShowFailedCommand = new ShowDownloadingFailedCommand();
        }

        #region ProgressInfo
        public double Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                // An empty name is the INotifyPropertyChanged convention for "all properties
                // changed", so bound views refresh every value on each setter.
                OnPropertyChanged("");
            }
        }

        public bool DownloadingSuccess
        {
            get { return m_DownloadingSuccess; }
            set
            {
                m_DownloadingSuccess = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// The Extract flags are only stored and announced here; this class never sets them itself.
        /// </summary>
        public bool ExtractFailed
        {
            get { return m_ExtractFailed; }
            set
            {
                m_ExtractFailed = value;
                OnPropertyChanged("");
            }
        }

        public bool ExtractInfo
        {
            get { return m_ExtractInfo; }
            set
            {
                m_ExtractInfo = value;
                OnPropertyChanged("");
            }
        }

        public bool ExtractSuccess
        {
            get { return m_ExtractSuccess; }
            set
            {
                m_ExtractSuccess = value;
                OnPropertyChanged("");
            }
        }
        #endregion ProgressInfo

        public ICommand ShowFailedCommand { get; set; }

        /// <summary>
        /// Only sets a flag, without aborting the thread. Download checks it once, after the
        /// response arrives, and then returns without writing files or progress. The flag is never
        /// cleared, so later downloads by this instance also stop there.
        /// </summary>
        public void KillThread()
        {
            m_IsDownloadKilled = true;
        }

        /// <summary>
        /// ターゲットからClient.zipをダウンロードして解凍する
        /// </summary>
        public void StartDownload(HttpRequest _request)
        {
            // Each call starts a new background thread, so the UI is not blocked and the thread
            // does not keep the process alive at exit.
            new Thread(() => Download(_request)) { IsBackground = true }.Start();
        }

        private void Download(HttpRequest _request)
        {
            // The as cast gives null for another model type, and the first use of model would then
            // throw into the catch below.
            TargetDownloadingModel model = _pmodel as TargetDownloadingModel;
            try
            {
                Value = 0.0;
                HttpResponse response = _request.SendRequestAsync(_request.m_CurrentUrl + "Client.zip", HttpRequest.RequestMethod.GET, new StringContent("")).Result;
                if (m_IsDownloadKilled) return;
                if (response.statusCode != HttpStatusCode.OK)
                {
                    // Formatting the status code gives its enum name, for example NotFound, shown
                    // under the message.
                    Log4net.MessageErrShow(string.Format("{0}", response.statusCode), "Client.zip download failed.");
                    ((MainViewModel)_parent).SwitchPanelViewModel.VisabilityEnable(false, true);
                    return;
                }
                Value = 30.0;

                string zipPath = model.DownloadDirectory + "Client.zip";
                Directory.CreateDirectory(model.DownloadDirectory);
                // Any earlier Client.zip in the directory is overwritten.
                File.WriteAllBytes(zipPath, response.content);
                Value = 50.0;

                using (ZipArchive archive = ZipFile.OpenRead(zipPath))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // FullName keeps the archive's folder path, for example
                        // Installer/Runtime.cab under the download directory.
                        string path = Path.Combine(model.DownloadDirectory, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Directory entries have an empty Name, so they only create their folder;
                        // file entries overwrite existing files.
                        if (entry.Name != "")
                        {
                            entry.ExtractToFile(path, true);
                        }
                    }
                }
                Value = 80.0;

                model.RuntimeCabFilePath = model.DownloadDirectory + "Installer\\Runtime.cab";
                model.AsianCabFilePath = model.DownloadDirectory + "Installer\\Asian.cab";
                // The cabs are looked up under Installer, and Asian.cab is checked for presence.
                // The ActionExtract delegate set next runs File.Exists only when invoked, not
                // here.
                model.IsAsianCabUnpack = File.Exists(model.AsianCabFilePath);
                ((MainViewModel)_parent).TargetUnpackViewModel.ActionExtract = () => File.Exists(model.RuntimeCabFilePath);
                Value = 85.0;
                DownloadingSuccess = true;
            }
            catch (Exception e)
            {
                // Network errors, file I/O errors and bad zip data all end here with one message,
                // and Value stays where it got to.
                Log4net.MessageErrShow(e.GetBaseException().Message, "Client.zip download failed.");
                ((MainViewModel)_parent).SwitchPanelViewModel.VisabilityEnable(false, true);
            }
        }
    }
}
