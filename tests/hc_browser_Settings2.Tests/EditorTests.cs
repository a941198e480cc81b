/*
 * Checks three editor behaviours through static entry points: startup yields null when no
 * showDialog argument is given, the save prompt's right button runs only the action from the
 * latest show, and the window search ends with an exception for a process that has no window.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using hc_browser_Settings2.Helper;
using hc_browser_Settings2.ViewModel.PopUp;
using Xunit;

namespace hc_browser_Settings2.Tests
{
    public class EditorTests
    {
        [Fact]
        public void StartWithoutDialogArgumentOpensTheEditor()
        {
            // The test host is started with arguments, none of them showDialog=<id>.
            Assert.Null(LaunchById.RealRun());
        }

        [Fact]
        public void SavePromptRunsOnlyTheActionOfTheLastShow()
        {
            // Each show gets its own counter, so a right-button press that also re-ran the first
            // action would leave first at 2.
            var first = 0;
            var second = 0;
            PopUpMessageBoxViewMStatic.IsEnabled = true;
            PopUpMessageBoxViewMStatic.SetPopUP(() => first++);
            PopUpMessageBoxViewMStatic.BtnRightAction();
            PopUpMessageBoxViewMStatic.IsEnabled = true;
            PopUpMessageBoxViewMStatic.SetPopUP(() => second++);
            PopUpMessageBoxViewMStatic.BtnRightAction();

            Assert.Equal((1, 1), (first, second));
        }

        [Fact]
        public async Task WindowSearchGivesUpOnAProcessWithoutWindow()
        {
            // sleep starts a process that never opens a window, so the search has nothing to find.
            using var process = Process.Start("sleep", "30");
            try
            {
                var search = DockWindow.FindWindowHandleViaProcess(process);
                // The search must finish within ten seconds instead of waiting on; ThrowsAsync
                // then needs it faulted with exactly System.Exception, not a subclass.
                Assert.Same(search, await Task.WhenAny(search, Task.Delay(10000)));
                await Assert.ThrowsAsync<Exception>(() => search);
            }
            finally
            {
                // Kill runs even when an assertion fails, so the 30-second process does not
                // outlive the test.
                process.Kill();
            }
        }
    }
}
