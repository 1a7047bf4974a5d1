/*
 * Provides an attached BindableSource string that sets a WebView2's Source, and configures each
 * WebView2 once its core finishes initializing. The change callback turns the string into a Uri
 * and subscribes the initialization handler. That handler turns off dev tools, answers basic
 * authentication with the user name and password stored through setUserName and setPassword, and
 * decides how certificate errors are handled. The credentials are static and shared by every
 * browser, so they must be set before an authentication challenge arrives.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using WebGate.Utility;

namespace WebGate.ViewModel.DependencyObjects
{
    class WebBrowserDependencyObject
    {
        /// <summary>
        /// The default value is null, and BindableSourcePropertyChanged runs on each change of the
        /// attached value.
        /// </summary>
        public static readonly DependencyProperty BindableSourceProperty = DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserDependencyObject), new PropertyMetadata(default(string), BindableSourcePropertyChanged));

        private static ObservableCollection<WebView2> Browsers
        {
            get;
            set;
        } = new ObservableCollection<WebView2>();

        private static string m_user;
        private static string m_password;
        public static void setUserName(string _user)
        {
            m_user = _user;
        }
        public static void setPassword(string _password)
        {
            m_password = _password;
        }

        /// <summary>
        /// 将浏览器加入浏览器集合
        /// </summary>
        /// <param name="browser"></param>
        public static void LoadBrowser(WebView2 browser)
        {
            // Contains keeps a browser from being added to the collection twice.
            if (!Browsers.Contains(browser))
            {
                Browsers.Add(browser);
            }
        }

        /// <summary>
        /// 服务重连后显示提示信息
        /// </summary>
        public static void ReloadAllBrowser()
        {
            // Only shows a notice with an empty first argument; no browser in the collection is
            // touched here.
            Log4net.MessageInfoShow("", "服务已重连，请稍等子界面加载");
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        private static void IsCoreWebView2InitializationCompleted(object o, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (e.IsSuccess)   //COM组件加载成功
            {
                WebView2 webView = o as WebView2;//从对象把调用者由object换回WebView2
                // CoreWebView2 is still checked for null before its settings and events are used.
                if (webView.CoreWebView2 != null)
                {
                    webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
                    webView.CoreWebView2.BasicAuthenticationRequested += (sender, args) =>
                   {
                       args.Response.UserName = m_user;
                       args.Response.Password = m_password;
                   };
                    webView.CoreWebView2.ServerCertificateErrorDetected += delegate (object sender, CoreWebView2ServerCertificateErrorDetectedEventArgs args)
                   {
                       // Every certificate error status other than CertificateIsInvalid cancels
                       // the request.
                       if (args.ErrorStatus == CoreWebView2WebErrorStatus.CertificateIsInvalid)
                       {
                           args.Action = CoreWebView2ServerCertificateErrorAction.Default;  //证书无效时交由浏览器默认处理
                       }
                       else
                       {
                           args.Action = CoreWebView2ServerCertificateErrorAction.Cancel;
                       }
                   };
                }
            }
        }

        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                WebView2 WebBrowser = o as WebView2;//从对象把调用者由object换回WebView2

                if (WebBrowser != null)
                {
                    var value = e.NewValue as string;

                    // A non-empty string must be an absolute URI, or the Uri constructor throws
                    // and the catch below logs the message; a null or empty value clears Source.
                    WebBrowser.Source = !string.IsNullOrEmpty(value) ? new Uri(value) : null;  //浏览器初始页如果直接滑动滚轮会触发空异常

                    // Source is set before this handler is attached; setting Source starts core
                    // initialization when it has not begun, and the completion event arrives
                    // later.
                    WebBrowser.CoreWebView2InitializationCompleted += IsCoreWebView2InitializationCompleted;   //COM组件加载完成后的委托事件
                }

            }
            catch (Exception ex)
            {
                Log4net.MessageErrShowLog(ex.Message);
            }
        }
    }
}
