/*
 * Holds the state of the main Setting screen: credentials, monitor flag, selected tab index,
 * expander states and page addresses. Setting IsTurnToHome to true also moves SelectMainPage to
 * the home tab, while false leaves the current tab alone. The class raises no change notifications
 * itself.
 */
using WebGate.Utility;

namespace WebGate.Model
{
    class WebGateModel : ModelBase
    {
        /// <summary>
        /// Backing field is needed because the setter has a side effect on SelectMainPage.
        /// </summary>
        private bool m_IsTurnToHome;

        public string User { get; set; }
        public string PassWord { get; set; }
        public bool IsMonitorStart { get; set; }
        public int SelectMainPage { get; set; }
        public bool IsDiagnositcsExpander { get; set; }
        public bool IsMaintenanceExpander { get; set; }

        /// <summary>
        /// trueでホーム画面に戻る
        /// </summary>
        public bool IsTurnToHome
        {
            get { return m_IsTurnToHome; }
            set
            {
                m_IsTurnToHome = value;
                if (value)
                {
                    // SelectMainPage stores the tab as an int, so the enum value is cast.
                    SelectMainPage = (int)TabControlPageNo.HomePage;
                }
            }
        }

        #region Page Address
        public string ProjectVars { get; set; }
        public string ProjectDiagnostics { get; set; }
        public string TcpDiagnostics { get; set; }
        public string MemoryDiagnostics { get; set; }
        public string WebServerUrl { get; set; }
        public string DataMain { get; set; }
        public string DataSecondary { get; set; }
        public string DataRemovable { get; set; }
        #endregion Page Address
    }
}
