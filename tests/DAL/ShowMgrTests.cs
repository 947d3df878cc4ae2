/*
 * Answers the long-text window from an Application.Idle handler. When a visible FrmLongInfo is
 * found, the handler records the text box contents and whether the cancel button shows, then
 * clicks the button named in press.
 */
using System;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.DAL.Frm;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class ShowMgrTests
    {
        // The long-text window shows the text read-only and returns the button pressed: OK/Cancel for LTwoChoice,
        // Yes/No for LTwoChoiceYesNo.
        [Fact]
        public void LongTextWindowReturnsPressedButton()
        {
            string shown = null;
            bool cancelShown = false;
            string press = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is FrmLongInfo && f.Visible)
                    {
                        shown = ((TextBox)f.Controls.Find("txtInfo", false)[0]).Text;
                        cancelShown = f.Controls.Find("btnCancel", false)[0].Visible;
                        ((Button)f.Controls.Find(press, false)[0]).PerformClick();
                        // Stops at the first matching form, so each idle pass clicks at most once.
                        return;
                    }
                }
            };
            Application.Idle += idle;
            try
            {
                // press is set before the call because the handler reads it while the window is
                // showing.
                press = "btnOK";
                Assert.Equal(DialogResult.OK, ShowMgr.LTwoChoice("第一行\r\n第二行"));
                Assert.Equal("第一行\r\n第二行", shown);
                Assert.True(cancelShown);
                press = "btnCancel";
                // The same btnCancel gives No in the Yes/No window, so the button names stay the
                // same while the result differs.
                Assert.Equal(DialogResult.No, ShowMgr.LTwoChoiceYesNo("x"));
            }
            finally
            {
                Application.Idle -= idle;
            }
        }
    }
}
