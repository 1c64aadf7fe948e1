/*
 * Reads and writes one key=value entry inside a [section] block of a text file, loading every line
 * with the system default encoding. Both public methods find the entry with FindSection, which
 * gives the header's line, and FindKey, which scans from that header to the next line starting
 * with '['. A result of -1 from either means not found. PutINI writes the whole list back on each
 * call, so the other lines keep their text.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

//ini文件读写
namespace BusinessLogic.Mobile.Pub_Res
{
    public class ZT_INI
    {
        /// <summary>
        /// 读取[section]下key=的值，文件、节或键不存在时返回默认值
        /// </summary>
        public static string GetINI(string section, string key, string defaultValue, string iniFile)
        {
            if (!File.Exists(iniFile))
                return defaultValue;
            string[] lines = File.ReadAllLines(iniFile, Encoding.Default);
            int index = FindKey(lines, FindSection(lines, section), key);
            if (index < 0)
                return defaultValue;
            // Everything after the first '=' is the value, so "ppqty = 2" gives "2", and a value
            // may itself hold '='.
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入[section]下key=value，缺少的键、节或文件都会加上，其余各行不变
        /// </summary>
        public static void PutINI(string section, string key, string value, string iniFile)
        {
            List<string> lines = new List<string>();
            if (File.Exists(iniFile))
                lines.AddRange(File.ReadAllLines(iniFile, Encoding.Default));
            int start = FindSection(lines, section);
            int index = FindKey(lines, start, key);
            if (index >= 0)
                lines[index] = key + "=" + value;
            else if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                // 加在本节最后一行之后
                index = start + 1;
                // Stops at the next header: with [A], x=1, [B], putting y into A inserts it at
                // index 2, between x=1 and [B].
                while (index < lines.Count && !lines[index].Trim().StartsWith("["))
                    index++;
                lines.Insert(index, key + "=" + value);
            }
            File.WriteAllLines(iniFile, lines.ToArray(), Encoding.Default);
        }

        //节所在行，没有时为-1
        private static int FindSection(IList<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].Trim() == "[" + section + "]")
                    return i;
            }
            return -1;
        }

        //节内键所在行，没有时为-1
        private static int FindKey(IList<string> lines, int start, string key)
        {
            if (start < 0)
                return -1;
            for (int i = start + 1; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines without '=' and lines that start with it; the first matching
                // key in the section wins.
                if (eq > 0 && lines[i].Substring(0, eq).Trim() == key)
                    return i;
            }
            return -1;
        }
    }
}
