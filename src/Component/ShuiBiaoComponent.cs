/*
 * Builds a water meter model around a horizontal pipe. A pipe size, capped at 200, goes to
 * GuanDaoFactroy.ShuiBiaoParFactroy, and the named values it returns are read into fields and
 * scaled to meters. These sizes drive the child parts: body cone, inlet and outlet pipes,
 * hexagonal joints, dial face with frame bars, dial disk and bottom dome. The children are merged
 * by DoCombine, the object is moved to the requested position, and the child objects are
 * destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Bim.Component
{
    public class ShuiBiaoComponent : BaseMultiComponent
    {
        /// <summary>
        /// Pipe size in the factory's units. Generate caps it at 200 and writes the cap back here,
        /// so the default 600 becomes 200 and the pipe radius 0.1.
        /// </summary>
        public int diameter = 600;//管道直径
        /// <summary>
        /// Fields starting with a capital letter keep the raw factory values; the lowercase fields
        /// below hold the same sizes divided down to meters in Generate.
        /// </summary>
        private float Length_shuiBiao;
        private float High_shuiBiao;
        private float radius;//管道半径

        private float Thickness_jieKou;
        private float Edge_jieKou;
        private float Thickness_guanBi;
        private float radius_biao;//水表半径

        public float length_shuiBiao;//管长
        private float thickness_jieKou; //接口厚度 
        private float thickness_guanBi;//管壁厚度
        private float edge_jieKou; //接口倒角

        public float high_shuiBiao;//水表高度
        private float tmp_position;

        [Header("蓝色")]
        public Material mat1;
        [Header("黄色")]
        public Material mat2;
        [Header("表面")]
        public Material mat3;

        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();
        List<GuanDaoFactroy.GuanDaoPar> parmeter;
        /// <summary>
        /// Returns the Value of the entry whose Name equals name. The match from Find is located
        /// again with IndexOf, and any index outside the list yields 0, so a missing parameter
        /// becomes a zero size.
        /// </summary>
        private float GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter, string name)
        {
            var index = parmeter.IndexOf(parmeter.Find(par => par.Name == name));
            if (index < 0 || index >= parmeter.Count)
            {
                return 0;
            }
            else
            {
                return parmeter[index].Value;
            }
        }
        /// <summary>
        /// Copies the factory values this model uses into the raw fields. The meter face radius is
        /// halved and divided by 1000 here, e.g. a diameter_shuiBiao of 160 gives 0.08.
        /// </summary>
        private void GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter)
        {
            Thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            Length_shuiBiao = GetValue(parmeter, "length_shuiBiao");
            Edge_jieKou = GetValue(parmeter, "DN_edge");
            High_shuiBiao = GetValue(parmeter, "high_shuiBiao");
            Thickness_guanBi = GetValue(parmeter, "thickness_guanBi");
            radius_biao = GetValue(parmeter, "diameter_shuiBiao") / 2000;//水表半径

        }

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            base.Init();
            if (diameter >= 200)
                diameter = 200;
            parmeter = new List<GuanDaoFactroy.GuanDaoPar>();
            parmeter = guanDaoFactory.ShuiBiaoParFactroy(diameter);
            GetValue(parmeter);
            length_shuiBiao = Length_shuiBiao / 1000;//水表管长
            thickness_jieKou = Thickness_jieKou / 1000;//水表管接口厚度
            edge_jieKou = Edge_jieKou / 2000;
            high_shuiBiao = High_shuiBiao / 1000;       //水表高度
            // Wall thickness is half the difference between the factory value and the pipe size,
            // in meters: a value of 220 with diameter 200 gives 0.01.
            thickness_guanBi = (Thickness_guanBi - diameter) / 2000;
            radius = diameter / 2000f;

            #region
            // Main body: a cone shell whose radii are fractions of the meter radius and whose
            // heights are fractions of the meter height, placed at three quarters of that height.
            GameObject obj1 = new GameObject();
            ZhuiTongComponent cone = obj1.AddComponent<ZhuiTongComponent>();
            obj1.transform.SetParent(transform);
            obj1.name = "mat1";
            cone.material = mat1;
            cone.radiusTop_N = cone.radiusBottom_N = radius_biao * 0.8f;
            cone.radiusTop_W = cone.radiusBottom_W = radius_biao * 0.85f;
            cone.high = high_shuiBiao * 0.45f;
            cone.radiusBottom1_N = cone.radiusBottom2_N = 0;
            cone.radiusBottom1_W = cone.radiusBottom2_W = radius_biao * 0.9f;
            cone.highBottom1 = high_shuiBiao * 0.06f;
            cone.highBottom2 = high_shuiBiao * 0.45f;
            cone.Generate(new Vector3(0, high_shuiBiao * 0.75f, 0));

            // Each of the five passes builds one part: 0 and 1 the inlet and outlet pipes, 2 and 3
            // the joints, 4 the dial face and its frame.
            for (int i = 0; i < 5; i++)
            {
                //进出水管部分
                if (i == 0 || i == 1)
                {
                    GameObject objMat = new GameObject();
                    YuanZhuComponent yuanzhu = objMat.AddComponent<YuanZhuComponent>();
                    objMat.transform.SetParent(transform);
                    objMat.name = "mat1";
                    yuanzhu.material = mat1;
                    yuanzhu.high = length_shuiBiao / 2;
                    // Inner radius adds a fifth of the wall thickness to the pipe radius, and the
                    // outer radius is 1.8 times that. Each half-length pipe is turned onto x, one
                    // each way, then squeezed to 0.75 in x.
                    yuanzhu.radius1 = radius + thickness_guanBi * 0.2f;
                    yuanzhu.radius = yuanzhu.radius1 * 1.8f;
                    yuanzhu.Generate(new Vector3(0, 0, 0));
                    yuanzhu.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    if (i == 1)
                    {
                        yuanzhu.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                    yuanzhu.transform.localScale = new Vector3(0.75f, 1f, 1f);
                }

                //管接口部分
                else if (i == 2 || i == 3)
                {
                    GameObject objMat = new GameObject();
                    YuanZhuComponent yuanzhu = objMat.AddComponent<YuanZhuComponent>();
                    // Six points give a hexagonal joint, twice the pipe radius across and 1.1
                    // times the joint thickness long, centered half a joint beyond each pipe end.
                    yuanzhu.number_pot = 6;
                    objMat.transform.SetParent(transform);
                    objMat.name = "mat2";
                    yuanzhu.material = mat2;
                    yuanzhu.high = thickness_jieKou * 1.1f;
                    yuanzhu.radius1 = yuanzhu.radius = radius * 2;
                    yuanzhu.Generate(new Vector3(-length_shuiBiao / 2 - thickness_jieKou / 2, 0, 0));
                    yuanzhu.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    // Pass 2 generates the same component a second time, at the positive end with
                    // the opposite rotation; pass 3 keeps the negative end.
                    if (i == 2)
                    {
                        yuanzhu.Generate(new Vector3(length_shuiBiao / 2 + thickness_jieKou / 2, 0, 0));
                        yuanzhu.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    }
                }

                //表面
                else if (i == 4)
                {
                    GameObject objMat = new GameObject();
                    YuanZhuComponent yuanzhu = objMat.AddComponent<YuanZhuComponent>();
                    objMat.transform.SetParent(transform);
                    objMat.name = "mat2";
                    yuanzhu.material = mat2;
                    yuanzhu.high = high_shuiBiao * 0.25f;
                    yuanzhu.radius1 = yuanzhu.radius = radius_biao * 0.9f;
                    yuanzhu.Generate(new Vector3(0, high_shuiBiao * 0.74f, 0));
                    yuanzhu.transform.localScale = new Vector3(1f, -1f, 1f);
                    //边框
                    for (int j = 0; j < 2; j++)
                    {
                        GameObject objYellow = new GameObject();
                        DuoBianTiXingTaiComponent duo = objYellow.AddComponent<DuoBianTiXingTaiComponent>();
                        objYellow.transform.SetParent(objMat.transform);
                        objYellow.name = "mat2";
                        duo.material = mat2;
                        duo.highMiddle = yuanzhu.high * 0.9f;
                        duo.high = yuanzhu.high * 0.1f;
                        duo.length = 0.002f;
                        duo.width = radius_biao * 1.9f;
                        duo.angle1 = duo.angle2 = 60f;
                        duo.Generate(new Vector3(0, yuanzhu.high, -duo.width / 2));
                        if (j == 1)
                        {
                            duo.Generate(new Vector3(-duo.width / 2, yuanzhu.high, 0));
                            duo.transform.localRotation = Quaternion.Euler(0, 90, 0);
                        }
                        duo.transform.localScale = new Vector3(1f, -1f, 1f);
                    }
                }
            }

            tmp_position = high_shuiBiao * 0.74f;
            // Unity's built-in cylinder is 1 unit across and 2 units tall, so this scale makes a
            // disk 1.6 meter radii across and 0.002 thick, at the face's height.
            GameObject mat = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
            mat.transform.SetParent(transform);
            mat.name = "mat3";
            mat.GetComponent<Renderer>().material = mat3;
            mat.transform.localScale = new Vector3(radius_biao * 1.6f, 0.001f, radius_biao * 1.6f);
            mat.transform.localPosition = new Vector3(0, tmp_position, 0);
            mat.transform.localRotation = Quaternion.Euler(0, 180, 0);

            // Bottom dome: a thin sphere of 0.9 meter radii below the pipe axis, flipped about x
            // and flattened to 0.3 in y.
            GameObject obj2 = new GameObject();
            YuanQiuComponent sphere1 = obj2.AddComponent<YuanQiuComponent>();
            obj2.transform.SetParent(transform);
            obj2.name = "mat1";
            sphere1.material = mat1;
            sphere1.radius = radius_biao * 0.9f;
            sphere1.thickness = 0.001f;
            sphere1.Generate(new Vector3(0, -high_shuiBiao * 0.2f, 0));
            sphere1.transform.localRotation = Quaternion.Euler(180, 0, 0);
            sphere1.transform.localScale = new Vector3(1f, 0.3f, 1f);
            #endregion
            isCombineMaterial = false;
            DoCombine();
            this.transform.localPosition = position;
            // Children are destroyed only after DoCombine has run on them. Unity's Destroy is
            // deferred to the end of the frame, so removing them while iterating the transform
            // does not disturb the loop.
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }

        }
    }
}
