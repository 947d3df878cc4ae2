/*
 * RegeditMgr declares no members; RunInfo keeps one process-wide current file name in a static
 * field, starting empty, that any caller can read or replace.
 */
using System;
using Microsoft.Win32;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 登记表操作类
    /// </summary>
    public class RegeditMgr
    {
    }

    /// <summary>
    /// 自定义运行信息
    /// </summary>
    public class RunInfo
    {
        private static string currentFilename = String.Empty;

        public static string CurrentFilename
        {
            get
            {
                return currentFilename;
            }
            set
            {
                currentFilename = value;
            }
        }
    }
}
