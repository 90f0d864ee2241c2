/*
 * Fetches a linear work's attribute JSON by id over HTTP and keeps checking it every 3.6 seconds,
 * rebuilding the scene model whenever the response text differs from the one last built.
 * SelectModelObject turns the shapeCoordinate list into positions without consecutive duplicates
 * and picks a prefab by section type. Display then loads the model's XML, fills its fields,
 * generates geometry and cost, publishes it to the CommonUtils UI state and raises OnModelCreate
 * or OnModelDestroy. The cached request and jsonText carry state between passes, and Rebuild
 * clears jsonText so the next pass rebuilds from the same response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Bim.Model;
using static Bim.Model.BaseModel;
using System;
using LitJson;
using UnityEngine.Networking;

namespace Bim
{
    /// <summary>
    /// 管线模型
    /// </summary>
    public class LineAssistant : MonoBehaviour
    {
        #region 线状工程模型预制件
        /// <summary>
        /// 矩形渠
        /// </summary>
        public LinearityJuXingModel juXingQuPrefabs;

        /// <summary>
        /// 梯形渠
        /// </summary>
        public LinearityTiXingQuModel TiXingQuPrefabs;

        /// <summary>
        /// 管道
        /// </summary>
        public LinearityGuanDaoModel guanDaoPrefabs;

        /// <summary>
        /// U型渠
        /// </summary>
        public LinearityUXingModel UXingQuPrefabs;

        /// <summary>
        /// 俯斜式挡墙
        /// </summary>
        public LinearityDangQiangFuXieShiModel dangQiangFuXieShiPrefabs;

        /// <summary>
        /// 仰斜式挡墙
        /// </summary>
        public LinearityDangQiangYangXieShiModel DangQiangYangXieShiPrefabs;

        /// <summary>
        /// 衡重式挡墙
        /// </summary>
        public LinearityDangQiangHengZhongShiModel DangQiangHengZhongShiPrefabs;

        /// <summary>
        /// 宾格网箱式挡墙
        /// </summary>
        public LinearityDangQiangBingXiangShiModel DangQiangBingXiangShiPrefabs;

        /// <summary>
        /// 岸坡挡墙
        /// </summary>
        public LinearityDangQiangAnPoModel dangQiangAnPoPrefabs;

        /// <summary>
        /// 未知模型
        /// </summary>
      public GameObject modelDevelopePrefabs;


        #endregion
        /// <summary>
        /// Response text the current model was built from; each pass compares the latest text
        /// against it to decide whether to rebuild.
        /// </summary>
        private string jsonText;
        private BaseModel model;
        /// <summary>
        /// Converted positions with consecutive duplicates removed; element 0 is the origin passed
        /// to Generate.
        /// </summary>
        private List<Vector3> lstPositions;
        /// <summary>
        /// Kept index-aligned with lstPositions, each entry formatted as "lng,ele,lat" in that
        /// order.
        /// </summary>
        private List<string> lstPositionsLine;
        /// <summary>
        /// First coordinate as "lng,lat", handed to the model as its position.
        /// </summary>
        private String fristLngLat;
        /// <summary>
        /// Elevation of the first coordinate, or "0" when it has none.
        /// </summary>
        private String designElevation;
        /// <summary>
        /// Kept between passes, so a pass reuses the cached response without a new request unless
        /// it is null or CommonUtils.ModelNeedRebuild is set.
        /// </summary>
        private UnityWebRequest www;
        string uriShapeTemplete = CommonUtils.HTTP_URL + "attributes?id={0}&type=SHAPE";
     
        /// <summary>
        /// Raised with this assistant and the new model once generation has finished.
        /// </summary>
        public Action<object,BaseModel> OnModelCreate;

        /// <summary>
        /// Raised before the old model's GameObject is destroyed, so listeners still receive a live
        /// object.
        /// </summary>
        public Action<object, BaseModel> OnModelDestroy;
        public void Start()
        {
            // jsonText must be non-null before Display calls Equals on it.
            jsonText = string.Empty;           
        }
        string uriBuildXmlTemplete = CommonUtils.HTTP_URL + "xml?id={0}&type=SHAPE";
        /// <summary>
        /// One pass of the polling loop; each pass schedules the next with a fresh StartCoroutine
        /// instead of looping.
        /// </summary>
        public IEnumerator Display(string id)
        {
            //需要更新
            if (www == null || CommonUtils.ModelNeedRebuild)
            {
                //1. 通过id获取 属性 
                www = UnityWebRequest.Get(string.Format(uriShapeTemplete, id));
                yield return www.Send();
                    // On failure the cached request is dropped, so the retry 3.6 seconds later
                    // sends a new one; there is no retry limit.
                    if (www.isNetworkError || www.isHttpError)
                    {
                        Debug.Log(www.error);
                        www = null;
                        yield return new WaitForSeconds(3.6f);
                        StartCoroutine(Display(id));
                        yield break;
                    }                    
                    Debug.Log(www.downloadHandler.text);
                    //是否需要重建模型
                    if (www.downloadHandler.text.Length < 10)
                    {
                        www = null;
                        yield return new WaitForSeconds(3.6f);
                        StartCoroutine(Display(id));
                        yield break;
                    }
            }

            // When the cached request was reused, the text equals jsonText and the pass skips
            // straight to the camera step.
            if (!jsonText.Equals(www.downloadHandler.text))
            {
                jsonText = www.downloadHandler.text;
                if (model != null)
                {
                    if (OnModelDestroy!= null)
                    {
                        OnModelDestroy(this, model);
                    }     
                    GameObject.Destroy(model.gameObject);
                }
                JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);
                // jsonText is already updated, so a response with an unsupported section type is
                // not retried until its text changes.
                model = SelectModelObject(jsonData);
                if (model == null)
                {
                    //发布状态
                    yield break;
                }
                yield return new WaitForSeconds(0.2f);
                // Waits for the model's XML request to finish, because SetModelFields and Generate
                // depend on what it loads.
                yield return model.RequestModelXml(string.Format(uriBuildXmlTemplete, id));
                //管线渠位置未偏移
                if (model.SetModelFields(jsonData))
                {
                    //线状模型生成时是不用偏移的，模型生成后再由 LinearModelMove 脚本进行一次 x 方向的偏移
                    //管线位置偏移
                    Vector3 position = lstPositions[0];
                    model.Generate(position);                  
                    model.GenerateCost();
                    model.UpdateComponentCorresponds();
                    CommonUtils.UiDisplayModel = model;
                    CommonUtils.modelType = model.ModelType;
                    CommonUtils.displayStatysEnum = DisplayStatusEnum.MODEL;
                    CommonUtils.UiManager.CreatMainUi();
                    CommonUtils.UiNeedRebuild = true;
                    // Later passes now reuse the cached response until something sets
                    // ModelNeedRebuild again.
                    CommonUtils.ModelNeedRebuild = false;
                    if (OnModelCreate != null)
                    {
                        OnModelCreate(this, model);  
                    }                                
                }
            }
            // A null model ends polling for this assistant entirely.
            if (model == null)
            {
                //发布状态
                yield break;
            }
            //摄像头
            ModelCamera mainCamera = Camera.main.GetComponent<ModelCamera>();
            if (mainCamera == null)
            {
                Debug.Log("主摄像头未找到");
                yield break;
            }
            // A target is only set when the camera has none, so the first model assigned keeps the
            // camera.
            if (mainCamera.model == null)
            {
                mainCamera.model = model.transform;
            }            
            yield return new WaitForSeconds(3.6f);
            StartCoroutine(Display(id));
        }
        /// <summary>
        /// An empty jsonText makes the next pass see the cached text as changed, so the old model
        /// is destroyed and rebuilt.
        /// </summary>
        public void Rebuild()
        {
            jsonText = "";
        }

        #region 不同类型模型的创建
        /// <summary>
        /// 选择模型物体
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        private BaseModel SelectModelObject(JsonData jsonData)
        {
            //转换控制点类型
            JsonData points = jsonData["shapeCoordinate"];
            // New lists on every call, because the chosen model keeps references to them and must
            // not share them with an earlier model.
            lstPositions = new List<Vector3>();
            lstPositionsLine = new List<string>();
            for (int i = 0; i < points.Count; i++)
            {
                JsonData point = points[i];
                string validCoordLng = JsonHelper.GetValueString(point, "lng");
                string validCoordLat = JsonHelper.GetValueString(point, "lat");
                string validCoordEle = JsonHelper.GetValueString(point, "ele");
                if (validCoordEle == null)
                {
                    validCoordEle = "0";
                }
                if (i == 0)
                {
                    fristLngLat = validCoordLng + "," + validCoordLat;
                    designElevation = validCoordEle;//设计高程
                }
                
                //将位置信息放到position的数组中
                Vector3 position = CommonUtils.LatLngConvertToTransform(validCoordLng, validCoordEle, validCoordLat);
                // Only consecutive repeats are dropped: points A, A, B give two entries, while A,
                // B, A keeps all three.
                if (lstPositions.Count > 0 && position == lstPositions[lstPositions.Count - 1])
                {
                }
                else
                {
                    lstPositions.Add(position);
                    lstPositionsLine.Add(validCoordLng + "," + validCoordEle + "," + validCoordLat);
                }
            }            

            

            string sectionType;            
            // Falls back to the "type" key when "sectionType" is absent; if both are missing, the
            // exception escapes and ends Display.
            try
            {
                sectionType = jsonData["sectionType"].ToString();
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                sectionType = jsonData["type"].ToString();
            }
            string id;
            // A missing id throws, which also ends the Display coroutine and its polling.
            try
            {
                id = jsonData["id"].ToString();
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                Debug.Log("模型id未找到");
                throw new UnityException("未找到模型");
            }
            string modelName = null;
            //模型名字获取
            if (jsonData.ContainsKey("name"))
            {
                modelName = jsonData["name"].ToString();
            }
            BaseModel modelObject;
            //根据工程类型选择初始化模型
            if (sectionType.Equals("JUXQ"))
            {
                modelObject = Instantiate(juXingQuPrefabs);
                modelObject.name = "矩型渠";
            }
            else if (sectionType.Equals("TIXQ"))
            {
                modelObject = Instantiate(TiXingQuPrefabs);
                modelObject.name = "梯型渠";
            }
            else if (sectionType.Equals("UXQ"))
            {
                modelObject = Instantiate(UXingQuPrefabs);
                modelObject.name = "U型渠";
            }
            //圆形
            else if (sectionType.Equals("YUANXING"))
            {
                modelObject = Instantiate(guanDaoPrefabs);
                modelObject.name = "圆形管道";
            }
            else if (sectionType.Equals("FUXSIDQ"))
            {
                modelObject = Instantiate(dangQiangFuXieShiPrefabs);
                modelObject.name = "俯斜式挡墙";
            }
            else if (sectionType.Equals("YANGXSIDQ"))
            {
                modelObject = Instantiate(DangQiangYangXieShiPrefabs);
                modelObject.name = "仰斜式挡墙";
            }
            else if (sectionType.Equals("HENGZSIDQ"))
            {
                modelObject = Instantiate(DangQiangHengZhongShiPrefabs);
                modelObject.name = "衡重式挡墙";
            }
            else if (sectionType.Equals("BINGWXSIDQ"))
            {
                modelObject = Instantiate(DangQiangBingXiangShiPrefabs);
                modelObject.name = "宾格网箱式挡墙";
            }
            else if (sectionType.Equals("ANPSIDQ"))
            {
                modelObject = Instantiate(dangQiangAnPoPrefabs);
                modelObject.name = "岸坡挡墙";
            }
            else
            {
                // For an unknown type, a placeholder is created but not returned or tracked, so
                // Display stops polling.
                Instantiate(modelDevelopePrefabs);
                return null;
            }
            // Values taken from the coordinate pass are given to the model before Display requests
            // its XML.
            modelObject.lstPositions = lstPositions;
            modelObject.lstPositionsLine = lstPositionsLine;
            modelObject.id = id;
            modelObject.modelName = modelName;
            modelObject.position = fristLngLat;            
            modelObject.designElevation = designElevation;
            return modelObject;
        }
        #endregion
    }
}
