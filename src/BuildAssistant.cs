/*
 * Fetches a build's attribute JSON from the server by id, polls it every 3.6 seconds, and rebuilds
 * the displayed model only when the response text changes. Display drives everything: it calls
 * SetDoublePotPosition to place the terrain, then SelectModelObject to clone the prefab that
 * matches the section type code and compute the shared position field. Next it loads the model's
 * XML, fills its fields and generates it. State carried between passes lives in www (the cached
 * request), jsonText (the last applied response) and model (the current model). Subscribers hear
 * about replacements through OnModelDestroy and OnModelCreate.
 */
using Bim.Model;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace Bim
{
    public class BuildAssistant : MonoBehaviour
    {
        /// <summary>
        /// Template objects that SelectModelObject clones, one per section type code.
        /// </summary>
        public DaKouJingModel daKouJingPrefabs;
        public DieShuiModel dieShuiPrefabs;
        public DouPoModel douPoPrefabs;
        public DuCaoModel duCaoPrefabs;
        public GuanJingModel guanJingPrefabs;
        public GuFangModel guFangPrefabs;
        public HaiManModel haiManPrefabs;
        public JianChaJingModel jianChaJingPrefabs;
        public JianChaJingYuZhiModel jianChaJingYuZhiPrefabs;
        public FenShuiJingYuZhiModel fenShuiJingYuZhiPrefabs;
        public ShuiBiaoJingYuZhiModel ShuiBiaoJingYuZhiPrefabs;
        public ShuiBiaoJingModel shuiBiaoJingPrefabs;
        public FenShuiJingModel fenShuiJingPrefabs;
        public JianYaJingModel jianYaJingPrefabs;
        public FangKongJingModel fangKongJingPrefabs;
        public GongShuiJingModel gongShuiJingPrefabs;
        public JieShuiLangDaoModel jieShuiLangDaoPrefabs;
        public PuGaiModel puGaiPrefabs;
        /// <summary>
        /// Plain GameObject cloned when the section type matches no known code; no model is
        /// returned in that case.
        /// </summary>
        public GameObject modelDevelopePrefabs;
        public JianYaChiModel jianYanChiPrafabs;
        public QuanShiModel quanShiPrefabs;
        public QuanShiTongJiaoModel quanShiTongJiaoPrefabs;
        public ShuiZhaModel shuiZhaPrefabs;
        public XiaoLiChiModel xiaoLiChiPrefabs;
        public YuanXingXuShuiChiModel yuanXingXuShuiChiPrefabs;
        public JuXingXuShuiChiModel juXingXuShuiChiPrefabs;
        public JiJingModel jiJingPrefabs;
        public ZhenDun1Model zhenDun1Prefabs;
        public ZhenDun2Model zhenDun2Prefabs;
        public ZhenDun3Model zhenDun3Prefabs;
        public ZhenDun4Model zhenDun4Prefabs;
        public PaiJiaModel paiJiaPrefabs;
        /// <summary>
        /// The model now on screen; it is destroyed and replaced only when the response text
        /// changes.
        /// </summary>
        private BaseModel model;
        /// <summary>
        /// Last response text turned into a model. Bodies under 10 characters are rejected, so the
        /// first accepted response always differs from the empty start value and builds a model.
        /// </summary>
        private string jsonText = string.Empty;
        /// <summary>
        /// Written by SelectModelObject and read by Generate later in the same Display pass.
        /// </summary>
        private Vector3 position;
        /// <summary>
        /// Its response is reused on later passes until ModelNeedRebuild is set or a failure clears
        /// it.
        /// </summary>
        private UnityWebRequest www;
        private UnityWebRequest www_cache;
        /// <summary>
        /// The id is filled in by string.Format, e.g. id "42" gives HTTP_URL +
        /// "attributes?id=42&amp;type=BUILD".
        /// </summary>
        private string uriBuildTemplete = CommonUtils.HTTP_URL + "attributes?id={0}&type=BUILD";
        private string uriBuildXmlTemplete = CommonUtils.HTTP_URL + "xml?id={0}&type=BUILD";
        /// <summary>
        /// Both pass this as the sender; OnModelDestroy fires before the old model's GameObject is
        /// destroyed, OnModelCreate after the new one is generated.
        /// </summary>
        public Action<object, BaseModel> OnModelCreate;
        public Action<object, BaseModel> OnModelDestroy;
        public void Start()
        {
            jsonText = string.Empty;
        }
        /// <summary>
        /// This coroutine reschedules itself. A new request is sent only when there is no cached
        /// request or CommonUtils.ModelNeedRebuild is set; otherwise the last response text is
        /// reused. After a network error or a short body the request is sent again on the next pass.
        /// </summary>
        public IEnumerator Display(int index, string id, ModelType modelType, float rotationAngle)
        {
            if (www == null || CommonUtils.ModelNeedRebuild)
            {
                www = UnityWebRequest.Get(string.Format(uriBuildTemplete, id));
                yield return www.Send();
                if ((www.isNetworkError || www.isHttpError))
                {
                    Debug.Log(www.error);
                    // Clearing the cached request makes the check above send a fresh one on the
                    // retry.
                    www = null;
                    yield return new WaitForSeconds(3.6f);
                    // Each pass starts a new coroutine and ends the current one, so every call to
                    // Display begins its own independent polling chain.
                    StartCoroutine(Display(index, id, modelType, rotationAngle));
                    yield break;
                }
                else
                {
                    Debug.Log(www.downloadHandler.text);
                    // A body under 10 characters counts as "no structure"; it is asked for again.
                    if (www.downloadHandler.text.Length < 10)
                    {
                        www = null;
                        yield return new WaitForSeconds(3.6f);
                        StartCoroutine(Display(index, id, modelType, rotationAngle));
                        yield break;
                    }
                }
            }
        // display start
        if (!jsonText.Equals(www.downloadHandler.text))
            {
                jsonText = www.downloadHandler.text;
                // 销毁旧model
                if (model != null)
                {
                    if (OnModelDestroy != null)
                    {
                        OnModelDestroy(this, model);
                    }
                    // Unity's Destroy takes effect at the end of the frame, not immediately.
                    Destroy(model.gameObject);
                }
                // 解析请求结果
                JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);
                // Terrain and the global reference point are set before SelectModelObject converts
                // coordinates with them.
                SetDoublePotPosition(jsonData);
                model = SelectModelObject(jsonData);
                // An unknown section type ends the coroutine without rescheduling, so polling
                // stops; jsonText has already been updated and the old model destroyed.
                if (model == null)
                {
                    yield break;
                }
                // The model stores the negated rotation angle.
                model.rotationAngle = -rotationAngle;
                yield return new WaitForSeconds(0.2f);
                // Yielded so the rest of this pass runs after the XML request, before
                // SetModelFields reads the JSON.
                yield return model.RequestModelXml(string.Format(uriBuildXmlTemplete, id));
                // 设置模型值字段
                if (model.SetModelFields(jsonData))
                {
                    // 生成 model 表面
                    model.Generate(position);
                    // Generate uses the position computed earlier by SelectModelObject.
                    model.GenerateCost();
                    model.UpdateComponentCorresponds();
                    CommonUtils.UiDisplayModel = model;
                    CommonUtils.modelType = modelType;
                    model.ModelType = modelType;
                    CommonUtils.displayStatysEnum = DisplayStatusEnum.MODEL;
                    CommonUtils.UiManager.CreatMainUi();
                    // 重建UI
                    CommonUtils.UiNeedRebuild = true;
                    // Clearing this lets later passes reuse the cached request instead of fetching
                    // again.
                    CommonUtils.ModelNeedRebuild = false;
                    // callback
                    if (OnModelCreate != null)
                    {
                        OnModelCreate(this, model);
                    }
                }
            }
            // display end
            if (model == null)
            {
                // Polling stops when there is no model to show.
                yield break;
            }
            ModelCamera mainModelCamera = Camera.main.GetComponent<ModelCamera>();

            if (mainModelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                // Without a ModelCamera on the main camera, polling stops.
                yield break;
            }
            // The camera target is set only when it has none. A destroyed transform compares equal
            // to null in Unity, so a rebuilt model becomes the target after the old one is gone.
            if (mainModelCamera.model == null)
            {
                mainModelCamera.model = model.transform;
            }

            // Poll interval between passes.
            yield return new WaitForSeconds(3.6f);
            StartCoroutine(Display(index, id, modelType, rotationAngle));
        }
        /// <summary>
        /// Reads "lat,lng" from attributes.position, falling back to the top-level center. Only on
        /// the first call, while latLngPositionIsSet is false, it sets the global reference and
        /// generates terrain.
        /// </summary>
        private void SetDoublePotPosition(JsonData jsonData)
        {
            JsonData attrsobj = JsonHelper.GetValue(jsonData, "attributes");

            string posCenter;
            try
            {
                posCenter = jsonData["center"].ToString();
            }
            catch (Exception e)
            {
                // The "," fallback splits into two empty strings, so lat and lng are "" when
                // neither key is present.
                posCenter = ",";
                Console.WriteLine(e);
            }

            try
            {
                // When present, attributes.position overrides center.
                posCenter = attrsobj["position"].ToString();
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(posCenter)) return;
            string[] tempstring = posCenter.Split(',');
            string lat = tempstring[0];
            string lng = tempstring[1];

            if (!CommonUtils.latLngPositionIsSet)
            {
                CommonUtils.SetDoublePotPosition(lat, lng);
                CommonUtils.terrainControl.SetDoublePotPosition(lat, lng);
                // The flag from CheckTerrainOffset is passed to GenerateTerrain.
                CommonUtils.terrainControl.GenerateTerrain(lat, lng, CheckTerrainOffset(jsonData));
            }
        }
        /// <summary>
        /// Returns true only when the third comma-separated part of center parses to exactly 0,
        /// e.g. "30.1,120.2,0" gives true and "30.1,120.2,15.5" gives false. A missing center,
        /// fewer than three parts or an unparsable value gives false.
        /// </summary>
        private bool CheckTerrainOffset(JsonData jsonData)
        {
            try
            {
                string[] tempstring = jsonData["center"].ToString().Split(',');
                return Double.Parse(tempstring[2]) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Pulls type, id, name, position, elevation and rotation from the JSON, sets the position
        /// field, and clones the prefab matching the section type. It returns null when the code is
        /// unknown.
        /// </summary>
        private BaseModel SelectModelObject(JsonData jsonData)
        {
            JsonData attrsobj = JsonHelper.GetValue(jsonData, "attributes");

            string sectionType;
            try
            {
                sectionType = jsonData["sectionType"].ToString();
            }
            catch (KeyNotFoundException)
            {
                // The "type" key is read only when "sectionType" is absent.
                sectionType = jsonData["type"].ToString();
            }

            string id;
            try
            {
                id = jsonData["buildId"].ToString();
            }
            catch (KeyNotFoundException)
            {
                // "buildId" is preferred and "id" is the fallback; with neither, a UnityException
                // is thrown out to Display.
                try
                {
                    id = jsonData["id"].ToString();
                }
                catch (KeyNotFoundException)
                {
                    Debug.Log("模型id未找到");
                    throw new UnityException("未找到模型");
                }
            }

            string modelName = null;
            if (jsonData.ContainsKey("name"))
            {
                modelName = jsonData["name"].ToString();
            }
            string posCenter;
            try
            { posCenter = jsonData["center"].ToString(); }
            catch (Exception e)
            {
                posCenter = ",";
                Console.WriteLine(e);
            }
            // Elevation fallback: the third part of center, e.g. "15.5" from "30.1,120.2,15.5"; it
            // stays "0.00" when center has fewer than three parts.
            string defaultPosition = "0.00";
            try
            {
                defaultPosition = posCenter.Split(',')[2];
            }
            catch { }
            try
            {
                // Only the horizontal coordinates are overridden here; defaultPosition was already
                // taken from center.
                posCenter = attrsobj["position"].ToString();
            }
            catch { }
            // The first part becomes pos_y and the second becomes pos_z.
            string pos_y = posCenter.Split(',')[0];
            string pos_z = posCenter.Split(',')[1];

            string position_x = defaultPosition;
            try
            {
                // designElevation, when present, replaces the center-derived elevation and becomes
                // the middle argument of the conversion.
                position_x = attrsobj["designElevation"].ToString();
            }
            catch (Exception e)
            {
                position_x = defaultPosition;
                Console.WriteLine(e);
            }
            position = CommonUtils.LatLngConvertToTransform(pos_y, position_x, pos_z);

            String rotation;
            try
            {
                rotation = attrsobj["rotation"].ToString();
            }
            catch (Exception e)
            {
                // Stored as "," when attributes has no rotation.
                rotation = ",";
                Console.WriteLine(e);
            }

            BaseModel model;
            // 匹配模型
            if (sectionType.Equals("KAICSSZ"))
            {
                model = Instantiate(shuiZhaPrefabs);
                model.name = "开敞式水闸";
            }
            else if (sectionType.Equals("YUANXXSC"))
            {
                model = Instantiate(yuanXingXuShuiChiPrefabs);
                model.name = "圆形蓄水池";
            }
            else if (sectionType.Equals("JUXXSC"))
            {
                model = Instantiate(juXingXuShuiChiPrefabs);
                model.name = "矩形蓄水池";
            }
            else if (sectionType.Equals("QUANSH"))
            {
                model = Instantiate(quanShiPrefabs);
                model.name = "泉室";
            }
            else if (sectionType.Equals("TONGJQSH"))
            {
                model = Instantiate(quanShiTongJiaoPrefabs);
                model.name = "砼浇泉室";
            }
            else if (sectionType.Equals("KAICSDKJ"))
            {
                model = Instantiate(daKouJingPrefabs);
                model.name = "开敞式大口井";
            }
            else if (sectionType.Equals("DIESH"))
            {
                model = Instantiate(dieShuiPrefabs);
                model.name = "跌水";
            }
            else if (sectionType.Equals("DILSXLC"))
            {
                // 底流式消力池
                model = Instantiate(xiaoLiChiPrefabs);
                model.name = "底流式消力池";
            }
            else if (sectionType.Equals("HAIM"))
            {
                model = Instantiate(haiManPrefabs);
                model.name = "海漫";
            }
            else if (sectionType.Equals("GANGGDC"))
            {
                model = Instantiate(duCaoPrefabs);
                model.name = "钢管渡槽";
            }
            else if (sectionType.Equals("PUG"))
            {
                model = Instantiate(puGaiPrefabs);
                model.name = "铺盖";
            }
            else if (sectionType.Equals("GUF"))
            {
                model = Instantiate(guFangPrefabs);
                model.name = "谷坊";
            }
            else if (sectionType.Equals("GUANJ"))
            {
                model = Instantiate(guanJingPrefabs);
                model.name = "管井";
            }
            else if (sectionType.Equals("JIESHLD"))
            {
                model = Instantiate(jieShuiLangDaoPrefabs);
                model.name = "截水廊道";
            }
            else if (sectionType.Equals("JIANCHJ"))
            {
                model = Instantiate(jianChaJingPrefabs);
                model.name = "检查井";
            }
            else if (sectionType.Equals("PINZHJCHJ"))
            {
                model = Instantiate(jianChaJingYuZhiPrefabs);
                model.name = "拼装检查井";
            }
            else if (sectionType.Equals("SHUIBJ"))
            {
                model = Instantiate(shuiBiaoJingPrefabs);
                model.name = "水表井";
            }
            else if (sectionType.Equals("PINZHSHBJ"))
            {
                model = Instantiate(ShuiBiaoJingYuZhiPrefabs);
                model.name = "拼装水表井";
            }
            else if (sectionType.Equals("FENSHJ"))
            {
                model = Instantiate(fenShuiJingPrefabs);
                model.name = "分水井";
            }
            else if (sectionType.Equals("PINZHFSHJ"))
            {
                model = Instantiate(fenShuiJingYuZhiPrefabs);
                model.name = "拼装分水井";
            }
            else if (sectionType.Equals("JIANYJ"))
            {
                // 减压井
                model = Instantiate(jianYaJingPrefabs);
                model.name = "减压井";
            }
            else if (sectionType.Equals("FANGKJ"))
            {
                model = Instantiate(fangKongJingPrefabs);
                model.name = "放空井";
            }
            else if (sectionType.Equals("GONGSHJ"))
            {
                model = Instantiate(gongShuiJingPrefabs);
                model.name = "供水井";
            }
            else if (sectionType.Equals("DOUP"))
            {
                model = Instantiate(douPoPrefabs);
                model.name = "陡坡";
            }
            else if (sectionType.Equals("JIANYCH"))
            {
                model = Instantiate(jianYanChiPrafabs);
                model.name = "减压池";
            }
            else if (sectionType.Equals("JJING"))
            {
                model = Instantiate(jiJingPrefabs);
                model.name = "机井";
            }
            else if (sectionType.Equals("PRXSSZHEND"))
            {
                model = Instantiate(zhenDun1Prefabs);
                model.name = "平入斜上式镇墩";
            }
            else if (sectionType.Equals("PRXXSZHEND"))
            {
                model = Instantiate(zhenDun2Prefabs);
                model.name = "平入斜下式镇墩";
            }
            else if (sectionType.Equals("PXLCSZHEND"))
            {
                model = Instantiate(zhenDun3Prefabs);
                model.name = "平行落差式镇墩";
            }
            else if (sectionType.Equals("PXCQSZHEND"))
            {
                model = Instantiate(zhenDun4Prefabs);
                model.name = "平行齿墙式镇墩";
            }
            else if (sectionType.Equals("PAIJ"))
            {
                model = Instantiate(paiJiaPrefabs);
                model.name = "排架";
            }
            else
            {
                // 未匹配成功
                Instantiate(modelDevelopePrefabs);
                return null;
            }

            // Common fields are set the same way for every matched type.
            model.ModelType = ModelType.BUILD;
            model.id = id;
            model.modelName = modelName;
            model.position = posCenter;  // posCenter 用于显示,value里的position用于定位
            model.rotation = rotation;
            model.designElevation = position_x;
            return model;

        }
    }
}
