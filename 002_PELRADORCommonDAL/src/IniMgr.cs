/*
 * Reads and writes single keys of an ini file by loading all its lines, locating the key with Find
 * and, for writes, rewriting the whole file. Find returns both the key's line and the place where
 * a new key of that section would go. WriteString can therefore replace the key, insert it or
 * append a new section after a single scan. Both sides use Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// ini文件读写类（节名、键名不区分大小写）
    /// </summary>
    public class IniMgr
    {
        private string _path;

        public IniMgr(string path)
        {
            _path = path;
        }

        /// <summary>
        /// 读取键值，文件、节或键不存在时返回默认值
        /// </summary>
        public string GetString(string section, string key, string def)
        {
            if (!File.Exists(_path)) return def;
            List<string> lines = new List<string>(File.ReadAllLines(_path, Encoding.Default));
            int end;
            int i = Find(lines, section, key, out end);
            // The value is everything after the first '=' on the line, trimmed, so "a = b=c" gives
            // "b=c".
            return i < 0 ? def : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入键值，节或键不存在时添加
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            List<string> lines = File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, Encoding.Default)) : new List<string>();
            int end;
            int i = Find(lines, section, key, out end);
            // The whole line is rewritten with the key as passed, so the old spacing and key case
            // are replaced.
            if (i >= 0)
                lines[i] = key + "=" + value;
            else if (end >= 0)
                lines.Insert(end, key + "=" + value);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(_path, lines.ToArray(), Encoding.Default);
        }

        /// <summary>
        /// 查找键所在行（没有为-1）；end为节最后一个非空行的下一行（没有该节为-1）
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // The search stops at the next header after the wanted section, so only the
                    // first section with that name is searched.
                    if (inSection) break;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) end = i + 1;
                }
                else if (inSection && line.Length > 0)
                {
                    // end follows the last non-blank line, so in "[A]", "x=1", "", "[B]" a new key
                    // for A goes to index 2, after x=1 and before the blank line.
                    end = i + 1;
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }
    }
}
