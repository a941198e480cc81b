/*
 * Attaches another process's top-level window to a parent window, either as a real child through
 * SetParent or as an owned window by setting its owner handle, and detaches it again. A caller
 * sets ParentWindowHandle after construction, then calls DockParent or DockOwner. UnDockParent
 * puts back the parent that DockParent recorded, so it needs an earlier DockParent on the same
 * instance. Static helpers find the window to dock by executable path, by process name or Process,
 * or by class and title filtered to a process id. They poll on a worker thread until a handle
 * appears or the attempts run out.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.IO;

namespace hc_browser_Settings2.Helper
{
    public partial class DockWindow
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetParent")]
        private static extern IntPtr SetParent(
          IntPtr hWndChild,
          IntPtr hWndNewParent);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr(
          IntPtr hWnd,
          int nIndex,
          IntPtr dwNewLong);

        [DllImport("user32", SetLastError = true)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32")]
        public static extern uint GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(ProcessAccessFlags processAccess, bool bInheritHandle, int processId);

        [Flags]
        public enum ProcessAccessFlags : uint
        {
            All = 0x001F0FFF,
            Terminate = 0x00000001,
            CreateThread = 0x00000002,
            VirtualMemoryOperation = 0x00000008,
            VirtualMemoryRead = 0x00000010,
            VirtualMemoryWrite = 0x00000020,
            DuplicateHandle = 0x00000040,
            CreateProcess = 0x000000080,
            SetQuota = 0x00000100,
            SetInformation = 0x00000200,
            QueryInformation = 0x00000400,
            QueryLimitedInformation = 0x00001000,
            Synchronize = 0x00100000
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool QueryFullProcessImageName([In] IntPtr hProcess, [In] int dwFlags, [Out] StringBuilder lpExeName, ref int lpdwSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);


        private IntPtr _parentWindowHandle;
        public IntPtr ParentWindowHandle
        {
            get { return _parentWindowHandle; }
            set { _parentWindowHandle = value; }
        }

        private IntPtr _childWindowHandle;
        public IntPtr ChildWindowHandle
        {
            get { return _childWindowHandle; }
            set { _childWindowHandle = value; }
        }

        public DockWindow(IntPtr childWindowHandle)
        {
            ChildWindowHandle = childWindowHandle;
        }

        /// <summary>
        /// Parent returned by SetParent in DockParent; it stays zero until DockParent runs, and
        /// UnDockParent hands it back to SetParent.
        /// </summary>
        private IntPtr oldParentHandle;

        public void DockParent()
        {
            // SetParent returns the window's previous parent, which is kept so that undocking can
            // restore it.
            oldParentHandle = SetParent(ChildWindowHandle, ParentWindowHandle);
        }

        public void UnDockParent()
        {
            SetParent(ChildWindowHandle, oldParentHandle);
        }

        public void DockOwner()
        {
            // -8 is GWLP_HWNDPARENT; for a top-level window it sets the owner, so the window stays
            // above the parent and is hidden and destroyed with it, without becoming a child.
            SetWindowLongPtr(ChildWindowHandle, -8, ParentWindowHandle);
            // FromHwnd finds a source only for a WPF window in this process; for any other parent
            // the hook is not added and OnCloseOwnerAction is never raised.
            HwndSource.FromHwnd(ParentWindowHandle)?.AddHook(OwnerHook);
        }

        /// <summary>
        /// Raised when the owner set by DockOwner is destroyed.
        /// </summary>
        public event EventHandler OnCloseOwnerAction;

        private IntPtr OwnerHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 0x0002 is WM_DESTROY.
            if (msg == 0x0002)
                OnCloseOwnerAction?.Invoke(this, EventArgs.Empty);
            // Returning zero with handled left false lets WPF go on processing every message as
            // usual.
            return IntPtr.Zero;
        }

        public void UnDockOwner()
        {
            // A zero owner makes the window unowned and top-level again.
            SetWindowLongPtr(ChildWindowHandle, -8, IntPtr.Zero);
        }

        /// <summary>
        /// Matches a running process by full image path, ignoring case, then waits for its main
        /// window; throws when no process matches.
        /// </summary>
        public static async Task<IntPtr> FindWindowHandleViaPath(string path)
        {
            var process = GetProcessByExecutablePath(path);
            if (process == null)
                throw new Exception();

            return await FindWindowHandleViaProcess(process);
        }

        public static async Task<IntPtr> FindWindowHandleViaProcess(string name, int timeout = 50)
        {
            Process process;
            try
            {
                // First throws when no process has this name, and the catch turns that into an
                // exception carrying the name.
                process = Process.GetProcessesByName(name).First();
            }
            catch (Exception)
            {
                throw new Exception(name + "无法找到进程！");
            }
            return await FindWindowHandleViaProcess(process);
        }

        /// <summary>
        /// Polls on a thread-pool thread every 100 ms. Starting at i = 1 and throwing once i passes
        /// 15, it checks 15 times, about 1.5 seconds, before giving up.
        /// </summary>
        public static async Task<IntPtr> FindWindowHandleViaProcess(Process process, int timeout = 50)
        {
            return await Task.Run(() => {
                int i = 1;
                while (true)
                {
                    if (process.HasExited)
                        throw new Exception(process + "已退出");

                    // Process caches MainWindowHandle, so Refresh is needed for each poll to see a
                    // window created since the last one.
                    process.Refresh();
                    var handle = process.MainWindowHandle;

                    if (handle != IntPtr.Zero)
                        return handle;
                    else if (process.MainWindowHandle != IntPtr.Zero)
                        return process.MainWindowHandle; 

                    Thread.Sleep(100);
                    i += 1;

                    if (i >15)
                        throw new Exception("Window handle查找无法找到！");
                }

            });
        }


        private static Process GetProcessByExecutablePath(string path)
        {
            // Narrows the candidates by file name, e.g. "C:\\App\\foo.exe" gives "foo", before
            // comparing full paths.
            var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(path));

            if (processes.Length == 0)
                return null;

            foreach (var c in processes)
                if (GetExecutablePathAboveApi(c.Id).ToLower() == path.ToLower())
                    return c;


            return null;
        }

        private static string GetExecutablePathAboveApi(int processId)
        {
            // QueryLimitedInformation is the only right requested, and it is enough for
            // QueryFullProcessImageName. A process that cannot be opened yields "", which never
            // equals a real path.
            var processHandle = OpenProcess(ProcessAccessFlags.QueryLimitedInformation, false, processId);
            if (processHandle == IntPtr.Zero)
                return "";
            try
            {
                // size goes in as the buffer capacity in characters, and on success the call sets
                // it to the length written.
                var size = 1024;
                var buffer = new StringBuilder(size);
                return QueryFullProcessImageName(processHandle, 0, buffer, ref size) ? buffer.ToString() : "";
            }
            finally
            {
                // The finally closes the handle whether the query succeeds or throws.
                CloseHandle(processHandle);
            }
        }

        /// <summary>
        /// Looks for a window with the given class and title that belongs to processId, polling
        /// every 100 ms on a worker thread.
        /// </summary>
        public static async Task<IntPtr> FindHandle(string className, string title, int processId, int timeout = 50)
        {
            return await Task.Run(() =>
             {
                 int i = 1;
                 IntPtr FindWindowHandle()
                 {
                     // i starts at 1 and the loop runs while i < timeout, so the default of 50
                     // gives 49 attempts, about 4.9 seconds, before a TimeoutException.
                     while (i < timeout)
                     {
                         var handle = FindWindow(className, title);
                         // FindWindow returns the first match from any process, so the owning
                         // process id is checked to reject windows of the same class and title
                         // elsewhere.
                         if (handle != 0 && GetWindowProcessId((IntPtr)handle) == processId)
                             return (IntPtr)handle;

                         Thread.Sleep(100);
                         i += 1;
                     }

                     throw new TimeoutException();
                 }


                 return FindWindowHandle();
             });

        }

        public static int GetWindowProcessId(IntPtr hWnd)
        {
            // The thread id returned by the call is ignored; only the process id is used.
            GetWindowThreadProcessId((int)hWnd, out int pid);
            return pid;
        }
    }
}
