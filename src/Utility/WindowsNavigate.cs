namespace WebGate.Utility
{
    /// <summary>Windows遷移状態</summary>
    enum WindowsNavigate
    {
        /// <summary>
        /// Stages are listed in startup order; inserting one shifts the implicit values of all
        /// later stages.
        /// </summary>
        Init = 0,               // 初期状態
        CreateTarget,           // メインウインドウにナビゲート中
        Authority,              // PLC認証処理中
        Downloading,            // ダウンロード中
        MainWindowShow,         // メインウインドウを表示
    }
}
