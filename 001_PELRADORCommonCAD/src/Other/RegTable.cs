/*
 * Reads and writes string values directly under HKEY_LOCAL_MACHINE\SOFTWARE. Both methods catch
 * any exception and show its message in a message box instead of passing it on.
 */
namespace PELRADOR.Common.CAD.Other
{
    using System;
    using Microsoft.Win32;
    using System.Windows.Forms;

    /// <summary>
    /// 对注册表进行增删改查
    /// </summary>
    public class RegTable
    {
        /// <summary>
        /// Writing under HKEY_LOCAL_MACHINE needs write access to that key, and any failure is
        /// shown as a message and the method returns.
        /// </summary>
        public static void Write(string name, string value)//向注册表中写入项
        {
            try
            {
                RegistryKey myreg = null;
                if (Registry.LocalMachine.OpenSubKey("SOFTWARE").SubKeyCount > 0)
                {
                    ;//如果子项目对象存在，则不做操作。
                }
                else
                {
                    Registry.LocalMachine.DeleteSubKey("SOFTWARE");//删除旧项
                    Registry.LocalMachine.CreateSubKey("SOFTWARE");//注册表中建立新节值
                }
                // Opened with writable set to true so SetValue is allowed.
                myreg = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);//写注册表

                // A string argument is stored as a REG_SZ value, and an existing value of the same
                // name is replaced.
                myreg.SetValue(name, value);
                myreg.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns an empty string when the value is absent or any exception occurs. Non-string
        /// values come back through ToString.
        /// </summary>
        public static string Read(string name)//在注册表中取项值
        {
            string temp = "";
            try
            {
                RegistryKey myreg = null;
                // Opened read-only, since write access is not needed to read and can fail
                // without administrator rights.
                myreg = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                if (myreg.GetValue(name) != null)
                {
                    temp = myreg.GetValue(name).ToString();
                }
                myreg.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return temp;
        }
    }
}
