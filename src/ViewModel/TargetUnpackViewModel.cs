/*
 * Waits on a background thread for the parent download view model to report a finished download.
 * It then extracts the downloaded cab archives with expand.exe and reports progress and outcome
 * through the parent MainViewModel. The loop starts in the constructor and runs until
 * DownloadingSuccess is set and ActionExtract returns true, or until KillThread stops it.
 * Extraction is skipped when an earlier run left both SetUp.exe and the marker file under
 * Installer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Controls;
using WebGate.Model;
using WebGate.Utility;

namespace WebGate.ViewModel
{
    internal partial class TargetUnpackViewModel : ViewModelBase
    {
        /// <summary>
        /// Empty file created under Installer after a completed runtime extraction;
        /// LastUnzipSucceed checks for it to skip the next extraction.
        /// </summary>
        const string DOWNLOAD_MARKER_FILE_NAME = "downloadSucceeded.txt";

        private TargetDownloadingModel DownloadingModel;
        public Func<bool> ActionExtract;

        public TargetUnpackViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            DownloadingModel = _model as TargetDownloadingModel;
            // Polling begins as soon as the view model is built, and the background thread does
            // not keep the process alive on exit.
            new Thread(Extract) { IsBackground = true }.Start();
        }

        //Zipファイルを解凍するパスを設定する
        #region ExtractDirectory

        private string DownloadDirectory
        {
            get
            {
                return this.DownloadingModel.DownloadDirectory;
            }
        }

        private string RuntimeCabPath
        {
            get
            {
                return this.DownloadingModel.RuntimeCabFilePath;
            }
        }


        private string RunTimeAsianCabPath
        {
            get
            {
                return this.DownloadingModel.AsianCabFilePath;
            }
            set
            {
                this.DownloadingModel.AsianCabFilePath=value;
                OnPropertyChanged("");
            }
        }

        #endregion  ExtractDirectory

        /// <summary>
        /// Held in the download model; Extract overwrites it through LastUnzipSucceed before
        /// reading it, so any earlier value is replaced.
        /// </summary>
        public bool CabUnzipFlag
        {
            get
            {
                return this.DownloadingModel.IsCabUnpack;
            }
            set
            {
                this.DownloadingModel.IsCabUnpack=value;
                OnPropertyChanged("");
            }
        }

        public bool AsianCabUnzipFlag
        {
            get
            {
                return this.DownloadingModel.IsAsianCabUnpack;
            }
            set
            {
                this.DownloadingModel.IsAsianCabUnpack=value;
                OnPropertyChanged("");
            }
        }


        //解凍プログレス処理停止
        #region ProgressInfo
        public bool IsExtractKilled { get; set; }

        double Value
        {
            set
            {
                ((MainViewModel)_parent).TargetDownloadingViewModel.Value=value;
            }
        }
        #endregion ProgressInfo
        /// <summary>
        /// The flag is checked only at the top of each loop pass, so a running extraction finishes
        /// first, while a waiting thread ends within about one 50 ms sleep.
        /// </summary>
        public void KillThread()
        {
            IsExtractKilled=true;
        }

        //尋ねる処理(解凍の成功率)
        #region ExtractInfo

        bool ExtractInfo
        {
            set
            {
                ((MainViewModel)_parent).TargetDownloadingViewModel.ExtractInfo=value;
            }
        }

        bool ExtractSuccess
        {
            set
            {
                ((MainViewModel)_parent).TargetDownloadingViewModel.ExtractSuccess=value;
            }
        }

        bool ExtractFailed
        {
            set
            {
                ((MainViewModel)_parent).TargetDownloadingViewModel.ExtractFailed=value;
            }
        }


       
        bool DownloadingSuccess
        {
            get
            {
                return ((MainViewModel)_parent).TargetDownloadingViewModel.DownloadingSuccess;
            }
            set
            {
                ((MainViewModel)_parent).TargetDownloadingViewModel.DownloadingSuccess=value;
                OnPropertyChanged("");
            }
        }



        #endregion ExtractInfo

        /// <summary>
        /// 解凍ファイルのパスを検証し、解凍実行メソッドを作成する
        /// </summary>
        //解凍処理
        #region Extract
        public void Extract()
        {
            do
            {
                if(this.IsExtractKilled)return;
                // ActionExtract runs only after DownloadingSuccess is true and a delegate is
                // assigned; a false result keeps the loop polling.
                if (DownloadingSuccess && ActionExtract != null && ActionExtract())
                {
                    // Replacing the delegate and clearing DownloadingSuccess stop a failed pass,
                    // which continues the loop, from extracting again until the parent sets both
                    // anew.
                    ActionExtract = () => { return false; };
                    Value = 85.0;
                    DownloadingSuccess=false;
                    ExtractInfo=true;
                    // Paths are built by plain concatenation, so DownloadDirectory is expected to
                    // end with a backslash.
                    LastUnzipSucceed(this.DownloadDirectory + "Installer\\SetUp.exe");
                    // The Asian cab is extracted before the runtime cab, and its failure ends the
                    // pass as failed without touching the runtime cab.
                    if (CabUnzipFlag && AsianCabUnzipFlag && !ExtractCabFiles(this.RunTimeAsianCabPath))
                    {
                        this.EnableExtractInfo(false);
                        Value = 100.0;
                        ((MainViewModel)_parent).SwitchPanelViewModel.VisabilityEnable(false, true);
                        continue;
                    }
                    if (CabUnzipFlag)
                    {
                        if (!ExtractCabFiles(RuntimeCabPath))
                        {
                            EnableExtractInfo(false);
                            Value = 100.0;
                            ((MainViewModel)_parent).SwitchPanelViewModel.VisabilityEnable(false, true);
                            continue;
                        }
                        // The marker is written only after the runtime cab has extracted and the
                        // read-only attributes have been cleared.
                        RemoveReadOnly();
                        FlagDownloadSucceed(DownloadDirectory+ "Installer\\" + DOWNLOAD_MARKER_FILE_NAME);
                    }

                    // Success is reached after extraction, or directly when LastUnzipSucceed found
                    // a completed earlier run; VisabilityEnable gets its two flags in the reverse
                    // order from the failure paths.
                    this.EnableExtractInfo(true);
                    Value = 100.0;
                    ((MainViewModel)_parent).SwitchPanelViewModel.VisabilityEnable(true, false);
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(50);
                }
            } while (true);
        }

        /// <summary>
        /// Clears the in-progress flag and sets ExtractSuccess and ExtractFailed as opposites, so
        /// exactly one is true.
        /// </summary>
        private void EnableExtractInfo(bool _isSuccess)
        {
            ExtractInfo=false;
            ExtractSuccess = _isSuccess;
            ExtractFailed = !_isSuccess;
        }

        /// <summary>
        /// 前回の解凍が完了していれば、解凍しない
        /// </summary>
        private void LastUnzipSucceed(string _setupPath)
        {
            // Example: SetUp.exe present but marker missing gives true, so extraction runs again;
            // with both present it gives false.
            CabUnzipFlag = !(File.Exists(_setupPath) && File.Exists(DownloadDirectory + "Installer\\" + DOWNLOAD_MARKER_FILE_NAME));
        }

        /// <summary>
        /// expand.exeでcabファイルを解凍する
        /// </summary>
        private bool ExtractCabFiles(string _cab)
        {
            // The -F:* switch extracts every file into DownloadDirectory. The trailing backslash
            // is trimmed because a backslash before the closing quote would escape it in Windows
            // argument parsing: C:\dl\ becomes C:\dl.
            ProcessStartInfo info = new ProcessStartInfo("expand.exe", "\"" + _cab + "\" -F:* \"" + DownloadDirectory.TrimEnd('\\') + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            try
            {
                using (Process process = Process.Start(info))
                {
                    process.WaitForExit();
                    // Blocks the worker thread until expand.exe exits; exit code 0 counts as
                    // success, and any other code as failure.
                    return process.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                Log4net.MessageErrShowLog(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 解凍したファイルの読み取り専用属性を外す
        /// </summary>
        private void RemoveReadOnly()
        {
            foreach (string file in Directory.GetFiles(DownloadDirectory, "*", SearchOption.AllDirectories))
            {
                // Masks out only the ReadOnly bit and keeps the other attributes: ReadOnly|Archive
                // becomes Archive.
                File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly);
            }
        }

        /// <summary>
        /// runtime確認ファイルを作る。
        /// </summary>
        private void FlagDownloadSucceed(string _path)
        {
            try
            {
                // File.Create overwrites an existing marker, and the stream is closed at once,
                // leaving an empty file with no open handle.
                FileStream fileout = File.Create(_path);
                fileout.Close();
            }
            catch (Exception e)
            {
                string errormsg = string.Format(
                    "runtime確認ファイル{0}の作成に失敗しました。\n\n{1}"
                    , _path
                    , e.Message
                );
                // The failure is only logged, so the caller still reports success without a
                // marker, and the next run extracts again.
                Log4net.MessageErrShowLog(errormsg);
            }
        }
        #endregion Extract
    }
}
