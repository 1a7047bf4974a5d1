using WebGate.Common;
using WebGate.Shell.MainTab.Models;
using WebGate.Utility;
using System.Collections.Generic;
using System.Windows;


namespace WebGate.ViewModel.Commands
{
    /// <summary>
    /// 言語切り替えコマンドクラス。
    /// </summary>
    class LanguageCommand : CommonCommand
    {
        private Dictionary<string, string> LangMap;
    }
}
