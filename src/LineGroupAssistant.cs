/*
 * Handles one line segment by id: fetches its attribute JSON once, and for the first segment
 * processed sets the geographic origin and generates the terrain. It then creates a BuildAssistant
 * for each coordinate that carries a buildId, turned to the angle of the adjoining segment, and
 * creates a LineAssistant that keeps checking its own model. Both kinds are registered with
 * CommonUtils.booleanControl and volumeCompute, and the segment flagged end starts combining and
 * volume computation. Unlike LineAssistant.Display, a failed or short response simply ends without
 * retry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using UnityEngine.EventSystems;

namespace Bim
{
    /// <summary>
    /// 遍历获取管段线图元
    /// </summary>
    public class LineGroupAssistant : MonoBehaviour
    {
        string uriShapeTemplete = CommonUtils.HTTP_URL + "attributes?id={0}&type=SHAPE";
  
        private string jsonText;
        /// <summary>
        /// 根据转折点转成的建筑物
        /// </summary>
        /// <param name="buildAssistantPrefabs"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEnumerator Display(BuildAssistant buildAssistantPrefabs, LineAssistant lineAssistant, string id, bool end)
        {
            //1. 通过id获取 属性 
            UnityWebRequest www = UnityWebRequest.Get(string.Format(uriShapeTemplete, id));
            yield return www.Send();

            // Nothing is created for this segment on failure; if end was set, combining and volume
            // computation are not started here.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                yield break;
            }
            Debug.Log(www.downloadHandler.text);
            //是否需要重建模型
            if (www.downloadHandler.text.Length < 10)
            {
                yield break;
            }

            JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);
            yield return DisplayModel(buildAssistantPrefabs, lineAssistant, jsonData, end);           
        }

        /// <summary>
        /// 获取控制点的position 根据控制点类型不同而不同
        /// </summary>
        /// <param name="index"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        private Vector3 GetDeteminePointPosition(int index, JsonData jsonData)
        {
            // Expects the shapeCoordinate array itself, not the whole response object.
            JsonData points = jsonData[index];
            string validCoordLng = JsonHelper.GetValueString(points, "lng");
            string validCoordLat = JsonHelper.GetValueString(points, "lat");
            string validCoordEle = JsonHelper.GetValueString(points, "ele");
            return CommonUtils.LatLngConvertToTransform(validCoordLng, validCoordEle, validCoordLat);
        }

        private IEnumerator DisplayModel(BuildAssistant buildAssistantPrefabs, LineAssistant lineAssistant, JsonData jsonData, bool end)
        {
            JsonData points = jsonData["shapeCoordinate"];
            string validCoordLng = JsonHelper.GetValueString(points[0], "lng");
            string validCoordLat = JsonHelper.GetValueString(points[0], "lat");
            // The origin and terrain are set from the first coordinate of whichever segment
            // reaches this first, and are skipped afterwards.
            if (!CommonUtils.latLngPositionIsSet)
            {
                CommonUtils.SetDoublePotPosition(validCoordLng, validCoordLat);
                CommonUtils.terrainControl.SetDoublePotPosition(validCoordLng, validCoordLat);
                CommonUtils.terrainControl.GenerateTerrain(validCoordLng, validCoordLat, CheckTerrainOffset(jsonData));
            }
            for (int i = 0; i < points.Count; i++)
            {
                //获取转折点类型
                string buildId = JsonHelper.GetValueString(points[i], "buildId");
                if (buildId != null)
                {
                    //获取管线方向
                    Vector3 position1; //当前点
                    Vector3 position2; //下一个点
                    // Point 0 takes the direction of the segment leaving it (0 to 1); any other
                    // point takes the segment arriving at it, so for i = 3 the angle runs from
                    // point 2 to point 3.
                    if (i == 0)
                    {
                        position1 = GetDeteminePointPosition(0, points);
                        position2 = GetDeteminePointPosition(1, points);
                    }
                    else
                    {
                        position1 = GetDeteminePointPosition(i - 1, points);
                        position2 = GetDeteminePointPosition(i, points);
                    }
                    float angle = CommonUtils.GetLineAngle(position1, position2);
                    BuildAssistant go = Instantiate(buildAssistantPrefabs);
                    // Registered before its Display starts, so both controllers already hold the
                    // building when it begins loading.
                    CommonUtils.booleanControl.AddBuildAssistant(go);
                    CommonUtils.volumeCompute.AddBuildAssistants(go);
                    // Started, not awaited, so buildings load alongside the line model.
                    StartCoroutine(go.Display(i, buildId, ModelType.POINTBUILD, angle));
                }
            }

            //2. 构造图元
            string id;
            try
            {
                id = jsonData["id"].ToString();
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                Debug.Log("模型id未找到");
                throw new UnityException("未找到模型");
            }
            

            LineAssistant lineAssistantNew = Instantiate(lineAssistant);
            StartCoroutine(lineAssistantNew.Display(id));
            CommonUtils.booleanControl.AddLineAssistant(lineAssistantNew);
            CommonUtils.volumeCompute.AddLineAssistant(lineAssistantNew);

            //最后一个管段，组合管线
            if (end)
            {
                CommonUtils.booleanControl.StartCombine();
                CommonUtils.volumeCompute.StartVolume();
            }
            yield return 0;
        }

        /// <summary>
        /// 检查是否需要地形偏移
        /// </summary>
        /// <returns><c>true</c>, if terrain offset was checked, <c>false</c> otherwise.</returns>
        /// <param name="jsonData">Json data.</param>
        private bool CheckTerrainOffset(JsonData jsonData)
        {
            // Returns true only when every elevation parses to exactly 0, and for an empty list; a
            // missing or unparsable "ele" throws and yields false.
            try
            {
                JsonData points = jsonData["shapeCoordinate"];
                for (int i = 0; i < points.Count; i++)
                {
                    //获取模型设计标高
                    double pointEle = double.Parse(JsonHelper.GetValueString(points[i], "ele"));
                    if (pointEle != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

}
