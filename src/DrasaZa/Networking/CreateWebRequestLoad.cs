/*
 * Builds GET requests for media by letting Get compose the URL and then replacing the download
 * handler according to the full type name of T. Load maps Texture, Texture2D and Sprite to a
 * texture handler, AssetBundle to a plain byte buffer, and AudioClip to an MPEG audio handler.
 * LoadAudioClip does only the AudioClip case and lets each subclass choose the format through
 * GetAudioType. Any other T keeps the default handler that UnityWebRequest.Get creates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 通过Get的形式整合
    /// 加载一切资源 , 贴图、音频、AssetBundle
    /// </summary>
    public class Load : Get
    {
        /// <summary>
        /// 创建Web请求
        /// 创建Web请求的方法
        /// </summary>
        /// <param name="sendPath"></param>
        /// <param name="sendDic"></param>
        /// <param name="sendBytesList"></param>
        /// <param name="encryption"></param>
        /// <returns></returns>
        public override UnityWebRequest CreateWebRequest<T>( ref string sendPath , IDictionary<string , string> sendDic , List<SendBytes> sendBytesList , System.Func<string , string> encryption )
        {
            // The base call rewrites sendPath through ref, so from here on sendPath holds the full
            // URL with its query and sign.
            UnityWebRequest result = base.CreateWebRequest<T>( ref sendPath , sendDic , sendBytesList , encryption );
            // 通过UnityWebRequest加载图片、AssetBundle、音频等资源
            if ( typeof( T ).ToString() == "UnityEngine.Texture" || typeof( T ).ToString() == "UnityEngine.Texture2D" || typeof( T ).ToString() == "UnityEngine.Sprite" )
            {
                // All three type names get the same texture handler, so the result is a Texture2D
                // even when T is Sprite; true keeps the texture readable.
                result.downloadHandler = new DownloadHandlerTexture( true );
            }
            else if ( typeof( T ).ToString() == "UnityEngine.AssetBundle" )
            {
                // An AssetBundle request gets raw bytes through DownloadHandlerBuffer, not an
                // asset-bundle handler, so the bytes still need loading as a bundle afterwards.
                result.downloadHandler = new DownloadHandlerBuffer();
            }
            if ( typeof( T ).ToString() == "UnityEngine.AudioClip" )
            {
                // The handler receives the rewritten URL, and the format is fixed to MPEG here,
                // whatever the file actually is.
                result.downloadHandler = new DownloadHandlerAudioClip( sendPath , AudioType.MPEG );
            }
            return result;
        }
    }

    /// <summary>
    /// 加载AudioClip
    /// MP3格式
    /// </summary>
    public class LoadMPEGAudioClip : LoadAudioClip
    {
        public override UnityEngine.AudioType GetAudioType()
        {
            return AudioType.MPEG;
        }
    }

    /// <summary>
    /// 加载AudioClip
    /// WAV格式
    /// </summary>
    public class LoadWAVAudioClip : LoadAudioClip
    {
        public override UnityEngine.AudioType GetAudioType()
        {
            return AudioType.WAV;
        }
    }

    /// <summary>
    /// 加载AudioClip
    /// 有单独类型是因为Load类型
    /// </summary>
    public abstract class LoadAudioClip : Get
    {
        public abstract AudioType GetAudioType();

        /// <summary>
        /// 创建Web请求
        /// 创建Web请求的方法
        /// </summary>
        /// <param name="sendPath"></param>
        /// <param name="sendDic"></param>
        /// <param name="sendBytesList"></param>
        /// <param name="encryption"></param>
        /// <returns></returns>
        public override UnityWebRequest CreateWebRequest<T>( ref string sendPath , IDictionary<string , string> sendDic , List<SendBytes> sendBytesList , System.Func<string , string> encryption )
        {
            UnityWebRequest result = base.CreateWebRequest<T>( ref sendPath , sendDic , sendBytesList , encryption );
            if ( typeof( T ).ToString() == "UnityEngine.AudioClip" )
            {
                // Only the audio format varies here: it comes from the concrete subclass, MPEG or
                // WAV, and all other T use the GET handler.
                result.downloadHandler = new DownloadHandlerAudioClip( sendPath , GetAudioType() );
            }
            return result;
        }
    }
}
