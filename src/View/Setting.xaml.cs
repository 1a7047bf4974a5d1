/*
 * Main window code-behind that only loads XAML; App sets its data context and monitor event
 * handlers.
 */
using System.Windows;

namespace WebGate.View
{
    /// <summary>
    /// メイン画面: ランタイム画面とターゲットのWebページ
    /// </summary>
    public partial class Setting : Window
    {
        public Setting()
        {
            InitializeComponent();
        }
    }
}
