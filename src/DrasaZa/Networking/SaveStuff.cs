/*
 * Pluggable savers that NetworkingSend.Save instantiates to write a response to local storage: raw
 * bytes, JSON text, an unzipped archive, or a zip of existing files. Each subclass receives both
 * the response text and the bytes and uses one of them, while AbstractSave supplies helpers that
 * build read-write paths.
 */
using System.Collections.Generic;
using DrasaZa.MonoSingleton;
using UnityEngine;

namespace DrasaZa.Networking
{
    /// 我们允许相信游戏开发者保存文件应该是一种灵活模式
    /// 所以应该听取所有可能性信息并暴露出
    /// AbstractSave派生类也是
    /// 但PATH操作类是有限制使用方法  这点你必须遵守否则会对你的目的产生影响
    /// 注意本框架保存方式的坐标系会涉及到:IOPathInStreamingAssetsAndExpandedName

    public abstract class AbstractSave
    {
        #region CORE

        public abstract void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString);

        /// <summary>
        /// 本类输出
        /// </summary>
        /// <param name="IOPathInStreamingAssetsAndExpandedName">子路径，保存文件目录为PersistentPath</param>
        /// <returns></returns>
        public string GetPath(string IOPathInStreamingAssetsAndExpandedName)
        {
            string path    = string.Empty;

            // Joins the sub-path to GDM.My.localReadAndWritePath with exactly one slash: "a/b" and
            // "/a/b" both give root + "/a/b". The sub-path must be non-empty because its first
            // character is read.
            if ('/' != IOPathInStreamingAssetsAndExpandedName[0])
            {
                path = GDM.My.localReadAndWritePath + '/' + IOPathInStreamingAssetsAndExpandedName;
            }
            else
            {
                path = GDM.My.localReadAndWritePath + IOPathInStreamingAssetsAndExpandedName;
            } //注意本行小区别

            return path;
        } //获取正确的运行时的可读写路径（安卓和模拟器获取运行时的可读写路径无区别）

        protected string GetReadAndWritePath(string persistentPath)
        {
            return GlobalFunctionStatic.GetReadAndWritePathInRunTime(persistentPath);
        } //为了编译器在运行时识别资源路径，这里有区别

        #endregion //CORE
    }

    public class SaveBytes : AbstractSave
    {
        public SaveBytes() { }
        public override void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString)
        {
            GlobalFunctionStatic.CreateFile(pathInPersistentPath, bytes);
        }
    } //保存二进制

    public class SaveJson : AbstractSave
    {
        public SaveJson() { }

        public override void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString)
        {
            // Splits the whole path, so a dot anywhere counts as an extension, even one in a
            // folder name: "data/cfg" becomes "data/cfg.json", but "v1.2/cfg" is left unchanged.
            string[] strs                                                = pathInPersistentPath.Split('.');

            if (strs.Length <= 1)
            {
                pathInPersistentPath                                    += ".json";
            }

            // Escaped "\/" becomes "/"; other JSON escapes such as \n and \" stay as they are.
            string json                                                  = text.Replace("\\/", @"/");

            GlobalFunctionStatic.CreateFile(pathInPersistentPath, json);
        }
    }

    public class SaveText : AbstractSave
    {
        public SaveText() { }

        public override void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString)
        {
            // Writes the raw bytes, not the text argument, so the file matches the response body
            // byte for byte.
            GlobalFunctionStatic.CreateFile(pathInPersistentPath, bytes);
        }
    }

    public class SaveUnZip : AbstractSave
    {
        public SaveUnZip() { }

        public override void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString)
        {
            // Cuts at the last dot to drop the extension, so "pack/res.zip" becomes "pack/res".
            // index > 0 keeps a leading dot, and a dot in a folder name with none in the file name
            // also cuts there.
            int index                                         = pathInPersistentPath.LastIndexOf('.');

            if (index > 0)
            {
                pathInPersistentPath                          = pathInPersistentPath.Remove(index);
            }

            string pathWrite                                  = null;

            if (null != otherString && 0 < otherString.Length)
            {
                pathWrite                                     = otherString[0];
            }

            // The extraction target is resolved through GetPath, while the optional first extra
            // string is passed on unchanged.
            GlobalFunctionStatic.Unzip(bytes, GetPath(pathInPersistentPath), pathWrite);
        }
    }

    public class SaveZip : AbstractSave
    {
        public SaveZip() { }

        //文件压缩。不提供IOPathInStreamingAssetsAndExpandedName
        public override void Save(string pathInPersistentPath, string text, byte[] bytes, params string[] otherString)
        {
            // Each extra string names a file to add and is converted to a runtime read-write path;
            // the archive goes to the converted pathInPersistentPath.
            string[] paths = new string[otherString.Length];

            for (int i = 0; i < otherString.Length; i++)
            {
                paths[i] = GlobalFunctionStatic.GetReadAndWritePathInRunTime(otherString[i]);
            }

            GlobalFunctionStatic.Zip(GetReadAndWritePath(pathInPersistentPath), paths);
        }
    }
}
