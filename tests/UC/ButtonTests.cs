using System.Windows.Forms;
using PELRADOR.Common.UC.Btn;
using Xunit;

namespace PELRADOR.Tests.UC
{
    /// <summary>The fixed-caption buttons the tools' dialogs are built from.</summary>
    public class ButtonTests
    {
        // Each button keeps its own caption and image whatever text the designer gives; Cancel closes its form
        // unless ZP_ExitForm is off.
        [Fact]
        public void BaseButtonsKeepCaptionsAndCancelCloses()
        {
            BtnOK ok = new BtnOK();
            BtnSave save = new BtnSave();
            BtnReturn ret = new BtnReturn();
            ok.Text = save.Text = ret.Text = "x";
            Assert.Equal(new[] { "确定(&O)", "保存(&S)", "退出(&Q)" }, new[] { ok.Text, save.Text, ret.Text });
            Assert.NotNull(save.Image);
            Assert.NotNull(ret.Image);

            BtnCancel stay = new BtnCancel();
            stay.ZP_ExitForm = false;
            BtnCancel cancel = new BtnCancel();
            Panel panel = new Panel();
            panel.Controls.Add(stay);
            panel.Controls.Add(cancel);
            using (Form f = Ui.Host(panel))
            {
                stay.PerformClick();
                Assert.True(f.Visible);
                cancel.PerformClick();
                Assert.False(f.Visible);
            }
        }
    }
}
