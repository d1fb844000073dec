/*
 * Keeps JSON text in memory, keyed by name, and moves it between disk, web loads and typed objects
 * through Unity's JsonUtility. Add overwrites any existing entry; CreateJson serializes an object,
 * stores it and writes it as a .json file under the read-write path. The two coroutines load a
 * file through WWW, pass the WWW to an optional callback, and then store its text. These
 * coroutines must be run to completion before the name shows up in IsContain or
 * ReadJsonFromMemery. The two read methods return default(T) on failure and hand the raw text to
 * an optional error callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Json
{
    /// <summary>
    /// Json核心类
    /// 包含了Json相关的逻辑
    /// </summary>
    public class JsonCore
    {
        /// <summary>
        /// 存JsonStr的字典
        /// 只有相关Load函数加载的Json才会存到这里
        /// </summary> 
        private Dictionary<string, string> jsonDictionary = new Dictionary<string, string>();

        #region 创建Json

        /// <summary>
        /// 往内存添加Json
        /// </summary>
        /// <param name="jsonName">字典的key</param>
        /// <param name="jsonValue">字典的value</param>
        public void Add( string jsonName , string jsonValue )
        {
            // Removing first and then adding makes a later load replace an earlier one, where a
            // bare Add would throw on the duplicate name.
            if ( jsonDictionary.ContainsKey( jsonName ) )
            {
                jsonDictionary.Remove( jsonName );
            }
            jsonDictionary.Add( jsonName , jsonValue );
        }

        /// <summary>
        /// 创建Json文件
        /// </summary>
        /// <para name="pathInStreamingAssets">Json文件相对于StreamingAssets文件夹的相对路径</para>
        /// <para name="jsonName">Json文件的名称</para>
        /// <para name="jsonObject">需要被保存为Json的数据结构</para>
        /// <returns>返回Json文本</returns>
        public string CreateJson( string pathInStreamingAssets , string jsonName , object jsonObject )
        {
            // The text is stored in memory before any disk work, so the entry exists even if the
            // directory creation or the file write below throws.
            string jsonStr = JsonUtility.ToJson( jsonObject );
            Add( jsonName , jsonStr );
            // The dictionary key is the full jsonName, but the file is named after its last "/"
            // segment; "cfg/player" is stored as "cfg/player" and written to "player.json".
            string[] jsonNameArray = jsonName.Split( '/' );
            // 路径格式转换
            if ( pathInStreamingAssets[ 0 ] != '/' )
            {
                // This normalizes the path to one leading and one trailing slash, so "data"
                // becomes "/data/". The [0] index requires a non-empty path.
                pathInStreamingAssets = '/' + pathInStreamingAssets;
            }
            if ( pathInStreamingAssets[ pathInStreamingAssets.Length - 1 ] != '/' )
            {
                pathInStreamingAssets += '/';
            }
            List<string> paths = GlobalFunctionStatic.GetFolderHierarchyByFileFullPath( pathInStreamingAssets + jsonName + ".json" );
            string currentPath = GlobalFunctionStatic.CreateDirectory( GlobalFunctionStatic.GetReadAndWritePathInRunTime() , paths.ToArray() );
            // 创建在Streaming文件夹中的Json文件
            File.WriteAllText( currentPath + "/" + jsonNameArray[ jsonNameArray.Length - 1 ] + ".json" , jsonStr );
            // Returns the same serialized text that was stored under jsonName.
            return jsonStr;
        }
        #endregion

        #region 读取本地

        /// <summary>
        /// 读取本地的Persistant文件夹下的Json到Memory
        /// </summary>
        /// <param name="localJsonPathInPersistentPath">带名称在内的全路径</param>
        /// <param name="otherFunction">额外的加载函数</param>
        /// <returns></returns>
        public IEnumerator ReadJsonFormPersistentPathToMemory( string localJsonPathInPersistentPath , Action<WWW> otherFunction )
        {
            // Only the segment after the last "." is compared, and the match is case-sensitive:
            // "a/b" becomes "a/b.json", and "a.JSON" becomes "a.JSON.json".
            string[] tempString = localJsonPathInPersistentPath.Split( '.' );
            // 先判断是否是json文件
            if ( tempString[ tempString.Length - 1 ] != "json" )
            {
                localJsonPathInPersistentPath += ".json";
            }
            // 再判断文件是否存在
            string path = GlobalFunctionStatic.GetReadAndWritePathInRunTime( localJsonPathInPersistentPath );
            string jsonName = GlobalFunctionStatic.GetFileName( localJsonPathInPersistentPath );
            // When the file is missing, the coroutine ends without calling otherFunction and
            // without adding anything.
            if ( File.Exists( path ) )
            {
                // 进行加载
                WWW www = new WWW( GlobalFunctionStatic.GetWWWPathInRunTimeInPersistentPath( localJsonPathInPersistentPath ) );
                yield return www;
                // 额外的操作
                if ( otherFunction != null )
                {
                    otherFunction( www );
                }
                //添加到字典中
                Add( jsonName , www.text );
            }
        }

        /// <summary>
        /// 读Json并复制到本地(Persistant文件夹)
        /// </summary>
        /// <para name="jsonPathWithoutRoot">Json出去Manifest资源下的路径</para>
        /// <para name="isCover">如果存在是否强制覆盖</para>
        /// <param name="otherFunction">额外的加载函数</param>
        /// <returns></returns>
        public IEnumerator ReadAndCopyJsonToLocal( string jsonPathWithoutRoot , bool isCover , Action<WWW> otherFunction )
        {
            string path = GlobalFunctionStatic.GetReadAndWritePathInRunTime( jsonPathWithoutRoot );
            string jsonName = GlobalFunctionStatic.GetFileName( jsonPathWithoutRoot );
            // 若不覆盖且在本地已存在文件则直接读取本地的
            if ( isCover || !File.Exists( path ) )
            {
                // 通过中心化资源的Json创建本地文件
                List<string> paths = GlobalFunctionStatic.GetFolderHierarchyByFileFullPath( path , 1 );
                string currentPath = GlobalFunctionStatic.CreateDirectory( GlobalFunctionStatic.GetReadAndWritePathInRunTime() , paths.ToArray() );
                // The bundled file is read from StreamingAssets and then copied into the
                // read-write location found above.
                WWW www = new WWW( GlobalFunctionStatic.GetWWWPathInRunTimeInStreamingAssets( jsonPathWithoutRoot ) );
                yield return www;
                // 额外的加载函数
                if ( otherFunction != null )
                {
                    otherFunction( www );
                }
                // The text goes into memory even when the read failed; only the disk write below
                // depends on the bytes being present.
                Add( jsonName , www.text );
                // 保存到本地 , 保险起见用二进制形式而不是用文本形式
                // A failed read has no bytes and writes nothing, so a later call fetches the bundled
                // file again.
                if ( www.bytes != null && www.bytes.Length > 0 )
                {
                    File.WriteAllBytes( currentPath + "/" + jsonName + ".json" , www.bytes );
                }
            }
            else
            {
                string wwwPath = "file://" + path;
                WWW www = new WWW( wwwPath );
                yield return www;
                if ( otherFunction != null )
                {
                    otherFunction( www );
                }
                Add( jsonName , www.text );
            }
        }

        #endregion

        /// <summary>
        /// 从内存中获取Json
        /// 现在是这个字典维护Json的加载
        /// </summary>
        /// <typeparam name="T">Json的类型,也可以用Json.cs包含的JsonData来解析魔改类</typeparam>
        /// <param name="jsonName">Json的名称，现在等同于字典的键值</param>
        /// <returns>返回Json的数据类</returns>
        public T ReadJsonFromMemery<T>( string jsonName , Action<string> errorFunction = null )
        {
            // An unknown name returns default(T) without calling errorFunction, so the callback
            // runs only for text that is present but fails to parse.
            if ( !jsonDictionary.ContainsKey( jsonName ) )
            {
                return default( T );
            }
            T result = default( T );
            try
            {
                // The catch swallows any exception JsonUtility throws, so result stays default(T)
                // and the caller sees no exception.
                result = JsonUtility.FromJson<T>( jsonDictionary[ jsonName ] );
            }
            catch
            {
                if ( errorFunction != null )
                {
                    errorFunction( jsonDictionary[ jsonName ] );
                }
            }
            return result;
        }

        /// <summary>
        /// 从字符串中解析Json
        /// </summary>
        /// <typeparam name="T">类名</typeparam>
        /// <param name="jsonText">Json字符串</param>
        /// <returns></returns>
        public T ReadJsonFromText<T>( string jsonText , Action<string> errorFunction = null )
        {
            T result = default( T );
            try
            {
                // Follows the same failure rule as ReadJsonFromMemery, but parses the given text
                // with no dictionary lookup.
                result = JsonUtility.FromJson<T>( jsonText );
            }
            catch
            {
                if ( errorFunction != null )
                {
                    errorFunction( jsonText );
                }
            }
            return result;
        }

        /// <summary>
        /// 判断字典中是否含有指定的条件
        /// </summary>
        /// <param name="jsonName">字典的键值</param>
        /// <returns></returns>
        public bool IsContain( string jsonName )
        {
            return jsonDictionary.ContainsKey( jsonName );
        }
    }
}
