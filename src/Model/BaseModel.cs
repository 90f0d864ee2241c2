/*
 * Loads a model's attribute description as JSON over HTTP and turns it into a flat list of
 * Correspond entries plus a name-keyed map of CorrespondPair objects, each linking JSON entries to
 * a reflected field of this model. The order needed is RequestModelXml first, which builds both
 * collections and sets isLoadXml, then SetModelFields or UpdateComponentCorresponds, which move
 * values between fields and entries. Query methods filter the flat list by key, object name or
 * header type for UI use. The class also places and rotates the model, deriving the angle from the
 * rotation string when no explicit angle is stored, and collects child components.
 */
using Bim.Component;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
namespace Bim.Model
{
    public abstract class BaseModel : DxfModel
    {
        /// <summary>
        /// Two comma-separated parts read as latitude then longitude by SetToPositionRotation; the
        /// value must contain a comma or indexing the second part throws.
        /// </summary>
        public string rotation = "1,0";             //附连释义
        /// <summary>
        /// Any value of 360 or more, such as this default, means no angle is known yet, so
        /// SetToPositionRotation derives one from rotation and stores it here.
        /// </summary>
        public float rotationAngle = 361;           //模型的旋转角度
        public string id;                           //模型ID
        public string modelName;                    //模型名称
        public string position;                     //坐标
        public string designElevation;              //设计高程
        public ModelType ModelType;                 //模型类型
        public List<Vector3> lstPositions = new List<Vector3>();             //坐标数据列表
        public List<MaterialObject> LstMaterials = new List<MaterialObject>();     //计算材料列表
        public List<MaterialObject> LstMats = new List<MaterialObject>();           //设计材料列表
        public List<string> lstPositionsLine = new List<string>();           //坐标数据列表（原始数据）

        public Material transparentMat;
        public List<BaseMultiComponent> lstComponents = new List<BaseMultiComponent>();
        public List<Correspond> correspondsModel;                                   //属性值对应（刚从model里取出，或存data时使用）
        public Dictionary<string, CorrespondPair> correspondsMap;                    //属性键值对（存component时使用）
        public float cost = 0f;            //模型单位成本
        public float cameraDistance = 0f;   //移动镜头的水平距离（换算为单位）

        /// <summary>
        /// Set only when RequestModelXml parsed a non-trivial response; SetModelFields refuses to
        /// run while false.
        /// </summary>
        private bool isLoadXml = false;          //是否Request到Xml

        protected BaseModel()
        {
        }

        /// <summary>
        /// Segmented walls: when the length divides exactly, the remainder segment would be empty,
        /// so the last full segment becomes the remainder instead.
        /// </summary>
        protected static void FitLastSegment(ref float number, ref float mod, float length_div)
        {
            // Worked case: number 4, mod 0 and length_div 2.5 become 3 full segments plus a 2.5
            // remainder; with number below 1 nothing changes, so no segment count goes negative.
            if (mod <= 0f && (int)number > 0)
            {
                number -= 1;
                mod = length_div;
            }
        }

        protected void Init()
        {
            // Each reference is looked up only while null, so repeated calls keep already assigned
            // components and add no second HighlightableObject while the field stays set.
            if (meshCollider == null)
            {
                meshCollider = GetComponent<MeshCollider>();
            }

            if (meshFilter == null)
            {
                meshFilter = GetComponent<MeshFilter>();
            }
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
            if (highlightableObject == null)
            {
                highlightableObject = gameObject.AddComponent<HighlightableObject>();
            }

            // Cost restarts from zero on every call.
            cost = 0;
        }

        //提取component的属性信息
        private void ParseFieldInfo()
        {
            FieldInfo[] myFieldInfo;
            // Reflection on the runtime type, so fields of the concrete subclass become candidates
            // for attribute binding by their exact field name.
            myFieldInfo = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            for (int i = 0; i < myFieldInfo.Length; i++)
            {
                // Runs after ParseJson, so a JSON entry whose name matches a field gets that field
                // attached; fields with no JSON entry become field-only pairs whose
                // IsEmptyCorrespond is true.
                if (correspondsMap.ContainsKey(myFieldInfo[i].Name))
                {
                    correspondsMap[myFieldInfo[i].Name].SetFieldInfo(myFieldInfo[i]);
                }
                else
                {
                    correspondsMap[myFieldInfo[i].Name] = new CorrespondPair(myFieldInfo[i]);
                }
            }
        }

        //解析json
        private void ParseJson(JsonData jd)
        {
            // Parallel lists: the section at index i and its CorrespondsType at index i stay
            // aligned, and sections are visited in this fixed order, which is also the order
            // entries land in correspondsModel.
            List<JsonData> lstJD = new List<JsonData>();
            List<CorrespondsType> lstType = new List<CorrespondsType>();
            JsonData jdKey = null;
            //coor
            jdKey = JsonHelper.GetValue(jd, "coor");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.coor);
            }

            //component
            jdKey = JsonHelper.GetValue(jd, "component");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.component);
            }

            //standardcomponent
            jdKey = JsonHelper.GetValue(jd, "standardcomponent");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.standardcomponent);
            }

            //hydraulics
            jdKey = JsonHelper.GetValue(jd, "hydraulics");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.hydraulics);
            }


            //dimension
            jdKey = JsonHelper.GetValue(jd, "dimension");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.dimension);
            }


            //stucture
            jdKey = JsonHelper.GetValue(jd, "structure");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.structure);
            }


            //other
            jdKey = JsonHelper.GetValue(jd, "other");
            if (jdKey != null)
            {
                lstJD.Add(jdKey);
                lstType.Add(CorrespondsType.other);
            }


            for (int i = 0; i < lstJD.Count; i++)
            {
                JsonData attribute = JsonHelper.GetValue(lstJD[i], "attribute");
                JsonData attributeGroup = JsonHelper.GetValue(lstJD[i], "attributeGroup");

                // The section's key becomes the Key of its plain attributes; objName and remark
                // read here are passed on but the attribute methods take objName and remark from
                // each entry instead.
                string key = JsonHelper.GetValueString(lstJD[i], "key");
                string objName = JsonHelper.GetValueString(lstJD[i], "objName");
                string remark = JsonHelper.GetValueString(lstJD[i], "remark");

                CorrespondsType ct = lstType[i];
                if (attribute != null)
                {
                    PasreJsonAttribute(attribute, key, objName, remark, ct);
                }

                if (attributeGroup != null)
                {
                    PasreJsonAttributeGroup(attributeGroup, key, objName, remark, ct);
                }
            }
        }

        /// <summary>
        /// Each entry becomes one Correspond appended to correspondsModel, even with an empty name;
        /// only named entries also enter correspondsMap.
        /// </summary>
        private void PasreJsonAttribute(JsonData jd, string key, string objName, string remark, CorrespondsType correspondType)
        {
            for (int i = 0; i < jd.Count; i++)
            {
                JsonData attr = jd[i];
                string pKey = JsonHelper.GetValueString(attr, "key");
                string pObjName = JsonHelper.GetValueString(attr, "objName");
                string pRemark = JsonHelper.GetValueString(attr, "remark");
                string standard = JsonHelper.GetValueString(attr, "standard");

                Correspond correspond = new Correspond();
                correspond.Alias = JsonHelper.GetValueString(attr, "alias");
                correspond.Name = JsonHelper.GetValueString(attr, "name");
                correspond.UiUnit = JsonHelper.GetValueString(attr, "uiUnit");
                correspond.Unit = JsonHelper.GetValueString(attr, "unit");
                correspond.Value = JsonHelper.GetValueString(attr, "value");
                correspond.Type = JsonHelper.GetValueString(attr, "type");
                correspond.Select = JsonHelper.GetValueString(attr, "select");
                correspond.Depend = JsonHelper.GetValueString(attr, "depend");
                correspond.Revise = JsonHelper.GetValueString(attr, "revise");
                correspond.Remark = pRemark;
                correspond.Key = key;
                correspond.ObjName = pObjName;
                correspond.CorrespondType = correspondType;
                correspondsModel.Add(correspond);

                //初始化correspondsMap
                if (!string.IsNullOrEmpty(correspond.Name))
                {
                    // Several entries can share a name; all are appended to one pair, and the
                    // pair's getters read the first one while its setters write every one.
                    if (correspondsMap.ContainsKey(correspond.Name))
                    {
                        correspondsMap[correspond.Name].SetCorrespond(correspond);
                    }
                    else
                    {
                        correspondsMap[correspond.Name] = new CorrespondPair(correspond);
                    }
                }
            }
        }

        /// <summary>
        /// Each group adds a header Correspond carrying only its own key, remark and type, with no
        /// name, so it is never in correspondsMap; its child attributes take the group's objName
        /// and leave Key unset, so GetKeyUiValue finds the header and GetLstComponentCorresponds
        /// finds the children.
        /// </summary>
        private void PasreJsonAttributeGroup(JsonData jd, string key, string objName, string remark, CorrespondsType correspondType)
        {
            for (int i = 0; i < jd.Count; i++)
            {
                JsonData attr = jd[i];
                string pKey = JsonHelper.GetValueString(attr, "key");
                string pObjName = JsonHelper.GetValueString(attr, "objName");
                string pRemark = JsonHelper.GetValueString(attr, "remark");

                Correspond correspondGroup = new Correspond();
                correspondGroup.Remark = pRemark;
                correspondGroup.Key = pKey;
                correspondGroup.CorrespondType = correspondType;
                correspondsModel.Add(correspondGroup);

                JsonData attribute = JsonHelper.GetValue(attr, "attribute");
                if (attribute != null)
                {
                    for (int j = 0; j < attribute.Count; j++)
                    {
                        JsonData attr2 = attribute[j];
                        string pRemark2 = JsonHelper.GetValueString(attr2, "remark");

                        Correspond correspond = new Correspond();
                        correspond.Alias = JsonHelper.GetValueString(attr2, "alias");
                        correspond.Name = JsonHelper.GetValueString(attr2, "name");
                        correspond.UiUnit = JsonHelper.GetValueString(attr2, "uiUnit");
                        correspond.Unit = JsonHelper.GetValueString(attr2, "unit");
                        correspond.Value = JsonHelper.GetValueString(attr2, "value");
                        correspond.Type = JsonHelper.GetValueString(attr2, "type");
                        correspond.Select = JsonHelper.GetValueString(attr2, "select");
                        correspond.Depend = JsonHelper.GetValueString(attr2, "depend");
                        correspond.Revise = JsonHelper.GetValueString(attr2, "revise");
                        correspond.Remark = pRemark2;
                        correspond.ObjName = pObjName;
                        correspond.CorrespondType = correspondType;
                        correspondsModel.Add(correspond);


                        //初始化correspondsMap
                        if (!string.IsNullOrEmpty(correspond.Name))
                        {
                            if (correspondsMap.ContainsKey(correspond.Name))
                            {
                                correspondsMap[correspond.Name].SetCorrespond(correspond);
                            }
                            else
                            {
                                correspondsMap[correspond.Name] = new CorrespondPair(correspond);
                            }
                        }
                    }
                }
            }
        }

        //获取Xml数据
        public IEnumerator RequestModelXml(string url)
        {
            UnityWebRequest www = UnityWebRequest.Get(url);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                isLoadXml = false;
                yield break;
            }
            Debug.Log(String.Format("XML id:{0} name:{1} {2}", id, gameObject.name, www.downloadHandler.text));
            //json数据可能为空
            if (www.downloadHandler.text.Length < 10)
            {
                isLoadXml = false;
                yield break;
            }
            // Both collections are rebuilt from scratch, so a second successful load replaces all
            // earlier entries and pairs.
            correspondsModel = new List<Correspond>();
            correspondsMap = new Dictionary<string, CorrespondPair>();
            JsonData jsonDatas = JsonMapper.ToObject(www.downloadHandler.text);
            //json解析
            ParseJson(jsonDatas);
            //存入FieldInfo
            ParseFieldInfo();

            isLoadXml = true;
            yield return 0;
        }

        //信息更改后，更新componet的值
        public void UpdateComponentCorresponds()
        {
            foreach (CorrespondPair pair in correspondsMap.Values)
            {
                if (!pair.IsEmptyFieldInfo && !pair.IsEmptyCorrespond)
                {
                    string value = pair.GetModelValue(this);
                    if (!string.IsNullOrEmpty(value))
                    {
                        pair.SetCorrespondValue(value);
                    }
                }
            }
        }

        //属性值来源优先级：服务器 >本地数据 >xml
        public bool SetModelFields(JsonData jsonData)
        {
            if (jsonData == null)
            {
                Debug.Log("json未得到");
                return false;
            }

            JsonData attributes = JsonHelper.GetValue(jsonData, "attributes");
            if (attributes == null)
            {
                Debug.Log("json未得到");
                return false;
            }


            // Without a successful load correspondsMap may be null or stale, so nothing is
            // applied.
            if (isLoadXml == false)
            {
                Debug.Log("xml未设置");
                return false;
            }

            foreach (CorrespondPair pair in correspondsMap.Values)
            {
                string value = null;
                bool isFind = false;
                if (attributes.ContainsKey(pair.Name))
                {
                    value = attributes[pair.Name].ToString();
                    isFind = true;
                }
                else
                {
                    isFind = false;
                }

                if (isFind && !string.IsNullOrEmpty(value))
                {
                    pair.SetModelValue(this, value);
                    pair.SetCorrespondValue(value);
                }
                else
                {
                    if (!pair.IsEmptyCorrespond)
                    {
                        if (!string.IsNullOrEmpty(pair.GetCorrespondValue()))
                        {
                            pair.SetModelValue(this, pair.GetCorrespondValue());
                        }
                        else if (!string.IsNullOrEmpty(pair.GetCorrespondSelect()))
                        {
                            //取第一个值当默认值
                            string[] lstValues = pair.GetCorrespondSelect().Split('@');
                            if (lstValues.Length > 0)
                            {
                                string[] lstValue = lstValues[0].Split(',');
                                if (lstValue.Length > 0)
                                {
                                    pair.SetModelValue(this, lstValue[0]);
                                    pair.SetCorrespondValue(lstValue[0]);
                                }
                            }
                        }
                        else
                        {
                            value = pair.GetModelValue(this);
                            if (!string.IsNullOrEmpty(value))
                            {
                                pair.SetCorrespondValue(value);
                            }
                        }
                    }
                }
            }
            return true;
        }

        //获取具体某个key值下对应数据集合
        public List<Correspond> GetKeyUiValue(string key)
        {
            List<Correspond> correspondsList = new List<Correspond>();
            for (int i = 0; i < correspondsModel.Count; i++)
            {
                if (correspondsModel[i].Key != null && correspondsModel[i].Key.Equals(key))
                {
                    correspondsList.Add(correspondsModel[i]);
                }
            }
            return correspondsList;
        }

        //获取具体某个组件数据集合
        public List<Correspond> GetLstComponentCorresponds(string name, bool checkRevise)
        {
            List<Correspond> correspondsList = new List<Correspond>();
            for (int i = 0; i < correspondsModel.Count; i++)
            {
                if (correspondsModel[i].ObjName == name)
                {
                    if (checkRevise)
                    {
                        if (correspondsModel[i].Revise == "true")
                        {
                            correspondsList.Add(correspondsModel[i]);
                        }
                    }
                    else
                    {
                        correspondsList.Add(correspondsModel[i]);
                    }
                }
            }
            return correspondsList;
        }

        /// <summary>
        /// Returns entries keyed "componentName" from one section type, which come from attributes
        /// or group headers carrying that key.
        /// </summary>
        public List<Correspond> GetHeadComponentCorresponds(CorrespondsType type)
        {
            List<Correspond> correspondsList = new List<Correspond>();
            for (int i = 0; i < correspondsModel.Count; i++)
            {
                Correspond correspond = correspondsModel[i];
                if (correspond.Key == "componentName" && correspond.CorrespondType == type)
                {
                    correspondsList.Add(correspondsModel[i]);
                }
            }
            return correspondsList;
        }

        //设置坐标、角度
        public void SetToPositionRotation(Vector3 uIPosition, float angle_x = 0)
        {
            // Linear models only move; every other type also gets a Y rotation plus the angle_x
            // offset.
            if (ModelType != ModelType.LINEARITY)
            {
                transform.localPosition = uIPosition;

                if (rotationAngle < 360)
                {
                    transform.rotation = Quaternion.Euler(0, rotationAngle + angle_x, 0);
                }
                else
                {
                    // Only parts of the split are used; the default "1,0" yields "1" and "0".
                    string latStr = rotation.Split(',')[0];  //纬
                    string lonStr = rotation.Split(',')[1];  //经

                    //将模型处理为以正东为x轴为起始的角度
                    Vector3 convert;
                    // An empty part falls back to the unit X direction, which produces an angle of
                    // zero.
                    if (latStr.Length == 0 || lonStr.Length == 0)
                    {
                        convert = new Vector3(1.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        convert = CommonUtils.LatLngConvertToTransform(latStr, "0.00", lonStr);
                    }

                    float x = convert.x;
                    float y = convert.z;
                    float inital_angle = 0.0f;
                    if (x != 0)
                    {
                        // The arctangent term of z over x, scaled by CommonUtils.DU.
                        inital_angle = Mathf.Atan(y / x) * CommonUtils.DU;

                    }

                    // The arctangent only spans one half-plane, so directions with negative x are
                    // shifted by 180: x -1, y -1 gives a positive term with y negative, so 180 is
                    // added; x -1, y 1 gives a negative term with x negative, so 180 is added as
                    // well.
                    if (inital_angle > 0)
                    {
                        if (y >= 0)
                        {
                            inital_angle = inital_angle;
                        }
                        else
                        {
                            inital_angle = 180 + inital_angle;
                        }
                    }
                    else
                    {
                        if (x >= 0)
                        {
                            inital_angle = inital_angle;
                        }
                        else
                        {
                            inital_angle = 180 + inital_angle;
                        }
                    }

                    // The derived angle is stored negated; it then falls below 360, so later calls
                    // reuse it instead of deriving it again.
                    rotationAngle = -inital_angle;

                    transform.rotation = Quaternion.Euler(0, rotationAngle + angle_x, 0);
                }
            }
            else if (ModelType == ModelType.LINEARITY)
            {
                transform.localPosition = uIPosition;
            }
        }

        //删除指向线
        public void DestroyModelLine()
        {
            // Lines of the model currently shown in the UI are kept; for any other model every
            // line object is destroyed.
            if (CommonUtils.UiDisplayModel != this)
            {
                if (GetLineObjects() == null)
                {
                    return;
                }
                List<LineObject> lstLineObject = GetLineObjects();
                for (int i = 0; i < lstLineObject.Count; i++)
                {
                    lstLineObject[i].DestroyLine();
                }
            }
        }

        //根据材质使用类似C20砼，C15砼类型获得详细某个材料的材质描述
        public string GetMatConditions(string mat, string conditions = "")
        {
            string description = "";
            if (mat == "PE" || mat == "PVC" || mat == "钢管")
            {
                description = mat + ',' + conditions + ", , ,";
            }
            else if (mat.Contains("砼"))
            {
                string sample = mat.Replace("砼", "");
                sample = sample.Replace("C", "") + "0";
                sample = "CEMENT_" + sample + "_425" + "_2";
                description = ", ," + sample + ",";
            }
            else
            {

                string sample;
                if (mat.Contains("10"))
                {
                    sample = "SAND_100_425";
                }
                else
                {
                    sample = "SAND_75_425";
                }
                description = ", ," + sample + ",";
            }
            return description;
        }

        //预留
        public virtual bool CheckCombineComponents(BaseMultiComponent component)
        {
            return true;
        }

        //返回合并后的组件
        public List<BaseMultiComponent> GetCombineComponents()
        {
            List<BaseMultiComponent> lstNewComponents = new List<BaseMultiComponent>();
            BaseMultiComponent[] lstCom = gameObject.GetComponentsInChildren<BaseMultiComponent>();
            for (int i = 0; i < lstCom.Length; i++)
            {
                if (CheckCombineComponents(lstCom[i]))
                {
                    lstNewComponents.Add(lstCom[i]);
                }
            }
            return lstNewComponents;
        }
    }
}
