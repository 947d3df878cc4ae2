/*
 * Static helpers that show messages to the user and open forms from other assemblies inside an MDI
 * main window. Short texts go through MessageBox with the shared caption. Long texts, cover/ignore
 * prompts and exception details use the FrmLongInfo, FrmCoverIgnore and FrmException windows. The
 * choice methods return the DialogResult so the caller can branch. LInfor and ShowExMessage show a
 * non-modal window and return at once. ShowFrm reports its own failures through ShowExMessage, and
 * the XML helpers in this library use it for their errors too.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using PELRADOR.Common.DAL.Frm;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 显示信息类
    /// </summary>
    public class ShowMgr
    {

        #region 常量
        /// <summary>
        /// 对话框标题
        /// </summary>
        private const string CNS_CAPTION = "提示信息";

        #endregion

        /// <summary>
        /// 打开窗体信息
        /// </summary>
        /// <param name="frmMain">主窗体</param>
        /// <param name="dllName">待调用Dll名称</param>
        /// <param name="fullClassName">带调用的窗体带名称空间的全类名</param>
        /// <param name="formText">调用窗体标题</param>
        public static void ShowFrm(Form frmMain, string dllName, string fullClassName, string formText)
        {
            // The child's Name is compared with the part after the last dot, so
            // "Ns.Orders.FrmOrder" gives "FrmOrder". With arguments, "Ns.FrmOrder(5)" gives
            // "FrmOrder(5)".
            string name = fullClassName;
            int m = fullClassName.LastIndexOf('.');
            if (m > 0)
                name = fullClassName.Substring(m + 1);
            Form form = null;


            // An open MDI child with that Name is reused and only re-titled, maximized and shown,
            // so an already open form is not created a second time.
            foreach (Form childForm in frmMain.MdiChildren)
            {
                if (childForm.Name.Equals(name))
                {
                    form = childForm;
                    break;
                }
            }

            try
            {
                if (form == null)
                {
                    //aaa(xx)
                    if (fullClassName.Contains("("))
                    {
                        string[] strpar = fullClassName.Split(new char[] { '(' });
                        if (strpar.Length == 2)
                        {
                            string strargs = strpar[1].Replace(")", string.Empty).Replace("(", string.Empty);
                            object[] args = strargs.Split(new char[] { ',' });
                            // Type lookup ignores case, and the assembly is loaded by its display
                            // name, not by a file path.
                            form = Assembly.Load(dllName).CreateInstance(strpar[0], true, BindingFlags.CreateInstance, null, args, null, null) as Form;
                        }
                    }
                    else
                    {

                        form = Assembly.Load(dllName).CreateInstance(fullClassName) as Form;

                    }

                }
                // Reached for both a reused and a newly created form; if form is still null, the
                // exception raised here is shown by the catch below.
                form.Text = formText;
                form.WindowState = FormWindowState.Maximized;
                form.MdiParent = frmMain;
                form.Show();
            }
            catch (System.Exception ex)
            {
                // Failures are shown, not rethrown, so the caller cannot tell whether the form
                // opened.
                ShowExMessage(ex.Message, ex.ToString());
            }

        }


        #region 短消息处理 SInfor(字符串),短提醒信息处理
        /// <summary>
        /// 对话框短提醒信息处理。可用此短提醒信息进行匹配测试，如数据录入是否匹配是否正确等。
        /// </summary>
        /// <param name="str"></param>
        public static void SInfor(string str)
        {
            MessageBox.Show(str, CNS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region 长消息处理 LInfor(字符串),长提醒信息处理
        /// <summary>
        /// Shows the long text non-modally and returns at once; TopMost keeps it above the main
        /// window.
        /// </summary>
        public static void LInfor(string str)
        {
            FrmLongInfo frm = new FrmLongInfo(CNS_CAPTION, str);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;
            frm.Show();
        }

        /// <summary>
        /// Blocks until the cover/ignore window closes and returns the DialogResult that window
        /// sets.
        /// </summary>
        public static DialogResult CoverIgnoreInfor(string str)
        {
            FrmCoverIgnore frm = new FrmCoverIgnore(CNS_CAPTION, str);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;
            return frm.ShowDialog();
        }

        /// <summary>
        /// Same as the one-argument overload, but after construction the window's Text is replaced
        /// with title.
        /// </summary>
        public static void LInfor(string title, string str)
        {
            FrmLongInfo frm = new FrmLongInfo(CNS_CAPTION, str);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;
            frm.Text = title;
            frm.Show();
        }

        #endregion

        #region 短提问信息处理 STwoChoice(字符串)
        public static DialogResult STwoChoice(string str)
        {
            return MessageBox.Show(str, CNS_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        #endregion

        #region 长提问信息处理 LTwoChoice(字符串)
        /// <summary>
        /// Sets ShowOK before the modal ShowDialog; the returned DialogResult is whatever the
        /// window assigns when it closes.
        /// </summary>
        public static DialogResult LTwoChoice(string str)
        {
            FrmLongInfo frm = new FrmLongInfo(CNS_CAPTION, str);
            frm.ShowOK = true;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;
            return frm.ShowDialog();
        }

        /// <summary>
        /// Same as LTwoChoice, but sets ShowYes instead of ShowOK.
        /// </summary>
        public static DialogResult LTwoChoiceYesNo(string str)
        {
            FrmLongInfo frm = new FrmLongInfo(CNS_CAPTION, str);
            frm.ShowYes = true;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;
            return frm.ShowDialog();
        }
        #endregion

        #region 短提问三选一信息处理 SThreeChoice(字符串)
        public static DialogResult SThreeChoice(string str)
        {
            return MessageBox.Show(str, CNS_CAPTION, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
        #endregion

        #region 短错误信息处理 SException(字符串)
        public static void SException(string str)
        {
            MessageBox.Show(str, CNS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        #endregion

        #region 长错误信息处理 LException(字符串)
        /// <summary>
        /// Unlike LInfor, this is modal and returns the window's DialogResult.
        /// </summary>
        public static DialogResult LException(string str)
        {
            FrmLongInfo frm = new FrmLongInfo(CNS_CAPTION, str);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.TopMost = true;

            return frm.ShowDialog();
        }


        #endregion

        #region 异常处理
        /// <summary>
        /// msg is the short text and exMsg the detail. Callers in this library pass ex.Message or a
        /// fixed text, plus ex.ToString(). The window is not modal, so execution continues right
        /// after.
        /// </summary>
        public static void ShowExMessage(string msg, string exMsg)
        {
            FrmException FrmException = new FrmException();
            FrmException.StartPosition = FormStartPosition.CenterScreen;
            FrmException.Msg = msg;
            FrmException.ExMsg = exMsg;
            FrmException.Show();
        }


        #endregion

        /// <summary>
        /// OK/Cancel variant with an information icon; returns DialogResult.OK or
        /// DialogResult.Cancel.
        /// </summary>
        public static DialogResult STwoChoiceOkCancel(string str)
        {
            return MessageBox.Show(str, CNS_CAPTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

    }
}
