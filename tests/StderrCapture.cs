using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Garvetra.Aio.Tests
{
    /// <summary>
    /// Points file descriptor 2 at a temporary file until Dispose, so the lines that the native
    /// stand-ins write to stderr can be read back from m_Text.
    /// </summary>
    public sealed class StderrCapture : IDisposable
    {
        [DllImport("libc")]
        private static extern int dup(int i_Fd);
        [DllImport("libc")]
        private static extern int dup2(int i_Fd, int i_Fd2);
        [DllImport("libc")]
        private static extern int close(int i_Fd);

        private readonly string m_Path = Path.GetTempFileName();
        private readonly int m_SavedFd;
        public string m_Text = "";

        public StderrCapture()
        {
            m_SavedFd = dup(2);
            using (FileStream file = File.OpenWrite(m_Path))
            {
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 2);
            }
        }

        public void Dispose()
        {
            dup2(m_SavedFd, 2);
            close(m_SavedFd);
            m_Text = File.ReadAllText(m_Path);
            File.Delete(m_Path);
        }
    }
}
