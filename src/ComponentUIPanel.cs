/*
 * Builds a property panel for the component held in the static baseMultiComponent, which must be
 * set before CreatCompontentPanel is called. A build destroys any previous panel and instantiates
 * the prefab under CommonUtils.uiObject. It then walks the component's correspondence entries: 材质
 * and 定额编号 fill the material section, and every other entry goes to SetToChiCunUI, which appends
 * rows to the size section. Rows stack through the shared posy_chiCun, and the returned heights
 * are summed to size and stack the sections.
 */
using Bim.Model;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Bim
{
    public  class ComponentUIPanel: MonoBehaviour
    {
        public static Bim.Component.BaseMultiComponent baseMultiComponent;

        /// <summary>
        /// Holds the one panel built here; each build destroys the previous value before assigning
        /// the new instance.
        /// </summary>
        static GameObject componentPanel = new GameObject();

        /// <summary>
        /// Top offset of the next row in the size section. It is reset to 25 per build and advanced
        /// 18 per row by SetToChiCunUI, so rows from successive entries continue downward.
        /// </summary>
        static float posy_chiCun;
        //销毁构件面板
        public static void DestroyComponentPanel()
        {
            if (componentPanel != null)
            {
                Destroy(componentPanel);
            }
        }
        static void ClickCloseButton()
        {
            DestroyComponentPanel();
        }


        /// <summary>
        /// 自动转化
        /// </summary>
        static float SetToChiCunUI(Correspond correspond,GameObject gameObject)
        {
            if (string.IsNullOrEmpty(correspond.UiUnit))
            {
                correspond.UiUnit = correspond.Unit;
                if (correspond.Unit == "m")
                {
                    correspond.UiUnit = "mm";
                }
            }
            float height = 0;
            string value = correspond.Value;
            string uiUnit = correspond.UiUnit;
            string remark = correspond.Remark;
            if (correspond.Unit == "m" && correspond.UiUnit == "mm")
            {
                value = ((Convert.ToSingle(value)) * 1000).ToString();
            }

            // Value is a JSON array; each element, in metres, becomes one numbered row in
            // millimetres.
            if (remark.Contains("柱高h"))
            {
                JsonData name = JsonMapper.ToObject(value);
                for (int i = 0; i < name.Count; i++)
                {
                    GameObject textTarget = (GameObject)UnityEngine.Object.Instantiate(AssetLoader.Load("Prefabs/ComponentPanelText"));
                    RectTransform textRectTarget = textTarget.GetComponent<RectTransform>();
                    textRectTarget.SetParent(gameObject.transform);
                    textRectTarget.transform.localScale = Vector3.one;
                    textRectTarget.anchoredPosition = new Vector2(0, -posy_chiCun);
                    posy_chiCun += 18;
                    height += 18;
                    string width = name[i].ToString();
                    width = ((Convert.ToSingle(width)) * 1000).ToString();
                    textTarget.transform.Find("Text").GetComponent<Text>().text = remark + (i + 1) + "：" + width + "mm";
                }

            }
            else if (remark.Contains("过滤器") || remark.Contains("井壁管") || remark.Contains("滤料") || remark.Contains("封闭物"))
            {

                // Value is a JSON array of objects with MaxLimit, MinLimit and an optional
                // NumberGuanGu. Each element yields a title row, a range row and, only when a
                // count exists, a count row: 2 or 3 rows per element.
                JsonData name = JsonMapper.ToObject(value);
                for (int i = 0; i < name.Count; i++)
                {
                    JsonData GuanJingDuanData = name[i];
                    string MaxLimit = GuanJingDuanData["MaxLimit"].ToString();
                    string MinLimit = GuanJingDuanData["MinLimit"].ToString();
                    string width = ((Convert.ToSingle(MaxLimit)) * 1000).ToString();
                    string height2 = ((Convert.ToSingle(MinLimit)) * 1000).ToString();
                    string NumberGuanGu = "";
                    // Reading the key inside try makes any failure, such as an absent key, count
                    // as no value.
                    try
                    {
                        NumberGuanGu = GuanJingDuanData["NumberGuanGu"].ToString();
                    }
                    catch (Exception)
                    {

                        NumberGuanGu = "";
                    }

                    for (int j = 0; j < 3; j++)
                    {

                        GameObject textTarget = (GameObject)UnityEngine.Object.Instantiate(AssetLoader.Load("Prefabs/ComponentPanelText"));
                        RectTransform textRectTarget2 = textTarget.GetComponent<RectTransform>();
                        textRectTarget2.SetParent(gameObject.transform);
                        textRectTarget2.transform.localScale = Vector3.one;
                        textRectTarget2.anchoredPosition = new Vector2(0, -posy_chiCun);

                        posy_chiCun += 18;
                        height += 18;
                        if (j == 0)
                        {
                            textTarget.transform.Find("Text").GetComponent<Text>().text = remark + (i + 1) + ":";
                        }
                        else if (j == 1)
                        {
                            textTarget.transform.Find("Text").GetComponent<Text>().text = width + " ~ " + height2 + "mm";
                            if (NumberGuanGu == "")
                            {
                                // Stopping after the range row skips the count row, so such an
                                // element adds 36 pixels.
                                break;
                            }
                        }
                        else
                        {
                            textTarget.transform.Find("Text").GetComponent<Text>().text = "管箍数：" + NumberGuanGu + "个";
                        }

                    }


                }
            }
            else
            {
                GameObject textTarget = (GameObject)UnityEngine.Object.Instantiate(AssetLoader.Load("Prefabs/ComponentPanelText"));
                RectTransform textRectTarget = textTarget.GetComponent<RectTransform>();
                textRectTarget.SetParent(gameObject.transform);
                textRectTarget.transform.localScale = Vector3.one;
                textRectTarget.anchoredPosition = new Vector2(0, -posy_chiCun);
                posy_chiCun += 18;
                // Exactly one row here, so assigning 18 equals adding it.
                height = 18;
                textTarget.transform.Find("Text").GetComponent<Text>().text = remark + "：" + value + uiUnit;
            }
            return height;
        }

        //展示构件属性面板
        public static void CreatCompontentPanel()
        {
            float imageheight = 0;
            float panelheight = 0;
            // Starts at 27 for the size section's title area and grows by each SetToChiCunUI
            // result.
            float sizeHeight = 27;
            posy_chiCun = 25;
            MaterialsObj materialsObj = new MaterialsObj();


            DestroyComponentPanel();
            componentPanel = (GameObject)UnityEngine.Object.Instantiate(AssetLoader.Load("Prefabs/ComponentPanel"));
            componentPanel.transform.SetParent(CommonUtils.uiObject.transform);
            componentPanel.transform.localScale = Vector3.one;
            RectTransform rectTransform = componentPanel.GetComponent<RectTransform>();
            // Anchors and pivot at (1,1) with zero offset pin the panel to the parent's top-right
            // corner.
            rectTransform.anchorMin = Vector2.one;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.pivot = Vector2.one;
            rectTransform.anchoredPosition = Vector2.zero;





            List<Correspond> lstCorrespond;

            string materialName = baseMultiComponent.name;
            string MaterialQuality = null;
            string DingeNumber = null;
            componentPanel.transform.Find("构件/TitleText").GetComponent<Text>().text = materialName + "构件";
            componentPanel.transform.Find("构件/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() => { ClickCloseButton(); });
            //材质
            GameObject materialPanel = componentPanel.transform.Find("Image/Panel/材质").gameObject;
            materialPanel.transform.Find("TitleText").GetComponent<Text>().text = "材质";
            RectTransform materialRectTransform = materialPanel.GetComponent<RectTransform>();
            //尺寸
            GameObject sizePanel = componentPanel.transform.Find("Image/Panel/尺寸").gameObject;
            sizePanel.transform.Find("TitleText").GetComponent<Text>().text = "尺寸";
            RectTransform sizeRectTransform = sizePanel.GetComponent<RectTransform>();
            //工程量
            GameObject workquantityPanel = componentPanel.transform.Find("Image/Panel/工程量").gameObject;
            workquantityPanel.transform.Find("TitleText").GetComponent<Text>().text = "工程量";
            RectTransform workquantityRectTransform = workquantityPanel.GetComponent<RectTransform>();


            // Order matters: material rows are built when 定额编号 is reached, so a 材质 entry coming
            // later leaves the material row empty, because a null string concatenates as empty. 类别
            // entries are skipped.
            lstCorrespond= baseMultiComponent.GetBaseModel().GetLstComponentCorresponds(baseMultiComponent.name, false);
            for (int i = 0; i < lstCorrespond.Count; i++)
            {
                Correspond correspond = lstCorrespond[i];
               
                if (correspond.Remark == "类别")
                {
                    continue;
                }
                else 
                if (correspond.Remark == "材质")
                {
                    MaterialQuality = correspond.Value;


                }
                else if (correspond.Remark== "定额编号")
                { 
                    DingeNumber = correspond.Value;
                    materialsObj = baseMultiComponent.materialsObj;
                    List<string> list = new List<string>();
                    list.Add("材质：" + MaterialQuality);
                    list.Add("定额编码：" + DingeNumber);
                    // Freezing and Impervious add rows only when non-null, so the material section
                    // holds two to four rows.
                    if (materialsObj.Freezing != null)
                    {
                        list.Add("抗冻标号：" + materialsObj.Freezing);
                    }
                    if (materialsObj.Impervious != null)
                    {
                        list.Add("抗渗标号：" + materialsObj.Impervious);
                    }
                    for (int j = 0; j < list.Count; j++)
                    {
                        GameObject textMaterialQuality = (GameObject)UnityEngine.Object.Instantiate(AssetLoader.Load("Prefabs/ComponentPanelText"));
                        RectTransform textRectTransform = textMaterialQuality.GetComponent<RectTransform>();
                        textRectTransform.SetParent(materialPanel.transform);
                        textRectTransform.transform.localScale = Vector3.one;
                        textRectTransform.anchoredPosition = new Vector2(0, -(22 + 18 * j));
                        textMaterialQuality.transform.Find("Text").GetComponent<Text>().text = list[j];
                        // Rows start 22 below the section top, 18 apart, plus 3 padding: four rows
                        // give 22 + 72 + 3 = 97.
                        panelheight = 22 + 18 * (j + 1) + 3;
                    }
                    materialRectTransform.sizeDelta = new Vector2(materialRectTransform.sizeDelta.x, panelheight);
                    sizeRectTransform.anchoredPosition = new Vector2(0, -panelheight - 2);
                    // Without a 定额编号 entry this stays 0, and the size section keeps its prefab
                    // position.
                    imageheight = panelheight + 2;
                    
                }
                else
                {
                    float textheight = SetToChiCunUI(correspond, sizePanel);
                    sizeHeight = sizeHeight + textheight;
                }
            }
            // Example: a material section of 97 gives imageheight 99, a size section of 27 + 90 =
            // 117 raises it to 216, and the trailing gap makes 218.
            sizeRectTransform.sizeDelta = new Vector2(sizeRectTransform.sizeDelta.x, sizeHeight);
            imageheight = sizeHeight + imageheight;
            workquantityRectTransform.anchoredPosition = new Vector2(0, -imageheight - 2);
            imageheight = imageheight + 2;
            // The section is placed below the size section but hidden; its 2-pixel gap is still
            // counted in imageheight.
            workquantityPanel.gameObject.SetActive(false);
            RectTransform rectTransformImage = componentPanel.transform.Find("Image").gameObject.GetComponent<RectTransform>();

            RectTransform rectTransformPanel = componentPanel.transform.Find("Image/Panel").gameObject.GetComponent<RectTransform>();
            rectTransformPanel.sizeDelta = new Vector2(rectTransformPanel.sizeDelta.x, imageheight);
            // The panel only shrinks. Content shorter than the prefab height resizes the Image to
            // content height and the outer panel to content plus 42, so 218 gives 260. Taller
            // content keeps the prefab size.
            if (imageheight < rectTransform.sizeDelta.y)
            {
                rectTransformImage.sizeDelta = new Vector2(rectTransformImage.sizeDelta.x, imageheight);

                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, imageheight + 42);
            }
        }
    }
}
