/*
 * Gives WebView2 creation properties a user data folder named "VIJEO Viewer" under the current
 * user's roaming AppData.
 */
using System;

namespace WebGate.ViewModel.DependencyObjects
{
    internal class WebBrowserCreationProperties : Microsoft.Web.WebView2.Wpf.CoreWebView2CreationProperties
    {
        public WebBrowserCreationProperties() : base()
        {
            UserDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "VIJEO Viewer";
        }
    }
}
