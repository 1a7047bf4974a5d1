using System;

namespace WebGate.ViewModel.DependencyObjects
{
    internal class WebBrowserCreationProperties : Microsoft.Web.WebView2.Wpf.CoreWebView2CreationProperties
    {
        public WebBrowserCreationProperties() : base()
        {
            UserDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + "VIJEO Viewer";
        }
    }
}
