using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace PELRADOR.Tests.ToolsCAD
{
    // A stand-in drawing written as text and opened as the active document, the command-line lines its prompts read,
    // the drawing read back as saved text, and the windows a tool shows answered from Application.Idle.
    internal static class Tools
    {
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "toolscad_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string path, params string[] lines)
        {
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
            return path;
        }

        public static Document Open(params string[] lines)
        {
            return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Open(Write(Path.Combine(TempDir(), "t.dwg"), lines), false);
        }

        public static void Input(params string[] lines)
        {
            CommandLine.Input = new StringReader(string.Join("\n", lines) + "\n");
        }

        public static string[] Saved(Document doc)
        {
            string path = Path.Combine(TempDir(), "s.dwg");
            doc.Database.SaveAs(path, DwgVersion.AC1021);
            return File.ReadAllLines(path);
        }

        // The saved lines of one kind of object ("TEXT", "  XDATA", ...), or the one whose handle is given.
        public static string[] Of(string[] dwg, string kind)
        {
            return dwg.Where(l => l.TrimStart().StartsWith(kind + " ")).ToArray();
        }

        public static string Obj(string[] dwg, string handle)
        {
            return dwg.Single(l => l.Contains(" handle=" + handle + " "));
        }

        // The lines that follow the object with the handle (its XDATA, XRECORD and ATTRIB lines).
        public static string[] After(string[] dwg, string handle)
        {
            return dwg.SkipWhile(l => !l.Contains(" handle=" + handle + " ")).Skip(1).TakeWhile(l => l.StartsWith("  ")).ToArray();
        }

        public static string Val(string line, string key)
        {
            Match m = Regex.Match(line, "(?<=\\s)" + Regex.Escape(key) + "=(\"((?:\\\\.|[^\"])*)\"|(\\S*))");
            Assert.True(m.Success, key + " not in " + line);
            return m.Groups[2].Success ? Regex.Unescape(m.Groups[2].Value) : m.Groups[3].Value;
        }

        public static double Num(string line, string key)
        {
            return double.Parse(Val(line, key), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static T Ctl<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Runs body; each window of type T that shows is handed to answer, a folder or file dialog takes paths (OK).
        /// Other windows (progress) are left alone. An exception in answer closes the window and is thrown after body.
        /// </summary>
        public static void Ui<T>(Action body, Action<T> answer, params string[] paths) where T : Form
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Exception error = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !seen.Add(f))
                        continue;
                    try
                    {
                        if (f.GetType().Name == "DialogForm")
                        {
                            object dialog = Field(f, "owner");
                            if (dialog is FolderBrowserDialog)
                                ((FolderBrowserDialog)dialog).SelectedPath = paths[0];
                            else
                            {
                                typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, true);
                                typeof(FileDialog).GetField("fileNames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, paths);
                            }
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (f is T)
                            answer((T)f);
                        else if (f.GetType().Name == "MessageBoxForm")
                            throw new InvalidOperationException("message box: " + Field(f, "msgbox_text"));
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        f.Close();
                    }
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
                Application.Idle -= idle;
            }
            if (error != null)
                throw error;
        }
    }
}
