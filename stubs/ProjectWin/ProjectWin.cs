// Stand-in for the vendor library ProjectWin: the real one starts Koohi.exe (the target's runtime
// viewer) and hosts its window in this panel. Here a docked label stands where that window would be.
using System;
using System.Windows.Forms;

namespace ProjectWin
{
    public class ProjectWin : Panel
    {
        private readonly string m_ip;
        private readonly string m_port;
        private readonly string m_user;
        private Label m_child;

        public ProjectWin(string ip, string port, string user, string password)
        {
            m_ip = ip;
            m_port = port;
            m_user = user;
        }

        public bool SpawnKoohiProcess(out string errStr)
        {
            errStr = "";
            if (string.IsNullOrEmpty(m_ip))
            {
                errStr = "No target address to connect to.";
                return false;
            }
            m_child = new Label { Dock = DockStyle.Fill, Text = "Koohi " + m_ip + ":" + m_port + " " + m_user };
            Controls.Add(m_child);
            return true;
        }

        public IntPtr GetChildHandle()
        {
            return m_child == null ? IntPtr.Zero : m_child.Handle;
        }

        public IntPtr GetChildHandle(out string errStr)
        {
            errStr = m_child == null ? "Koohi.exe was not started." : "";
            return GetChildHandle();
        }

        public void ChildDispose()
        {
            if (m_child != null)
            {
                Controls.Remove(m_child);
                m_child.Dispose();
                m_child = null;
            }
        }
    }
}
