/*
 * Validates the entered target address: dotted IPv4 with each part from 0 to 255, and a port from
 * 1 to 65535.
 */
using System.Text.RegularExpressions;

namespace WebGate.Utility
{
    /// <summary>
    /// 接続先アドレスの入力チェック
    /// </summary>
    static class ProjectCheck
    {
        /// <summary>
        /// The alternatives 25[0-5], 2[0-4]\d and 1?\d?\d together cover 0 to 255. A two-digit part
        /// with a leading zero such as 01 passes, but 001 does not.
        /// </summary>
        private static readonly Regex m_IpRegex = new Regex(@"^((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)$");

        public static bool IpCheck(string ip)
        {
            return ip != null && m_IpRegex.IsMatch(ip);
        }

        public static bool PortCheck(string port)
        {
            int value;
            // TryParse rejects null, empty and non-numeric text; a leading sign or surrounding
            // spaces, as in +80, still parse and pass.
            return int.TryParse(port, out value) && value >= 1 && value <= 65535;
        }
    }
}
