/*
 * Writes a message to the log4net logger named WebGate and then shows it in a modal message box.
 * The logger is configured once, from log4net.config in the application base directory, when the
 * class is first used. The error methods log at Error level with an error icon, and the info
 * methods log at Info level. MessageInfoJudge returns true only when Yes is clicked.
 */
using System;
using System.IO;
using System.Windows;
using log4net;
using log4net.Config;

namespace WebGate.Utility
{
    /// <summary>
    /// ログ出力とメッセージ表示
    /// </summary>
    static class Log4net
    {
        /// <summary>
        /// A static initializer, so configuration runs before the first message of any method.
        /// </summary>
        private static readonly ILog m_Log = CreateLog();

        private static ILog CreateLog()
        {
            XmlConfigurator.Configure(new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config"));
            return LogManager.GetLogger("WebGate");
        }

        /// <summary>
        /// はい/いいえの確認。はいでtrue
        /// </summary>
        public static bool MessageInfoJudge(string msg)
        {
            m_Log.Info(msg);
            return MessageBox.Show(msg, "WebGate", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// In this method err becomes the box caption and log the text, while the log line joins
        /// them with err first.
        /// </summary>
        public static void MessageInfoShow(string err, string log)
        {
            m_Log.Info(err + " " + log);
            MessageBox.Show(log, err, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Here msg comes first in both log and box, with err on the next line of the box under a
        /// fixed caption.
        /// </summary>
        public static void MessageErrShow(string err, string msg)
        {
            m_Log.Error(msg + " " + err);
            MessageBox.Show(msg + "\n" + err, "WebGate", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void MessageErrShowLog(string msg)
        {
            m_Log.Error(msg);
            MessageBox.Show(msg, "WebGate", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
