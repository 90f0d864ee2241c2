using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Xml.Linq;
using Bim;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AssetDownload : MonoBehaviour
{
    //加载场景进度条  
    public Slider slider;
    public Image image;
    public Text text;
    public DynamicScreenObject canvas;

    IEnumerator Start()
    {
        yield return LoadConfig(false);
        CommonUtils.dynamicScreen = DynamicScreenControler.GetInstance();
        canvas.enabled = true;
        
        
#if UNITY_ANDROID && !UNITY_EDITOR
        //android
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string json = jo.Call<string>("getId");
                    ParseIDText(json);
                }
            }
        }
        catch
        {
            
        }
        
#endif
        
        AssetRequest downloadHandler = AssetLoader.Download();
        while (!downloadHandler.IsDone)
        {
            float per = CommonUtils.ProgressFunc(downloadHandler.Progress, step:1, total:2);
            SetProgress(per, $"{((int) (per * 100)).ToString()}%");
            yield return 0;
        }
        

        AssetRequest initHandler = AssetLoader.Init();
        while (!initHandler.IsDone)
        {
            float per = CommonUtils.ProgressFunc(initHandler.Progress, step:2, total:2);
            SetProgress(per, $"{((int) (per * 100)).ToString()}%");
            yield return 0;
        }
        
        SceneManager.LoadScene("Uitest");

        yield return 0;
    }

    
    private void SetProgress(float val, string str)
    {
        text.text = str;
        slider.value = val;
        image.fillAmount = val;
    }

    void Update()
    {


    }  


    private void ParseIDText(string json)
    {
        if (!string.IsNullOrEmpty(json))
        {
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);
            string template = CommonUtils.HTTP_URL;
            string ATemplate = CommonUtils.HTTP_ASSET_URL;
            if (jsonData.ContainsKey("apiTemplate"))
            {
                template = jsonData["apiTemplate"].ToString();
            }
            if (jsonData.ContainsKey("assetTemplate"))
            {
                ATemplate = jsonData["assetTemplate"].ToString();
            }
            if (jsonData.ContainsKey("url"))
            {
                string url = jsonData["url"].ToString();
                CommonUtils.HTTP_URL = string.Format(template, url);
                CommonUtils.HTTP_ASSET_URL = string.Format(ATemplate, url);
            }
                
        }
    }
    
    private IEnumerator LoadConfig(bool forceCodeUrl)
    {
        if (forceCodeUrl)
            yield break;
        
        UnityWebRequest www = UnityWebRequest.Get(Application.streamingAssetsPath + "/Config.xml");
        yield return www.SendWebRequest();
 
        if (www.isNetworkError || www.isHttpError) 
        {
            Debug.Log(www.error);
        }
        else 
        {

            string config = www.downloadHandler.text;
            XElement xml = XDocument.Parse(config).Root;
            string url = xml.Attribute("url").Value;
            if (xml.Attribute("replace").Value == "1")
            {
                System.Uri uri = new System.Uri(Application.streamingAssetsPath);
                CommonUtils.HTTP_URL =  string.Format(url, uri.Host);
            }
            else
            {
                CommonUtils.HTTP_URL = url;
            }
            CommonUtils.HTTP_ASSET_URL = xml.Attribute("asset")?.Value ?? CommonUtils.HTTP_ASSET_URL;
            Bim.Terrain.TerrainConfig.textureUrl = xml.Attribute("tiles")?.Value ?? Bim.Terrain.TerrainConfig.textureUrl;
            Bim.Terrain.TerrainOSS.url = xml.Attribute("terrain")?.Value ?? Bim.Terrain.TerrainOSS.url;
            yield break;


        }
    }
}
