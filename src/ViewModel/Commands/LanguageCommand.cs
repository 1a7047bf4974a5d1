/*
 * Converts a language display name, given as the command parameter, into a language code and
 * stores it as the current language of a TargetInfoViewModel's model.
 */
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

        public LanguageCommand(ViewModelBase _vm) : base(_vm)
        {
            // Keys must match the display name exactly; e.g. "日本語" gives "ja".
            LangMap = new Dictionary<string, string>
            {
                { "English", "en" },
                { "日本語", "ja" },
                { "中文", "zh" },
            };
            ExecuteAction += ChangeLanguage;
        }

        /// <summary>
        /// 表示名から言語コードを決め、Webページの言語に設定する
        /// </summary>
        private void ChangeLanguage(object parameter)
        {
            string lang;
            // Any other view model, non-string parameter or unlisted name leaves the language
            // unchanged.
            if (_viewmodel is TargetInfoViewModel && parameter is string && LangMap.TryGetValue((string)parameter, out lang))
            {
                (_viewmodel as TargetInfoViewModel).Model.CurrentLanguage = lang;
            }
        }
    }
}
