/*
 * Saves screenshots as PNG files under persistentDataPath/DCIM and asks Android's media scanner to
 * index them. Capture starts a coroutine that sets the UI capture state, waits for the frame to
 * finish rendering, grabs the screen, saves it and resets the state. CameraCapture renders a list
 * of cameras into one temporary texture and returns PNG bytes instead of saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
namespace Bim
{
public class CaptureScreen : MonoBehaviour
{
    /// <summary>
    /// Creates the DCIM folder if it is missing and writes the bytes, replacing any file with the
    /// same name. It then triggers a media scan and shows a message.
    /// </summary>
    public static void SaveFile(string name, byte[] buff, int size)
{
        if (!Directory.Exists(Application.persistentDataPath + "/DCIM/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/DCIM/");
        }
        string filePath = Application.persistentDataPath + "/DCIM/" + name;
        File.WriteAllBytes(filePath, buff);
        ScanFile(new string[] { filePath });
        CommonUtils.UiManager.ShowMessage("保存成功", 1f);
    }
    public static void ScanFile(string[] path)
    {
        // Any failure in these Java calls, for example when not running on Android, is swallowed,
        // so the save message still appears.
        try
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject currentActivity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");

                using (AndroidJavaObject Path = new AndroidJavaObject("android.media.MediaScannerConnection", currentActivity, null))
                {
                    // Calls the static scanFile with null MIME types and no callback.
                    Path.CallStatic("scanFile", currentActivity, path, null, null);
                }
            }
        }
        catch { }
    }
    void Start()
    {
    }

    void Update()
    {
    }
    IEnumerator CaptureWithCamera()
    {
        yield return 0;
    }
    /// <summary>
    /// 截屏
    /// </summary>
    public void Capture()
    {
        StartCoroutine(CaptureCamera());
    }
    IEnumerator CaptureCamera()
    {
        CommonUtils.UiManager.SetCaptureState(true);
        // Waiting for the end of the frame captures the fully rendered frame, with the UI already
        // in capture state.
        yield return new WaitForEndOfFrame();
        Texture2D tex = ScreenCapture.CaptureScreenshotAsTexture();

        byte[] b = tex.EncodeToPNG();
        // Names have one-second resolution, so two captures in the same second write to the same
        // file.
        string fileName = "截图-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".png";
        SaveFile(fileName, b, b.Length);
        Debug.Log("储存 " + fileName);
        CommonUtils.UiManager.SetCaptureState(false);
        UnityEngine.Object.DestroyImmediate(tex, true);
        yield return 0;
    }

    public byte[] CameraCapture(List<Camera> camera, int width, int height)
    {
        RenderTexture temrt = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGB32);
        // Cameras render in list order into the same texture, so later ones draw over earlier
        // ones; each camera's own target is restored afterward.
        foreach (Camera temCamera in camera)
        {
            var _temprt = temCamera.targetTexture;
            temCamera.targetTexture = temrt;
            temCamera.Render();
            temCamera.targetTexture = _temprt;
        }

        Texture2D tex = new Texture2D(temrt.width, temrt.height, TextureFormat.ARGB32, false);
        // ReadPixels reads from the active RenderTexture, so it is swapped in and the previous one
        // is restored.
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = temrt;
        tex.ReadPixels(new Rect(0, 0, temrt.width, tex.height), 0, 0);
        tex.Apply();
        RenderTexture.active = previous;

        byte[] colorBytes = tex.EncodeToPNG();
        UnityEngine.Object.DestroyImmediate(tex);
        RenderTexture.ReleaseTemporary(temrt);
        return colorBytes;
    }
}
}
