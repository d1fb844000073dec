/*
 * Decoders that turn a finished DownloadHandler into a typed object for NetworkingSend.Get.
 * SwitchAssets dispatches on the requested type to texture, sprite, AssetBundle or audio
 * conversions, each of which expects the matching handler subclass. SwitchJson parses the
 * handler's text with JsonUtility.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    public abstract class AbstractSwitch
    {
        #region CORE

        /// <summary>
        /// 将DownloadHandler数据解码并完成
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="downloadHandler"></param>
        /// <returns></returns>
        public abstract T Switch<T>(DownloadHandler downloadHandler) where T : class; //解码

        #endregion //CORE
    } //操作数据抽象类

    public class SwitchAssets : AbstractSwitch
    {
        public SwitchAssets() { }

        public override T Switch<T>(DownloadHandler downloadHandler)
        {
            #region CORE

            //json和其他数据类型解码
            if (typeof (T).ToString() == "UnityEngine.Texture" || typeof (T).ToString() == "UnityEngine.Texture2D")
            {
                return SwitchTexture2D(downloadHandler) as T;
            }
            else if (typeof (T).ToString() == "UnityEngine.Sprite")
            {
                return SwitchSprite(downloadHandler) as T;
            }
            else if (typeof (T).ToString() == "UnityEngine.AssetBundle")
            {
                return SwitchAssetBundle(downloadHandler) as T;
            }
            else if (typeof (T).ToString() == "UnityEngine.AudioClip")
            {
                return SwitchAudioClip(downloadHandler) as T;
            }

            return null;

            #endregion
        }//解码网络传输数据中Assets

        #region MyConfig

        protected virtual AssetBundle SwitchAssetBundle(DownloadHandler downloadHandler)
        {
            AssetBundle             assetBundle             = null;
            // A handler that is not a DownloadHandlerBuffer casts to null, so the load throws
            // inside the try and is reported through the exception below with the handler's text.
            DownloadHandlerBuffer   downloadHandlerBuffer   = downloadHandler as DownloadHandlerBuffer;

            try
            {
                assetBundle = AssetBundle.LoadFromMemory(downloadHandlerBuffer.data);
            }
            catch
            {
                throw new Exception("该数据非AssetBundle数据，请检查下载是否成功，以及要下载的资源是否为AssetBundle文件:"
                                    + downloadHandler.text);
            }

            return assetBundle;
        }//AssetBundle转化

        protected virtual Texture2D SwitchTexture2D(DownloadHandler downloadHandler)
        {
            Texture2D texture       = null;

            // Same pattern: the handler must be a DownloadHandlerTexture, or the null reference
            // turns into the exception below.
            DownloadHandlerTexture downloadHandlerTexture
                                    = downloadHandler as DownloadHandlerTexture;

            try
            {
                texture             = downloadHandlerTexture.texture;
            }
            catch
            {
                throw new Exception("请确认该资源是否为Texture/Texture2D:" + downloadHandler.text);
            }

            return texture;
        }//Texture2D转化

        protected virtual Sprite SwitchSprite(DownloadHandler downloadHandler)
        {
            if (null == downloadHandler)
            {
                return null;
            }

            Sprite                sprite            = null;

            DownloadHandlerTexture downloadHandlerTexture
                                                    = downloadHandler as DownloadHandlerTexture;

            // Unlike the texture path, a missing or wrong handler returns null here instead of
            // throwing.
            if (null == downloadHandlerTexture || null == downloadHandlerTexture.texture)
            {
                return null;
            }

            try                //等待解码后是否会去引用有效数据
            {
                Texture2D texture                   = downloadHandlerTexture.texture;
                // The sprite covers the whole texture, with its pivot at the bottom-left corner
                // and one pixel per unit, so a 256 by 128 texture gives a sprite 256 by 128 units
                // in size.
                sprite                              = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero, 1f);
            }
            catch (Exception e)
            {
                throw e;
            }

            return sprite;
        }//Sprite转化

        protected virtual AudioClip SwitchAudioClip(DownloadHandler downloadHandler)
        {
            AudioClip             audioClip;

            // Requires a DownloadHandlerAudioClip; any other handler casts to null and is reported
            // through the exception below.
            DownloadHandlerAudioClip downloadHandlerAudioClip
                                                    = downloadHandler as DownloadHandlerAudioClip;

            try
            {
                audioClip  = downloadHandlerAudioClip.audioClip;
            }
            catch
            {
                throw new Exception("请确认该资源是否为AudioClip,并且确认类型是否正确（MP3/WAV）:" + downloadHandler.text);
            }

            return audioClip;
        }//AudioClip转化

        #endregion //MyConfig
    }

    public class SwitchJson : AbstractSwitch
    {
        public SwitchJson() { }

        public override T Switch<T>(DownloadHandler downloadHandler)
        {
            // T must be a type JsonUtility can fill; the handler's text is parsed unchanged.
            return JsonUtility.FromJson<T>(downloadHandler.text);
        }
    }
}
