/*
 * Holds shared static state (UI references, current selection, factories, display flags) plus
 * stateless geometry helpers. The coordinate part works as a pair. SetDoublePotPosition fixes a
 * small box around one reference point, with matching local bounds, in static fields.
 * LatLngConvertToTransform then maps coordinates linearly through that box, so it must run after
 * the reference is set. The point helpers cut a polyline into three-point windows, measure a
 * segment's heading about the vertical, and fit a fillet arc whose sample points GetCornerPot
 * returns.
 */
using System;
using System.Collections.Generic;
using Bim.Component;
using Bim.Model;
using UnityEngine;
namespace Bim
{
    public class CommonUtils
    {
        public static int AMOUNT = 32; //正方形构件由几个面构成
        public static int GUANDAO_AMOUNT = 12; //圆环的数量
        public static int GANGJIN_AMOUNT = 8; //钢筋的边数
        public static float DEGREE = 0.01745329f;
        public static float DU = 57.29578f;
        /// <summary>
        /// Evaluated once at type initialization in declaration order, so DEGREE and AMOUNT must
        /// stay declared above it. With AMOUNT 32 it is 360/32 = 11.25 degrees in radians.
        /// Reassigning AMOUNT later does not update it.
        /// </summary>
        public static float ANGLE = DEGREE * (360f / AMOUNT);
        public static GameObject uiObject;
        public static bool mouseIsEnterUI;
        public static bool ModelNeedRebuild = true;
        public static bool UiNeedRebuild;
        public static UIManager UiManager;
        public static MaterialsFactory materialsFactory;
        public static MaterialsStandardFactory materialsStandardFactory;
        public static BaseModel UiDisplayModel;
        public static GameObject objSelect;
        public static GameObject objSelectBefore;
        public static string objSelectName;
        public static bool objSelectClick;

        /// <summary>
        /// Built on every read by appending a slash to the persistent data folder, so callers can
        /// append a file name directly.
        /// </summary>
        public static string RootPath
        {
            get
            {
                return Application.persistentDataPath + "/";
            }
        }
        public static string HTTP_URL = "http://203.0.113.10:8765/services/example-management/api/bim/";
        public static string HTTP_ASSET_URL = "http://203.0.113.10:9005/content/bimClient/";
        public static DisplayStatusEnum displayStatysEnum = DisplayStatusEnum.MODEL;
        public static ModelType modelType;
        public static bool latLngPositionIsSet = false;
        public static bool forceDisplayLine = false;
        public static DynamicScreenControler dynamicScreen = null;
        public static WebGLMessage webMessage = null;
        public static BuildInMesh buildMesh = null;

        public static BooleanControl booleanControl = null;
        public static VolumeCompute volumeCompute = null;
        public static Terrain.TerrainControl terrainControl = null;
        public static float metalDensity = 7850;//金属密度

        #region 计算进度条
        /// <summary>
        /// Maps progress p (0..1) of step step (1-based) out of total steps onto overall 0..1,
        /// e.g. p 0.5 of step 2 of 4 gives 0.375. total of zero gives infinity or NaN.
        /// </summary>
        public static float ProgressFunc(float p, int step, int total)
        {
            return (1f / total) * (p + step - 1);
        }
        #endregion



        #region 判断两个浮点型数据是否相等

        //判断两个浮点型数据是否相等
        public static bool FloatCompare(float value1, float value2)
        {
            // Absolute tolerance with a strict comparison: 1.0 and 1.0009 match, while 1.0 and
            // 1.001 may not because of float rounding.
            if (Mathf.Abs(value1 - value2) < 0.001f)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 初始化经纬度坐标
        //直接使用经纬度进行还原

        private static double leftTopPosX;
        private static double leftTopPosY;

        private static double rightDownPosX;
        private static double rightDownPosY;


        private static double leftTopLngLatX;
        private static double leftTopLngLatY;

        private static double rightDownLngLatX;
        private static double rightDownLngLatY;
        /// <summary>
        /// Both strings are parsed with the invariant culture, so a dot is the decimal separator
        /// whatever the device locale.
        /// </summary>
        public static void SetDoublePotPosition(string lng, string lat)
        {
            SetDoublePotPosition(Convert.ToDouble(lng, System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(lat, System.Globalization.CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Fills the four geographic and four local bounds that LatLngConvertToTransform reads,
        /// then sets latLngPositionIsSet. The longitude half-width is a power of ten chosen from
        /// num. The latitude half-width and the local z half-extent are fixed.
        /// </summary>
        public static void SetDoublePotPosition(double lng, double lat)
        {
            double _lng = lng;
            double _lat = lat;

            double dx = 110950;
            double num = dx * Math.Cos(_lat * DEGREE);

            double realLongLength = 0.1f;
            // Starting at 0.1, divides by ten until (int)(realLongLength * num) lies between 1 and
            // 8. Example: num 50000 gives 5000, 500, 50 and then 5 at 0.0001, which stops the
            // loop. If all ten tries fail, the last reduced value is kept.
            for (int i = 0; i < 10; i++)
            {
                int size = (int)(realLongLength * num);
                if (size > 0 && size < 9)
                {
                    break;
                }
                else
                {
                    realLongLength = realLongLength * 0.1f;
                }
            }

            double realLatLength = 0.000009999999747378752;
            leftTopLngLatX = _lng - realLongLength;
            leftTopLngLatY = _lat + realLatLength;

            rightDownLngLatX = _lng + realLongLength;
            rightDownLngLatY = _lat - realLatLength;


            // The x half-extent is num times the longitude half-width, so one degree of longitude
            // always spans num local x units.
            num *= realLongLength;

            leftTopPosX = -num;
            leftTopPosY = 1.1100000143051147;

            rightDownPosX = num;
            rightDownPosY = -1.1100000143051147;

            latLngPositionIsSet = true;
        }
        #endregion
        #region 经纬海拔坐标转换
        public static Vector3 LatLngConvertToTransform(string lng, string ele, string lat)
        {
            return LatLngConvertToTransform(Convert.ToDouble(lng, System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(ele, System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(lat, System.Globalization.CultureInfo.InvariantCulture));
        }
        public static Vector3 LatLngConvertToTransform(double lng, double ele, double lat)
        {
            double _tempX;
            double _tempZ;
            LatLngConvertToTransform(lng, lat, out _tempX, out _tempZ);
            Vector3 transform = new Vector3((float)_tempX, (float)ele, (float)_tempZ);
            return transform;
        }
        /// <summary>
        /// Linear interpolation. Longitude is measured from the left edge onto the x range, and
        /// latitude is measured from the bottom edge onto the z range. The reference longitude and
        /// latitude themselves land at x = 0 and z = 0.
        /// </summary>
        public static void LatLngConvertToTransform(double lng, double lat, out double _tempX, out double _tempZ)
        {
            double JD = lng;
            double WD = lat;

            double jd_length = rightDownLngLatX - leftTopLngLatX;
            double wd_length = rightDownLngLatY - leftTopLngLatY;
            double pos_z_length = rightDownPosY - leftTopPosY;
            double pos_x_length = rightDownPosX - leftTopPosX;
            double jd_detail = JD - leftTopLngLatX;
            double wd_detail = WD - rightDownLngLatY;

            _tempX = jd_detail * pos_x_length / jd_length + leftTopPosX;
            _tempZ = wd_detail * pos_z_length / wd_length + rightDownPosY;
            // Before SetDoublePotPosition runs, every bound is zero, so both divisions are 0/0.
            // NaN is replaced by 0, which puts such points at the origin.
            if (double.IsNaN(_tempX))
            {
                _tempX = 0;
            }
            if (double.IsNaN(_tempZ))
            {
                _tempZ = 0;
            }
        }
        #endregion
        #region 点集处理算法
        //线条切割补偿运算
        public static List<List<Vector3>> OffsetLstV3Position(List<Vector3> lstPositions, bool offset = true)
        {
            List<List<Vector3>> lstLstPositions = new List<List<Vector3>>();
            List<Vector3> lstNewPositions = new List<Vector3>();
            for (int i = 0; i < lstPositions.Count; i++)
            {
                if (offset)
                {
                    lstNewPositions.Add(lstPositions[i] - lstPositions[0]);
                }
                else
                {
                    lstNewPositions.Add(lstPositions[i]);
                }

                if (i >= 2)
                {
                    List<Vector3> midList = new List<Vector3>();
                    midList.Add(lstNewPositions[i - 2]);
                    midList.Add(lstNewPositions[i - 1]);
                    midList.Add(lstNewPositions[i]);
                    lstLstPositions.Add(midList);
                }
                if (lstPositions.Count == 2 && i == 1)
                {
                    List<Vector3> midList = new List<Vector3>();
                    Vector3 pos1 = lstNewPositions[i - 1];
                    Vector3 pos2 = lstNewPositions[i];

                    midList.Add(pos1);
                    midList.Add((pos1 + pos2) * 0.5f);
                    midList.Add(pos2);
                    lstLstPositions.Add(midList);
                }
            }
            return lstLstPositions;
        }
        //获取两个线条之间的夹角
        public static float GetLineAngle(Vector3 positionStart, Vector3 positionEnd)
        {
            Vector3 slopeVec = positionEnd - positionStart;
            slopeVec = Vector3.ProjectOnPlane(slopeVec, Vector3.up);
            float rotateAngle = Vector3.Angle(Vector3.right, slopeVec);
            if (slopeVec.z < 0)
            {
                rotateAngle = -rotateAngle;
            }
            return rotateAngle;
        }
        //线条射线旋转
        public static Vector3 linearTransformation(float angle, Vector3 position)
        {
            Vector3 outputPosition;
            // Rotating about up by GetLineAngle's
            // result turns that direction back onto +X.
            outputPosition = Quaternion.AngleAxis(angle, Vector3.up) * position;
            return outputPosition;
        }
        #endregion
        /// <summary>
        /// Fits a fillet of the given radius at positionMiddle. The tangent points lie radius /
        /// tan(half angle) along each leg, and the centre lies radius / sin(half angle) along the
        /// bisector. For a 90-degree corner with radius 1, the tangent points are 1 from the corner
        /// and the centre about 1.414 away. Legs more than 170 degrees apart return null.
        /// </summary>
        public static CornerBase GetCircleCornerParameter(Vector3 positionStart, Vector3 positionMiddle, Vector3 positionEnd, float radius)
        {
            Vector3 VECStart, VECEnd, SVec, SPot, MidPot, E;
            float angle, angle2;
            CornerBase cornerBase = null;
            VECStart = positionStart - positionMiddle;
            VECEnd = positionEnd - positionMiddle;
            angle = Vector3.Angle(VECStart, VECEnd);
            if (angle > 170)
            {
                return cornerBase;
            }
            VECStart = Vector3.Normalize(VECStart);
            VECEnd = Vector3.Normalize(VECEnd);
            SVec = Vector3.Normalize(VECStart + VECEnd);
            angle2 = (angle / 2) * Mathf.Deg2Rad;
            float AddLength = radius / Mathf.Tan(angle2);
            float AddLendth2 = radius / Mathf.Sin(angle2);
            SPot = VECStart * AddLength + positionMiddle;
            E = VECEnd * AddLength + positionMiddle;
            MidPot = SVec * AddLendth2 + positionMiddle;

            cornerBase = new CornerBase()
            {
                PosPot = MidPot,
                PositionStart = SPot,
                PositionEnd = E,
                Radius = radius
            };
            return cornerBase;
        }

        /// <summary>
        /// 获取到对应步长的拟合柱状点
        /// </summary>
        /// <param name="cornerBase"></param>
        /// <returns></returns>
        public static List<Vector3> GetCornerPot(CornerBase cornerBase)
        {
            List<Vector3> resultLstPos = new List<Vector3>();
            Vector3 vec1 = cornerBase.PositionStart - cornerBase.PosPot;
            Vector3 vec2 = cornerBase.PositionEnd - cornerBase.PosPot;
            float angle = Vector3.Angle(vec1, vec2);
            // Rotating about the cross product turns vec1 toward vec2, so the samples run from
            // start to end along the arc of at most 180 degrees.
            Vector3 axis = Vector3.Cross(vec1, vec2);

            resultLstPos.Add(cornerBase.PosPot);
            resultLstPos.Add(cornerBase.PositionStart);
            int count = 8;
            for (int i = 1; i < count; i++)
            {
                Quaternion qua = Quaternion.AngleAxis(i * (angle / (float)count), axis);
                resultLstPos.Add(qua * vec1 + cornerBase.PosPot);
            }
            resultLstPos.Add(cornerBase.PositionEnd);
            return resultLstPos;
        }
    }
}
