/*
 * Handles common file and folder tasks for a WinForms app. It checks whether a file can be opened
 * through the Win32 _lopen call, creates folders one level at a time, launches Explorer, and
 * copies files after a Yes/No overwrite prompt. It also writes text, renames files aside instead
 * of deleting them, and lists files. Every method is static and keeps no state; the listing
 * overloads skip entries marked Hidden or System.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace PELRADOR.Common.DAL
{
    public static class ExFile
    {
        /// <summary>
        /// HFILE_ERROR is the value _lopen returns on failure; the two OF_ flags are combined to
        /// request read/write access while denying no sharing to others.
        /// </summary>
        public static readonly IntPtr HFILE_ERROR = new IntPtr(-1);
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;

        /// <summary>
        /// 检查文件是否能被打开（没有被其他程序打开）
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        /// <summary>
        /// A missing file gives false. Otherwise the file is opened for read/write and the handle
        /// is closed at once. So false also means the open was refused, for example when another
        /// process holds the file with a sharing mode that blocks read/write.
        /// </summary>
        public static bool CanOpenFile(string fullName)
        {
            if (!File.Exists(fullName))
                return false;

            IntPtr ip = _lopen(fullName, OF_READWRITE | OF_SHARE_DENY_NONE);
            if (ip == HFILE_ERROR)
            {
                return false;
            }
            else
            {
                CloseHandle(ip);
                return true;
            }
        }


        /// <summary>
        /// 创建目录
        /// </summary>
        public static void CreateDir(string fileDir)
        {
            if (!System.IO.Directory.Exists(fileDir))
            {
                System.IO.Directory.CreateDirectory(fileDir);
            }
        }
        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="fullName">完整路径</param>
        /// <param name="hasFileName">是否包含文件名</param>
        public static void CreateDir(string fullName, bool hasFileName)
        {
            if (string.IsNullOrEmpty(fullName)) return;

            // Forward slashes become backslashes so the split below sees one separator; with
            // hasFileName the last segment is dropped, so "D:/data/a/b.txt" becomes "D:\data\a".
            fullName = fullName.Replace("/", @"\");

            if (hasFileName)
            {
                fullName = System.IO.Path.GetDirectoryName(fullName);
            }

            string[] strFolders = fullName.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            fullName = string.Empty;
            // Rebuilds the path one segment at a time and creates each missing level: "D:\data\a"
            // yields "D:\", then "D:\data\", then "D:\data\a\"; empty segments from doubled
            // separators are removed by the split.
            foreach (string item in strFolders)
            {
                fullName += item + Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(fullName))
                {
                    System.IO.Directory.CreateDirectory(fullName);
                }
            }
        }
        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="fileDir">文件夹路径</param>
        public static void OpenFolder(string fileDir)
        {
            // The folder is created first so Explorer is given an existing folder to open.
            CreateDir(fileDir);
            System.Diagnostics.Process.Start("explorer.exe", fileDir);
        }
        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static void OpenFile(string filePath)
        {
            if (System.IO.File.Exists(filePath))
                System.Diagnostics.Process.Start(filePath);

        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="sourceFile">源文件</param>
        /// <param name="targetFile">目标文件</param>
        public static void CopyFile(string sourceFile, string targetFile)
        {
            // An existing target is replaced only when ShowMgr.STwoChoice returns
            // DialogResult.Yes. Any other answer, or a failed delete (reported through
            // ShowMgr.SException), returns without copying.
            if (System.IO.File.Exists(targetFile))
            {
                if (ShowMgr.STwoChoice("本地已经存在文件\"" + targetFile + "\"\n,是否替换？") == DialogResult.Yes)
                {
                    try
                    {
                        System.IO.File.Delete(targetFile);
                    }
                    catch (Exception ex)
                    {
                        ShowMgr.SException(ex.Message);
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // File.Copy is called without overwrite, which is why the old target had to be deleted
            // first; errors here, such as a missing source, are not caught.
            System.IO.File.Copy(sourceFile, targetFile);
        }
        /// <summary>
        /// 保存文本
        /// </summary>
        /// <param name="filePath"></param>
        public static void SaveTxt(string fileName, string strInfo)
        {
            using (Stream stream = new FileStream(fileName, FileMode.Create))
            {
                using (StreamWriter sr = new StreamWriter(stream))
                {
                    sr.Write(strInfo);
                }
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void DeleteFile(string fileDir, string name)
        {
            // Nothing is deleted: the file is renamed in place by prefixing a 12-digit
            // yyMMddHHmmss stamp and "(删除)" to its name. fileDir and name are joined by plain
            // concatenation, so fileDir must end with a separator. File.Move throws if the stamped
            // name already exists.
            if (File.Exists(fileDir + name))
            {
                File.Move(fileDir + name, fileDir + System.DateTime.Now.ToString("yyMMddHHmmss(删除)") + name);
            }
        }
        /// <summary>
        /// 返回文件目录（不带路径）：仅返回子目录（不递归）
        /// </summary>
        /// <param name="dirPath">目录</param>
        /// <returns>文件名列表（不带路径）</returns>
        public static List<string> GetFiles(string dirPath, string filter)
        {
            // filter is a Directory.GetFiles search pattern such as "*.xml"; only the top folder
            // is read and bare file names are returned.
            List<string> lstPath = new List<string>();

            string[] dirArray = Directory.GetFiles(dirPath, filter);

            foreach (string s in dirArray)
            {

                FileInfo fileInfo = new FileInfo(s);
                // Attributes is a flags enum whose ToString lists the set flags by name, e.g.
                // "Hidden, Archive", so these Contains checks drop any entry carrying Hidden or
                // System.
                string attributes = fileInfo.Attributes.ToString();
                if (attributes.Contains("System") || attributes.Contains("Hidden"))
                {

                }
                else
                    lstPath.Add(fileInfo.Name);
            }

            return lstPath;
        }
        /// <summary>
        /// 返回文件目录（相对路径）：包含子目录（递归）
        /// </summary>
        /// <param name="dirPath">目录</param>
        /// <returns>文件名列表（相对路径）</returns>
        public static List<string> GetFiles(string dirPath)
        {
            List<string> lstPath = new List<string>();

            GetFiles(dirPath, lstPath);

            // Strips dirPath.Length characters from each gathered full path. With dirPath "C:\a",
            // the file "C:\a\b\c.txt" becomes "\b\c.txt"; with "C:\a\" it becomes "b\c.txt".
            for (int i = 0; i < lstPath.Count; i++)
            {
                lstPath[i] = lstPath[i].Remove(0, dirPath.Length);
            }

            return lstPath;
        }

        /// <summary>
        /// 返回文件目录（不带路径）：递归方法
        /// </summary>
        /// <param name="dirPath">目录</param>
        /// <param name="lstFilePath">返回列表</param>
        /// <returns>返回文件目录</returns>
        private static void GetFiles(string dirPath, List<string> lstFilePath)
        {
            // Adds the full paths of visible files in dirPath, then recurses into each subfolder
            // that is not Hidden or System; a skipped folder's whole subtree is left out, and a
            // folder's own files come before its subfolders' files.
            string[] dirArray = Directory.GetFiles(dirPath);

            foreach (string s in dirArray)
            {
                FileInfo fileInfo = new FileInfo(s);
                string attributes = fileInfo.Attributes.ToString();
                if (attributes.Contains("System") || attributes.Contains("Hidden"))
                {

                }
                else
                    lstFilePath.Add(s);

            }

            dirArray = Directory.GetDirectories(dirPath);
            foreach (string s in dirArray)
            {
                DirectoryInfo fileInfo = new DirectoryInfo(s);
                string attributes = fileInfo.Attributes.ToString();
                if (attributes.Contains("System") || attributes.Contains("Hidden"))
                {

                }
                else
                    GetFiles(s, lstFilePath);
            }

        }
    }
}
