/*
 * Test helper that shows controls in real forms, reads private members by reflection, builds a
 * fixed six-column table and answers the windows a click opens. Run marks the forms already open,
 * hooks Application.Idle, runs the body, and on each Idle passes at most one newly visible form to
 * message-box, file-dialog or caller handling. A handler failure closes that form so its modal
 * loop can end, and is rethrown once the body returns. Messages, Answer and FilePath are shared by
 * every Run call on one instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PELRADOR.Tests.UC
{
    /// <summary>
    /// Drives modal windows from Application.Idle: each window that shows is handed once to the handler (windows open before are not); message
    /// boxes are answered with Answer and their text kept in Messages; file dialogs take FilePath.
    /// </summary>
    internal class Ui
    {
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public string FilePath;

        public void Run(Action body, Action<Form> handle = null)
        {
            // Forms open before Run, such as the host form, count as seen, so the handler never
            // gets them.
            HashSet<Form> seen = new HashSet<Form>(ToList(Application.OpenForms));
            Exception error = null;
            EventHandler idle = (s, e) =>
            {
                // A copy is iterated because handling a form can open or close forms and change
                // OpenForms.
                foreach (Form f in new List<Form>(ToList(Application.OpenForms)))
                {
                    // seen.Add is false for a form already handled, so each is handled once; an
                    // invisible form is not added and is retried on a later Idle.
                    if (!f.Visible || !seen.Add(f))
                        continue;
                    try
                    {
                        string type = f.GetType().Name;
                        // MessageBoxForm and DialogForm are the window classes Mono's WinForms
                        // uses for message boxes and file dialogs; the private field names read
                        // below depend on that implementation.
                        if (type == "MessageBoxForm")
                        {
                            Messages.Add((string)Field(f, "msgbox_text"));
                            // Setting DialogResult closes the modal box and returns Answer to the
                            // code that showed it.
                            f.DialogResult = Answer;
                        }
                        else if (type == "DialogForm")
                        {
                            object dialog = Field(f, "owner");
                            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = FilePath;
                            ((Button)Field(dialog, "openSaveButton")).PerformClick();
                        }
                        else if (handle != null)
                        {
                            handle(f);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the first failure is kept; closing the form lets the body's modal
                        // call return so the error can be rethrown.
                        error = error ?? ex;
                        f.Close();
                    }
                    // One form per Idle: handling it may open others, which later Idle events pick
                    // up.
                    return;
                }
            };
            Application.Idle += idle;
            try
            {
                body();
            }
            finally
            {
                // Removing the hook in finally keeps a throwing body from leaving it active for
                // later tests.
                Application.Idle -= idle;
            }
            if (error != null)
                throw new Exception("dialog handler failed", error);
        }

        private static List<Form> ToList(FormCollection forms)
        {
            List<Form> lst = new List<Form>();
            foreach (Form f in forms)
                lst.Add(f);
            return lst;
        }

        /// <summary>A private field of the object or of one of its base types.</summary>
        public static object Field(object o, string name)
        {
            // GetField on a derived type does not return private fields declared on a base class,
            // hence the walk up BaseType.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all nested children; the test fails if nothing matches, and the
            // first match is used.
            Control[] found = parent.Controls.Find(name, true);
            Assert.NotEmpty(found);
            return (T)found[0];
        }

        public static void Click(object o, string item)
        {
            // Toolbar items are not controls, so the field is tried as a ToolStripItem first and
            // otherwise cast to Button.
            ToolStripItem tsi = Field(o, item) as ToolStripItem;
            if (tsi != null)
                tsi.PerformClick();
            else
                ((Button)Field(o, item)).PerformClick();
        }

        /// <summary>Shows the control docked in a form of its own.</summary>
        public static Form Host(Control c)
        {
            Form f = new Form();
            f.Size = new System.Drawing.Size(900, 600);
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            // DoEvents lets the shown form create its handles and lay out before the test acts on
            // it.
            Application.DoEvents();
            return f;
        }

        /// <summary>FCode, FName, FType, FQty, FPrice, FAmount with the rows given.</summary>
        public static DataTable Table(params object[][] rows)
        {
            // Each row must give six values in column order; FQty being int is what the numeric
            // contains search relies on.
            DataTable dt = new DataTable("T");
            dt.Columns.Add("FCode", typeof(string));
            dt.Columns.Add("FName", typeof(string));
            dt.Columns.Add("FType", typeof(string));
            dt.Columns.Add("FQty", typeof(int));
            dt.Columns.Add("FPrice", typeof(double));
            dt.Columns.Add("FAmount", typeof(double));
            foreach (object[] row in rows)
                dt.Rows.Add(row);
            return dt;
        }
    }
}
