/*
 * Names each settings tab by its position, so each value doubles as a zero-based tab index.
 */
namespace WebGate.Utility
{
    /// <summary>
    /// 画面遷移ページNO(TabControlPageNo)は、Setting.xamlの項目（タブ）順で決まっています。
    /// Setting.xamlを変更する際は、こちらも整合をとってください。
    /// </summary>
    public enum TabControlPageNo
    {
        /// <summary>
        /// Values run 0 to 11 without gaps; inserting a tab shifts every later number.
        /// </summary>
        HomePage = 0,
        ProjectMonitor = 1,
        ProjectVars = 2,
        ProjectDiagnostics = 3,
        ProjectStatistics = 4,
        EthernetStatistics = 5,
        MemoryStatistics = 6,
        Maintenance = 7,
        WebServer = 8,
        DataMain = 9,
        DataSecondary = 10,
        DataRemovable = 11,

    }
}
