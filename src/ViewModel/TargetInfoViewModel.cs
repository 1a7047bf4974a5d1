/*
 * Exposes a target address chosen from a bookmark list for binding. The bookmark collection is
 * loaded once at construction. Setting SelectedBookMark enables deletion and raises a change
 * notification for every property. That makes bindings re-read the read-only TargetIp and
 * TargetPort getters, which fall back to defaults when nothing is selected.
 */
using System.Windows.Input;
using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel.Commands;

namespace WebGate.ViewModel
{
    class TargetInfoViewModel : ViewModelBase
    {
        private readonly string m_DefaultTargetName;
        private readonly string m_DefaultIp;
        private readonly string m_DefaultPort;
        public TargetConfigModel Model;
        private string m_targetPort;
        private string m_targetip;
        private TargetConfigModel m_selectedbookmark;
        private BookmarkModelCollection m_targetbookmarkcollections;
        private bool m_isDeleteEnable;

        public TargetInfoViewModel(ViewModelBase _vm, ModelBase _model) : base(_vm, _model)
        {
            // The cast yields null instead of throwing when the model passed in is not a
            // TargetConfigModel.
            Model = _model as TargetConfigModel;
            m_DefaultIp = "192.168.0.1";
            m_DefaultPort = "80";
            // The collection is read once here, and TargetBookMarkCollection returns this same
            // reference with no later reload.
            m_targetbookmarkcollections = IpBookmark.Get().GetInfo();
            DeleteCommand = new DeleteTargetConfigCommand(this);
            AboutCommand = new AboutCommand();
        }

        #region Input

        /// <summary>
        /// 接続ポート
        /// </summary>
        public string TargetPort
        {
            get
            {
                // Returns the selected bookmark's port, or "80" when none is selected, and stores
                // the result in m_targetPort on every read.
                return ((SelectedBookMark != null)
                    ? (this.m_targetPort = this.SelectedBookMark.TargetPort) 
                    : this.m_targetPort = this.m_DefaultPort);
            }
        }

        /// <summary>
        /// 接続IPアドレス
        /// </summary>
        public string TargetIp 
        {
            get
            {
                return ((this.SelectedBookMark != null)
                    ? this.m_targetip = this.SelectedBookMark.TargetIp
                    : this.m_targetip = this.m_DefaultIp);
            }
        }

        /// <summary>
        /// 選択ブックマーク
        /// </summary>
        public TargetConfigModel SelectedBookMark
        {
            get { return this.m_selectedbookmark; }
            set
            {
                this.m_selectedbookmark = value;
                // Deletion is enabled only while a bookmark is selected, so setting null disables
                // it.
                this.IsDeleteEnable = (value != null);
                // An empty property name tells bindings that all properties changed, which is how
                // TargetIp and TargetPort, having no setters, get refreshed; the IsDeleteEnable
                // setter has already raised this once.
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// ブックマーク一覧
        /// </summary>
        public BookmarkModelCollection TargetBookMarkCollection
        {
            get { return this.m_targetbookmarkcollections; }
        }

        /// <summary>
        /// ブックマーク削除コマンド
        /// </summary>
        public ICommand DeleteCommand { get; set; }


        /// <summary>
        /// GDC削除可否イベント
        /// </summary>
        public bool IsDeleteEnable
        {
            get { return this.m_isDeleteEnable; }
            set
            {
                this.m_isDeleteEnable = value;
                OnPropertyChanged("");
            }
        }
        #endregion Input

        /// <summary>
        /// バージョン番号コマンド
        /// </summary>
        public ICommand AboutCommand { get; set; }
    }
}
