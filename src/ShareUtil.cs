/*
 * Captures a screen region matching a UI element to a JPG and passes the file to a native album
 * plugin. All state lives in static fields set by InitRect, so InitRect must run before
 * CaptureScreenByRect, which stops with an error log when no source was set. CaptureScreenByRect
 * is a coroutine: it waits for the end of the frame, reads the pixels under the element, writes
 * the file, calls the plugin and fires the capture callback once. Save2Album re-initialises with
 * the remembered source and a timestamped DCIM path, runs the capture as a task, then fires the
 * save callback and a UI event.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
// 截图工具类

namespace IxroLia
{
    public class ShareUtil
    {
        static Transform sourceTrans = null;    // 截取的源区域
        static Rect source;    // 截取的源区域
        static float yOffect;

        /// <summary>
        /// Cleared after its first call, so each InitRect arms it for one capture; saveCallback is
        /// kept.
        /// </summary>
        static Action captureCallback = null;  // 截图成功后的回调
        static Action saveCallback = null;    // 保存到相册中后的回调

        static string imagePath;               // 图片保存路径

        public static void InitRect(Transform source, string path, Action captureCallback = null, Action saveCallback = null)
        {
            ShareUtil.sourceTrans = source;
            ShareUtil.source = source.GetComponent<RectTransform>().rect;
            yOffect = source.transform.localPosition.y;
            imagePath = path;
             ShareUtil.captureCallback = captureCallback;
            ShareUtil.saveCallback = saveCallback;
        }

        /// <summary>
        /// 截取指定的矩形Rect区域保存jpg文件
        /// </summary>
        /// <returns>The screen by rect.</returns>
        public static IEnumerator CaptureScreenByRect()
        {
            if (sourceTrans == null)
            {
                Logger.LogError("没有初始话，请先调用InitRect（）方法");
                yield break;
            }

            string fileName = Path.GetFileName(imagePath);
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            float scale = GetScaleValue();
            // The element's rect is in canvas units, and multiplying by the canvas scaleFactor
            // gives screen pixels: 400 wide at scale 1.5 reads 600 pixels.
            float realSourceWidth = (int)(source.width * GetScaleValue());
            float realSourceHeight = source.height * GetScaleValue();
            Texture2D myTex = new Texture2D((int)realSourceWidth, (int)realSourceHeight, TextureFormat.RGB24, false);
            // ReadPixels copies from the frame being rendered, so reading waits until rendering
            // for this frame has finished.
            yield return new WaitForEndOfFrame();

            Camera mainCamera = Camera.main;
            if (mainCamera == null)
            {
                mainCamera = UnityEngine.Object.FindObjectOfType<Camera>();
                if (mainCamera == null)
                {
                    Logger.LogError("当前场景没有mainCamera!!!");
                    yield break;
                }
            }

            Vector3 screenPos = mainCamera.WorldToScreenPoint(sourceTrans.position);
            // Centres the read area on the element's screen position: centre x 540 with width 600
            // gives x 240.
            float x = screenPos.x - realSourceWidth / 2;
            float y = screenPos.y - realSourceHeight / 2;
            Rect temp = new Rect(x, y, realSourceWidth, realSourceHeight);

            myTex.ReadPixels(temp, 0, 0, true);
            myTex.Apply();

            byte[] bytes = myTex.EncodeToJPG();
            File.WriteAllBytes(imagePath, bytes);

            PluginUser.getInstance().Save2Album(imagePath);
           
            if (captureCallback != null)
            {
                captureCallback();
                captureCallback = null;
            }
            Logger.Log("截图完成!!!,图片路径:" + imagePath);
        }

        public static string share_image_path = "/share_Info.png";
        public static string GetShareRealPath(EShareType fromType)
        {
            string path = "";
            string sharepath = "/storage/emulated/0/share";

            if (!Directory.Exists(sharepath))
            {
                Logger.Log("没有share文件夹，第一次创建了");
                Directory.CreateDirectory(sharepath);

            }
            path = sharepath + share_image_path;

            return path;
        }

        ////获取Android 相册路径并保存相册
        public static IEnumerator Save2Album()
        {
            // Requires an earlier InitRect, since the remembered sourceTrans is passed back into
            // InitRect, which reads its RectTransform.
            string time = GetCurTime();
            string saveName = "/" + time + ".png";

            string androidPath = "/sdcard/DCIM/DianDianXiao" + saveName;

            string pathonly = Path.GetDirectoryName(androidPath);

            if (!Directory.Exists(pathonly))
            {
                Directory.CreateDirectory(pathonly);
            }

            // Passing null as the capture callback replaces any pending one, while the saved
            // saveCallback is passed through unchanged.
            InitRect(sourceTrans, androidPath, null, saveCallback);
            // Yielding the task makes the save callback and the event wait until the capture
            // coroutine has finished.
            yield return TaskManager.Instance.CreateTask(CaptureScreenByRect());

            PluginUser.getInstance().Save2Album(androidPath);
            if (saveCallback != null)
            {
                saveCallback();
            }
            Singleton.Instance.TriggerHandler<string>(UIEventDefine.SaveImageToAlbumSuccess, "");
        }



        public static string GetBulidingTempPath()
        {
            string path = "";
            path = Application.persistentDataPath + share_image_path;
            return path;
        }

        /// <summary>
        /// Joins year, month, day, hour, minute and second as plain numbers with no separators or
        /// padding.
        /// </summary>
        private static string GetCurTime()
        {
            return DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() +
                DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString()+DateTime.Now.Second.ToString();
        }

        private static float GetScaleValue()
        {
            return MainGameScript.canvas.scaleFactor;
        }

        /// <summary>
        /// Returns the platform enum's integer value as a string and logs it.
        /// </summary>
        public static string GetShareRealPlatform(EShareAndroidPlatformType platform)
        {

            string flatform = "";

            flatform = ((int)platform).ToString();


            Logger.Log("分享平台：" + flatform);
            return flatform;
        }

        public static bool AndroidWeiXinInstalled()
        {
            return PluginUserBridgeAndroid.MLxPluginUserJavaObj.Call<bool>("IsWeiXinInstalled");
        }

    }
}
