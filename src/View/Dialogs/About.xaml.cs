/*
 * About dialog that shows "Version " followed by the four-part version of the executing assembly
 * in VersionText.
 */
using System.Reflection;
using System.Windows;

namespace WebGate.View.Dialogs
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            VersionText.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
