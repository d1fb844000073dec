/*
 * Parses UTF-8 "key=value" text, grouped under "[section]" headers, into nested dictionaries keyed
 * by file name, then section, then key, and answers lookups from them. ReadTXT hands the bytes to
 * ReadDictionary, which points the shared mBuffer/mOffset cursor at them and pulls lines from
 * ReadLine until it returns null. Lines starting with "*" are skipped, a "[" line switches the
 * current section, and a line with "=" is stored under the current section. Keys that appear
 * before any header go to the "Config" section. Because the cursor lives in fields, one instance
 * can run only one parse at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DrasaZa.IO
{
    /// <summary>
    /// TXT核心类
    /// 包含了TXT相关的逻辑
    /// </summary>
    public class TXTCore
    {
        /// <summary>
        /// 若自定义设置则以 属性名 Key 注释; 来进行注释 Key;
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, string>>> TXTDictionary = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();

        /// <summary>
        /// 读取TXT
        /// </summary>
        /// <param name="txtName"></param>
        /// <param name="bytes"></param>
        public void ReadTXT( string txtName , byte[] bytes )
        {
            // The bytes are parsed before the name check, so a second load under an existing name
            // is parsed and then discarded; the first load of a name is the one that is kept.
            Dictionary<string, Dictionary<string, string>> temp = ReadDictionary( bytes );
            if ( !TXTDictionary.ContainsKey( txtName ) )
            {
                TXTDictionary.Add( txtName , temp );
            }
            mOffset = 0;
        }

#region 支持的文件格式为UTF-8、无BOM的编码

        /// <summary>
        /// A very simple 
        /// read line code that will read a new line from the buffer.
        /// </summary>

        static string ReadLine(byte[] buffer, int start, int count)
        {
            // Decodes exactly count bytes from start; the caller passes a count that already
            // excludes the line terminator.
            return Encoding.UTF8.GetString(buffer, start, count);
        }

        /// <summary>
        /// Read a single line from the TextAsset.
        /// </summary>

        string ReadLine()
        {
            // Every byte below 32 is skipped here, including CR, LF and tab, so blank lines, CRLF
            // pairs and leading tabs never produce a line; a tab inside a line is kept.
            int max = mBuffer.Length;

            // Skip empty characters
            while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;

            // Find the end of the line
            int end = mOffset;

            // Reaching max here means only control bytes were left, so the method falls through to
            // the end-of-data return.
            if (end < max)
            {
                for (;;)
                {
                    if (end < max)
                    {
                        // end moves past the byte it tests, so when a terminator is found, end - 1
                        // is the terminator's index and the length below leaves it out.
                        int val = (int)mBuffer[end++];

                        // Found it
                        if (val == '\n' || val == '\r') break;
                    }
                    else
                    {
                        // At the buffer end with no terminator, end is pushed one past max so end
                        // - mOffset - 1 still covers the last byte; for "a=1" (3 bytes), end
                        // becomes 4 and the length is 4 - 0 - 1 = 3.
                        ++end;
                        break;
                    }
                }

                string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
                mOffset = end;
                return line;
            }
            // A null return tells ReadDictionary that the buffer is used up.
            mOffset = max;
            return null;
        }

        /// <summary>
        /// 读出来字典
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private Dictionary<string, Dictionary<string, string>> ReadDictionary(byte[] bytes)
        {
            Dictionary<string, Dictionary<string, string>> temp = new Dictionary<string, Dictionary<string, string>>();
            char[] spliter = { '=' };
            // "Config" is only a default name; its dictionary is created when the first key
            // arrives, so a file with headers on every key has no "Config" entry.
            string currentMainKey = "Config";
            mBuffer = bytes;
            // A parse that threw before the reset in ReadTXT must not make this file start midway.
            mOffset = 0;

            // An empty array skips the loop, and the method returns an empty dictionary; otherwise
            // the loop ends only when ReadLine returns null.
            while (bytes.Length > 0)
            {
                string line = ReadLine();
                if (line == null) break;
                if (line.StartsWith(@"*")) continue;
                if (line.StartsWith("["))
                {
                    int endPos = line.IndexOf("]");
                    // The name is taken between "[" and the first "]", or from everything after
                    // "[" if there is no "]"; "[Audio] x" and "[Audio" both give "Audio". A
                    // repeated header reuses and merges into the existing section.
                    currentMainKey = line.Substring(1, (endPos < 0 ? line.Length : endPos) - 1);
                    if (!temp.ContainsKey(currentMainKey))
                    {
                        temp.Add(currentMainKey, new Dictionary<string, string>());
                    }
                }
                else
                {
                    // The split is at the first "=" only, so values may contain "="; "url = a=b"
                    // gives key "url" and value "a=b" after trimming.
                    string[] contents = line.Split(spliter , 2 , StringSplitOptions.None);
                    if (contents.Length == 2)
                    {
                        string subKey = contents[0].Trim();
                        string value = contents[1].Trim();
                        if (!temp.ContainsKey(currentMainKey))
                        {
                            temp.Add(currentMainKey, new Dictionary<string, string>());
                        }
                        // Dictionary.Add throws ArgumentException when a key repeats within one
                        // section; the exception leaves ReadDictionary and ReadTXT, and nothing
                        // from that file is stored.
                        temp[currentMainKey].Add(subKey, value);
                    }
                    else
                    {
                        // A line with no "=" that is not a header is dropped without any error.
                        continue;
                    }
                }
            }

            return temp;
        }
#endregion

        #region 缓存数据
        // 加载的整体流对象
        private byte[] mBuffer;

        // 偏移数据
        private int mOffset;
        #endregion


        #region 读出数据
        /// <summary>
        /// 读出数据最终函数
        /// </summary>
        /// <param name="TXTName">TXT名称</param>
        /// <param name="mainKey">大键值</param>
        /// <param name="subKey">小键值</param>
        /// <returns>小键值对应的实际值</returns>
        public string ReadString(string TXTName , string mainKey , string subKey)
        {
            // Each level is checked in turn, so a missing file, section or key gives null rather
            // than an exception.
            if (TXTDictionary.ContainsKey(TXTName) && TXTDictionary[TXTName].ContainsKey(mainKey) && TXTDictionary[TXTName][mainKey].ContainsKey(subKey))
            {
                return TXTDictionary[TXTName][mainKey][subKey];
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
