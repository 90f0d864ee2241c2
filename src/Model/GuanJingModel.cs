/*
 * Builds a 3D well model as a stack of cylinder segments from a segment layout that is either
 * freshly defaulted or read back from saved JSON strings, and toggles some layers transparent by
 * camera distance. Generate first gets diameter and thickness from GuanJingFactory, then
 * SetToPartOfGuanJing fills lstGuoLvQi and lstLvLiao. The builders then run in a fixed order:
 * SetJingBiGuan and SetGuoLvQi need lstGuoLvQi, SetChengShaGuan needs its last entry, and
 * SetFengBiWu and SetLvLiao need lstLvLiao. Each builder adds paired MaterialObject entries to
 * LstMaterials and LstMats and its objects to lstComponents. LateUpdate later swaps the
 * LstMaterials entries of the 滤料 and 封闭物 layers between their own material and mat7.
 */
using Bim.Component;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{

    public class GuanJingModel : BaseModel
    {
        #region Serialize
           
        /// <summary>公称规格</summary>
        [Header("公称规格")]
        [Range(0, 20)]
        public int format = 16;

        /// <summary>井深</summary>
        [Header("井深H")]
        [Range(-1000, 1000)]
        public float depth = 120;

        /// <summary>出水量</summary>
        public float chuShuiLiang;

        /// <summary>水位最低</summary>
        public float shuiWeiZuiDi;

        /// <summary>深透比</summary>
        public float shenTouRatio;

        /// <summary>影响半径</summary>
        public float yingXiangRadius;

        /// <summary>过滤器段数</summary>
        [Header("过滤器段数")]
        [Range(0, 10)]
        public int number_guoLvQi = 3;

        /// <summary>滤料段数</summary>
        [Header("滤料段数")]
        [Range(0, 10)]        
        public int number_lvLiao = 3;

        #endregion

        #region Field

        /// <summary>
        /// Filled in Generate by GetValue, so it is 0 when the factory list has no "diameter"
        /// entry; likewise thickness.
        /// </summary>
        float diameter;//内径
        float thickness; // 井壁厚

        int number_guanGuChengSha; //沉沙管节接箍个数 
        float high_chengShaGuan; //沉沙管高

        /// <summary>
        /// Reset in Generate and summed by the three pipe builders. With the default 3 filters it
        /// is 3*2 + 0 + 2 = 8 on a first build, because the filters keep "0" collars. It becomes 14
        /// once the saved filter layout carries "2".
        /// </summary>
        int number_allGuanGu; //总管箍个数

        List<GuanJingDuan> lstJingBiGuan; //井壁管分段情况
        /// <summary>
        /// Rewritten on every build and not read back in this class, unlike guoLvQiStr and
        /// lvLiaoStr.
        /// </summary>
        string jingBiGuanStr;
        public List<GuanJingDuan> lstGuoLvQi; //过滤器分段情况
        /// <summary>
        /// JSON array of the filter segments; SetToPartOfGuanJing reloads it whenever its length
        /// equals number_guoLvQi.
        /// </summary>
        public string guoLvQiStr;
        private List<GuanJingDuan> lstFengBiWu; //封闭物分段情况
        private string fengBiWuStr;
        private GuanJingFactory GuanJingFactory = new GuanJingFactory();

        public float thickness_fengBiWu;  //封闭物模型厚度
        public List<JingBiZhiTongComponent> lstLvLiaoCeng = new List<JingBiZhiTongComponent>();  //过滤器滤料模型层

        public List<JingBiZhiTongComponent> lstFengBiCeng = new List<JingBiZhiTongComponent>();  //封闭物模型层

        public List<GuanJingDuan> lstLvLiao; //滤料分段情况
        public string lvLiaoStr;                                                            
        public float thickness_lvLiao;  //滤料模型厚度

        /// <summary>
        /// Indexes into LstMaterials, one per entry of lstLvLiaoCeng and added in the same loop
        /// step, so entry i of both lists refers to the same layer.
        /// </summary>
        private List<int> lstTouMingLvLiaoId = new List<int>();
        private List<int> lstTouMingFengBiId = new List<int>();

        [Header("井壁管")] public Material mat1;
        [Header("过滤器")] public Material mat2;
        [Header("沉沙管")] public Material mat3;
        [Header("滤料")] public Material mat4;
        [Header("封闭物")] public Material mat5;
        [Header("管箍")] public Material mat6;
        [Header("透明")] public Material mat7;

        public string code1;
        public string code2;
        public string code3;
        public string code4;
        public string code5;
        public string code6;
        public string code7;

        /// <summary>井壁管</summary>
        public JingBiZhiTongComponent jingBiPrefabs;
        /// <summary>滤料园柱体</summary>
        public JingBiZhiTongComponent lvLiao;
        /// <summary>封闭物圆柱体</summary>
        public JingBiZhiTongComponent fengBi;
        /// <summary>管箍</summary>
        public GuanGuFangComponent guanGuPrefabs;

        List<GuanJingFactory.GuanJingPar> parmeter_jingBiGuan;
        List<GuanJingFactory.GuanJingPar> parmeter_guoLvQi;

        /// <summary>模型生成完成</summary>
        private bool complete;

        /// <summary>
        /// Set to true by LateUpdate on its first frame outside the component view; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool matIsChangeFlag;

        /// <summary>
        /// Find returns the first entry whose Name matches, and IndexOf maps it back to a position.
        /// A negative position yields 0, so a missing parameter gives 0 instead of throwing.
        /// </summary>
        private float GetValue(List<GuanJingFactory.GuanJingPar> parmeter, string name)
        {
            var indexof = parmeter.IndexOf(parmeter.Find(a => a.Name == name));

            if ( indexof < 0 || indexof >= parmeter.Count )
                return 0;

            return parmeter[indexof].Value;
        }

        /// <summary>设置井壁管</summary>
        void SetJingBiGuan()
        {

            // Rebuilt on each call, so segments from an earlier Generate are not kept.
            lstJingBiGuan = new List<GuanJingDuan>();

            for ( var index = 0 ; index < lstGuoLvQi.Count ; index++ )
            {
                GuanJingDuan gjd = new GuanJingDuan();
                // The wall pipes fill the gaps above each filter. With the default filters
                // (-5,-10), (-15,-20), (-25,-30), they are (0,-5), (-10,-15) and (-20,-25).
                if ( index == 0 )
                {
                    gjd.MaxLimit = "0";
                    gjd.MinLimit = lstGuoLvQi[index].MaxLimit;
                    gjd.NumberGuanGu = "2";
                }
                else
                {
                    gjd.MaxLimit = lstGuoLvQi[index - 1].MinLimit;
                    gjd.MinLimit = lstGuoLvQi[index].MaxLimit;
                    gjd.NumberGuanGu = "2";
                }
                lstJingBiGuan.Add(gjd);

                // Each segment is a fresh prefab instance under this transform, generated with its
                // top at tmax and extending down by high.
                JingBiZhiTongComponent jingBi = Instantiate(jingBiPrefabs);
                jingBi.transform.SetParent(transform);
                jingBi.name = "井壁管";
                jingBi.material = jingBi.mat_cache = mat1; 
                jingBi.materialCode = code1;
                jingBi.lineNames = "内径,,高";
                jingBi.diameter = diameter;
                jingBi.thickness = thickness;
                float tmax = Convert.ToSingle(lstJingBiGuan[index].MaxLimit);
                float tmin = Convert.ToSingle(lstJingBiGuan[index].MinLimit);
                int n = Convert.ToInt16(lstJingBiGuan[index].NumberGuanGu);
                jingBi.high = Mathf.Abs(tmin - tmax);
                jingBi.Generate(new Vector3(0, tmax, 0));

                //管箍节个数及井壁管的高度确定管箍的位置
                float guanGuDistance = jingBi.high / (n + 1);
                // With n = 2 and a segment 5 high, guanGuDistance is 5/3 ≈ 1.67, giving collars at
                // -1.67 and -3.33 relative to jingBi.
                number_allGuanGu += n;
                for ( var i = 0 ; i < n ; i++ )
                {
                    GuanGuFangComponent guanGu = Instantiate(guanGuPrefabs);
                    guanGu.transform.SetParent(jingBi.transform);
                    guanGu.name = "管箍";
                    guanGu.material = mat6; 
                    guanGu.materialCode = code6;
                    // Widened by thickness * 2000 so the collar sits outside the pipe wall; for
                    // example diameter 300 and thickness 0.01 give 320.
                    guanGu.diameter = diameter + thickness * 2000;
                    guanGu.thickness = 0.02f;
                    guanGu.high = 0.02f;
                    guanGu.Generate(new Vector3(0, -guanGuDistance * (i + 1), 0));
                }

                // Two separate objects with the same name and material, so LateUpdate can change
                // the LstMaterials entry while the LstMats entry still holds the original.
                MaterialObject mtj = new MaterialObject();
                MaterialObject mtj1 = new MaterialObject();
                mtj.name = mtj1.name = jingBi.name;
                mtj.mat = mtj1.mat = mat1;
                LstMaterials.Add(mtj);
                LstMats.Add(mtj1);

                lstComponents.Add(jingBi);
            }

            //将列表转换成字符串  记录井壁管分段情况
            GuanJingDuan[] data = new GuanJingDuan[lstJingBiGuan.Count];
            data = lstJingBiGuan.ToArray();
            // The JSON array is kept in jingBiGuanStr.
            jingBiGuanStr = JsonMapper.ToJson(data);

        }

        /// <summary>设置过滤器</summary>
        void SetGuoLvQi()
        {
            for ( var index = 0 ; index < lstGuoLvQi.Count ; index++ )
            {
                float tmax = Convert.ToSingle(lstGuoLvQi[index].MaxLimit);
                float tmin = Convert.ToSingle(lstGuoLvQi[index].MinLimit);
                // n is read before NumberGuanGu is overwritten with "2" below. A default layout
                // holding "0" therefore gets no collars on this build, but the saved guoLvQiStr
                // carries "2" into the next one.
                int n = Convert.ToInt16(lstGuoLvQi[index].NumberGuanGu);
                JingBiZhiTongComponent guoLvQi = Instantiate(jingBiPrefabs);
                guoLvQi.transform.SetParent(transform);
                guoLvQi.name = "过滤器";
                guoLvQi.material = guoLvQi.mat_cache = mat2; 
                guoLvQi.materialCode = code2;
                guoLvQi.lineNames = "内径,,高";
                guoLvQi.diameter = diameter;
                guoLvQi.thickness = thickness;
                guoLvQi.high = Mathf.Abs(tmin - tmax);
                guoLvQi.Generate(new Vector3(0, tmax, 0));

                //过滤器的管箍均摊到所有段中
                lstGuoLvQi[index].NumberGuanGu = "2";
                // Collars are spaced evenly inside the filter, as for the wall pipes; n = 0 skips
                // the loop.
                float guanGuDistance = guoLvQi.high / (n + 1);
                number_allGuanGu += n;
                for ( var i = 0 ; i < n ; i++ )
                {
                    GuanGuFangComponent guanGu = Instantiate(guanGuPrefabs);
                    guanGu.transform.SetParent(guoLvQi.transform);
                    guanGu.name = "管箍";
                    guanGu.material = mat6; 
                    guanGu.materialCode = code6;
                    guanGu.diameter = diameter + thickness * 2000;
                    guanGu.thickness = 0.02f;
                    guanGu.high = 0.02f;
                    guanGu.Generate(new Vector3(0, -guanGuDistance * (i + 1), 0));
                }

                MaterialObject mtj = new MaterialObject();
                MaterialObject mtj1 = new MaterialObject();
                mtj.name = mtj1.name = guoLvQi.name ;
                mtj.mat = mtj1.mat = mat2;
                LstMaterials.Add(mtj);
                LstMats.Add(mtj1);

                lstComponents.Add(guoLvQi);
            }

            //将列表转换成字符串  记录过滤器分段情况
            GuanJingDuan[] data = new GuanJingDuan[lstGuoLvQi.Count];
            data = lstGuoLvQi.ToArray();
            // Saved with the overwritten "2" values, which SetToPartOfGuanJing reads back when the
            // filter count is unchanged.
            guoLvQiStr = JsonMapper.ToJson(data);

        }

        /// <summary>设置沉沙管</summary>
        void SetChengShaGuan()
        {
            // Requires lstGuoLvQi to be non-empty. Generate ensures this by returning early when
            // number_guoLvQi is 0.
            float tmin = Convert.ToSingle(lstGuoLvQi[lstGuoLvQi.Count - 1].MinLimit);

            //根据井深判断沉沙管高度
            high_chengShaGuan = Mathf.Abs(depth) - Mathf.Abs(tmin);
            // With depth 120 and the default last filter bottom at -30, the height is 120 - 30 =
            // 90. A filter reaching the full depth or beyond gives no pipe and no collars.
            if ( high_chengShaGuan <= 0 )
            {
                high_chengShaGuan = 0;
                number_guanGuChengSha = 0;

                return;
            }

            //生成沉沙管
            JingBiZhiTongComponent chenShaGuan = Instantiate(jingBiPrefabs);
            chenShaGuan.transform.SetParent(transform);
            chenShaGuan.name = "沉砂管";
            chenShaGuan.material = chenShaGuan.mat_cache = mat3; 
            chenShaGuan.materialCode = code3;
            chenShaGuan.lineNames = "内径,,高";
            chenShaGuan.diameter = diameter;
            chenShaGuan.thickness = thickness;
            chenShaGuan.high = high_chengShaGuan;
            // Placed at the filter bottom so it continues the stack downward.
            chenShaGuan.Generate(new Vector3(0, tmin, 0));

            //确定节箍个数
            number_guanGuChengSha = 2;
            // For a height of 90 this is 30, putting the collars at -30 and -60 below tmin.
            float distance = chenShaGuan.high / (number_guanGuChengSha + 1);
            number_allGuanGu += number_guanGuChengSha;
            for ( var i = 0 ; i < number_guanGuChengSha ; i++ )
            {
                GuanGuFangComponent guanGu = Instantiate(guanGuPrefabs);
                guanGu.transform.SetParent(chenShaGuan.transform);
                guanGu.name = "管箍";
                guanGu.material = mat6;
                guanGu.materialCode = code6;
                guanGu.diameter = diameter + thickness * 2000;
                guanGu.thickness = 0.02f;
                guanGu.high = 0.02f;
                guanGu.Generate(new Vector3(0, -distance * (i + 1), 0));
                //在沉沙管顶部显示一个管箍，设置为默认显示
                if ( i == 0 )
                {
                    // Only the first collar joins lstComponents; the second is still created as a
                    // child but is not registered.
                    lstComponents.Add(guanGu);
                }
            }

            MaterialObject mtj = new MaterialObject();
            MaterialObject mtj1 = new MaterialObject();
            mtj.name = mtj1.name = chenShaGuan.name;
            mtj.mat = mtj1.mat = mat3;
            LstMaterials.Add(mtj);
            LstMats.Add(mtj1);

            // The pipe itself is registered after its first collar.
            lstComponents.Add(chenShaGuan);
        }

        /// <summary>设置滤料</summary>
        void SetLvLiao()
        {
            // Layers use the segments loaded or defaulted into lstLvLiao, with no collars.
            for ( var index = 0 ; index < lstLvLiao.Count ; index++ )
            {
                // Assigns the field, so after the loop it holds the last layer created, which
                // LateUpdate checks for null. With no segments it keeps its earlier value.
                lvLiao = Instantiate(jingBiPrefabs);
                lvLiao.transform.SetParent(transform);
                lvLiao.name = "滤料";
                lvLiao.material = lvLiao.mat_cache = mat4; 
                lvLiao.materialCode = code4;
                lvLiao.lineNames = "内径,,高";
                // Uses the same widened diameter as the collars, so the layer wraps the outside of
                // the pipe.
                lvLiao.diameter = diameter + thickness * 2000;
                lvLiao.thickness = thickness_lvLiao;
                float tmax = Convert.ToSingle(lstLvLiao[index].MaxLimit);
                float tmin = Convert.ToSingle(lstLvLiao[index].MinLimit);
                lvLiao.high = Mathf.Abs(tmax - tmin);
                lvLiao.Generate(new Vector3(0, tmax, 0));
                lstLvLiaoCeng.Add(lvLiao);

                MaterialObject mtj = new MaterialObject();
                MaterialObject mtj1 = new MaterialObject();
                mtj.name = mtj1.name = lvLiao.name;
                mtj.mat = mtj1.mat = mat4;
                LstMaterials.Add(mtj);
                LstMats.Add(mtj1);

                lstComponents.Add(lvLiao);
                // LstMats.Count - 1 is the index of the entry just added. Because LstMaterials and
                // LstMats are cleared together and each gets one entry per step, the index also
                // points at this layer in LstMaterials.
                lstTouMingLvLiaoId.Add(LstMats.Count - 1);
            }

        }

        /// <summary>设置封闭物</summary>
        void SetFengBiWu()
        {

            //设置封闭物列表起点为0，终点为滤料的最高点
            lstFengBiWu = new List<GuanJingDuan>();

            // Same gap pattern as SetJingBiGuan, applied to lstLvLiao. The default layers give
            // (0,-5), (-10,-15) and (-20,-25), filling the space above each 滤料 layer.
            for ( var index = 0 ; index < lstLvLiao.Count ; index++ )
            {
                GuanJingDuan gjd = new GuanJingDuan();
                if ( index == 0 )
                {
                    gjd.MaxLimit = 0.ToString();
                    gjd.MinLimit = lstLvLiao[index].MaxLimit;
                }
                else
                {
                    gjd.MaxLimit = lstLvLiao[index - 1].MinLimit;
                    gjd.MinLimit = lstLvLiao[index].MaxLimit;
                }
                lstFengBiWu.Add(gjd);

                // This local hides the fengBi field, which therefore is not set here.
                JingBiZhiTongComponent fengBi = Instantiate(jingBiPrefabs);
                fengBi.transform.SetParent(transform);
                fengBi.name = "封闭物";
                fengBi.material = fengBi.mat_cache = mat5;
                fengBi.materialCode = code5;
                fengBi.lineNames = "内径,,高";
                fengBi.diameter = diameter + thickness * 2000;
                fengBi.thickness = thickness_fengBiWu;
                float tmax = Convert.ToSingle(lstFengBiWu[index].MaxLimit);
                float tmin = Convert.ToSingle(lstFengBiWu[index].MinLimit);
                fengBi.high = Mathf.Abs(tmax - tmin);
                fengBi.Generate(new Vector3(0, tmax, 0));
                lstFengBiCeng.Add(fengBi);

                MaterialObject mtj = new MaterialObject();
                MaterialObject mtj1 = new MaterialObject();
                mtj.name = mtj1.name = fengBi.name;
                mtj.mat = mtj1.mat = mat5;
                LstMaterials.Add(mtj);
                LstMats.Add(mtj1);

                lstComponents.Add(fengBi);
                // Recorded the same way as in SetLvLiao, so LateUpdate can reach this layer's
                // LstMaterials entry.
                lstTouMingFengBiId.Add(LstMats.Count - 1);
            }
            //将列表转换成字符串  记录封闭物分段情况
            GuanJingDuan[] data = new GuanJingDuan[lstFengBiWu.Count];
            data = lstFengBiWu.ToArray();
            fengBiWuStr = JsonMapper.ToJson(data);

        }

        /// <summary>设置过滤器及滤料的分段情况</summary>
        private void SetToPartOfGuanJing()
        {
            // Expects guoLvQiStr and lvLiaoStr to be non-null; an empty string means no layout has
            // been saved.
            int count = 0;

            //如果没有保存过过滤器分段情况或者段数和过滤器段数不等

            if ( guoLvQiStr.Length != 0 )
                count = JsonMapper.ToObject(guoLvQiStr).Count; //获取保存过过滤器的段数

            //如果没有保存过   或者对段数进行了修改  重新设置个数量和分段情况
            if ( guoLvQiStr.Length == 0 || number_guoLvQi != count )
            {
                lstGuoLvQi = new List<GuanJingDuan>();
                for ( var i = 0 ; i < number_guoLvQi ; i++ )
                {
                    GuanJingDuan duan = new GuanJingDuan();
                    // Default segments are 5 long with 5-unit gaps: i = 0 gives -5 to -10, and i =
                    // 2 gives -25 to -30.
                    duan.MaxLimit = (-(10 * i + 5)).ToString();
                    duan.MinLimit = (-(10 * i + 10)).ToString();
                    duan.NumberGuanGu = "0";
                    lstGuoLvQi.Add(duan);
                }
            }
            else //保存过且与原来的段数一致，重新转换lstGuoLvQi得到保存过的数据
            {
                lstGuoLvQi = new List<GuanJingDuan>();
                // Each array element must carry MaxLimit, MinLimit and NumberGuanGu; the values
                // are read back as strings.
                JsonData data = JsonMapper.ToObject(guoLvQiStr);
                for ( int i = 0 ; i < data.Count ; i++ )
                {
                    JsonData val = data[i];
                    GuanJingDuan duan = new GuanJingDuan();
                    duan.MaxLimit = val["MaxLimit"].ToString();
                    duan.MinLimit = val["MinLimit"].ToString();
                    duan.NumberGuanGu = val["NumberGuanGu"].ToString();
                    lstGuoLvQi.Add(duan);
                }
            }

            //如果没有保存过滤料分段情况或者段数和滤料段数不等

            if ( lvLiaoStr.Length != 0 )
                count = JsonMapper.ToObject(lvLiaoStr).Count; //获取保存过滤料的段数

            //如果没有保存过   或者对段数进行了修改  重新设置个数量和分段情况
            if ( lvLiaoStr.Length == 0 || number_lvLiao != count )
            {
                lstLvLiao = new List<GuanJingDuan>();
                for ( var i = 0 ; i < number_lvLiao ; i++ )
                {
                    GuanJingDuan duan = new GuanJingDuan();
                    duan.MaxLimit = (-(10 * i + 5)).ToString();
                    duan.MinLimit = (-(10 * i + 10)).ToString();
                    lstLvLiao.Add(duan);
                }
                // The default 滤料 layout is saved here right away, while the default filter layout
                // is saved only at the end of SetGuoLvQi.
                GuanJingDuan[] data = new GuanJingDuan[lstLvLiao.Count];
                data = lstLvLiao.ToArray();
                lvLiaoStr = JsonMapper.ToJson(data);
            }
            else //保存过且与原来的段数一致，重新转换lstLvLiao得到保存过的数据
            {
                lstLvLiao = new List<GuanJingDuan>();
                JsonData data = JsonMapper.ToObject(lvLiaoStr);
                for ( int i = 0 ; i < data.Count ; i++ )
                {
                    JsonData val = data[i];
                    GuanJingDuan duan = new GuanJingDuan();
                    duan.MaxLimit = val["MaxLimit"].ToString();
                    duan.MinLimit = val["MinLimit"].ToString();
                    lstLvLiao.Add(duan);
                }
            }
        }

        /// <summary>生成模型</summary>
        public override void Generate(Vector3 uIPosition)
        {
            // Init runs before the lists are cleared, so anything left from an earlier build is
            // dropped before new objects are added.
            Init();
            complete = false; //未完成模型生成

            // The lists are cleared together to keep LstMats and LstMaterials the same length,
            // which the stored layer indices rely on.
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            lstLvLiaoCeng.Clear();
            lstFengBiCeng.Clear();
            lstTouMingLvLiaoId.Clear();
            lstTouMingFengBiId.Clear();

            ModelType = ModelType.BUILD;

            //根据设置的材质自动传参
            parmeter_jingBiGuan = new List<GuanJingFactory.GuanJingPar>();
            // The factory output depends on format and on the name of mat1, the wall-pipe
            // material.
            parmeter_jingBiGuan = GuanJingFactory.ParFactroy(format, mat1.name);
            diameter = GetValue(parmeter_jingBiGuan, "diameter");
            thickness = GetValue(parmeter_jingBiGuan, "thickness");

            //截图无数据
            if ( number_guoLvQi == 0 || depth <= 0 )
                return;

            // Reset only after the early return, so a skipped build leaves the previous total.
            number_allGuanGu = 0;

            //首先将分段情况转换为滤料、井壁管、封闭物通用的一种格式
            SetToPartOfGuanJing();

            //生成井壁管
            SetJingBiGuan();

            //生成过滤器
            SetGuoLvQi();

            // Must follow SetGuoLvQi's list being ready, because it starts at the last filter's
            // MinLimit.
            SetChengShaGuan();

            SetFengBiWu();

            // Runs last, leaving lvLiao set. Until complete is true, LateUpdate does nothing.
            SetLvLiao();

            complete = true;


            // The camera distance below which LateUpdate draws the 滤料 and 封闭物 layers with mat7.
            cameraDistance = 30;

            //标高线
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(3, 0, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 0), "▽" + designElevation.ToString());

            //直径线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameter / 2000, 0, 0), new Vector3(diameter / 2000, 0, 0), new Vector3(0, 1, 0), "内径:" + diameter.ToString() + "mm");

            //井深线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, -depth, 0), new Vector3(-4, 0, 0), "井深H:" + depth.ToString() + "m");

            //设置位置
            SetToPositionRotation(uIPosition);
        }

        /// <summary>
        /// LateUpdate用于更新局部截面模型透视情况
        /// </summary>
        void LateUpdate()
        {
            // Skips frames before a finished build and frames where Generate returned early.
            if ( !complete || lvLiao == null )
                return;

            // Looks up ModelCamera on the main camera every frame.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if ( modelCamera == null )
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            // Outside the component view, every frame first restores the opaque materials and
            // colliders. Closeness is then re-applied, so leaving close range always reverts.
            if ( CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT )
            {
                // Restores each layer's own material and collider; mat4 and mat5 match the
                // materials the layers were built with.
                for ( var i = 0 ; i < lstLvLiaoCeng.Count ; i++ )
                {
                    LstMaterials[lstTouMingLvLiaoId[i]].mat = mat4;
                    lstLvLiaoCeng[i].GetComponent<MeshCollider>().enabled = true;
                }
                for ( var i = 0 ; i < lstFengBiCeng.Count ; i++ )
                {
                    LstMaterials[lstTouMingFengBiId[i]].mat = mat5;
                    lstFengBiCeng[i].GetComponent<MeshCollider>().enabled = true;
                }
                // matIsChangeFlag is false until the first frame outside the component view has
                // passed. On that frame the layers are only restored.
                if ( matIsChangeFlag )
                {
                    // Close range is strictly below cameraDistance; at exactly 30 the layers stay
                    // opaque.
                    if ( modelCamera.GetDistance() < cameraDistance )
                    {
                        for ( var i = 0 ; i < lstLvLiaoCeng.Count ; i++ )
                        {
                            LstMaterials[lstTouMingLvLiaoId[i]].mat = mat7;
                            lstLvLiaoCeng[i].GetComponent<MeshCollider>().enabled = false;
                        }
                        for ( var i = 0 ; i < lstFengBiCeng.Count ; i++ )
                        {
                            LstMaterials[lstTouMingFengBiId[i]].mat = mat7;
                            lstFengBiCeng[i].GetComponent<MeshCollider>().enabled = false;
                        }
                    }
                    else
                    {
                        for ( var i = 0 ; i < lstLvLiaoCeng.Count ; i++ )
                        {
                            LstMaterials[lstTouMingLvLiaoId[i]].mat = mat4;
                            lstLvLiaoCeng[i].GetComponent<MeshCollider>().enabled = true;
                        }
                        for ( var i = 0 ; i < lstFengBiCeng.Count ; i++ )
                        {
                            LstMaterials[lstTouMingFengBiId[i]].mat = mat5;
                            lstFengBiCeng[i].GetComponent<MeshCollider>().enabled = true;
                        }
                    }
                }
                // Set after the branch, so it only takes effect from the next frame on.
                matIsChangeFlag = true;
            }
            else
            {
                //局部截图中
                if ( matIsChangeFlag == true )
                {
                    // Inside the component view, the layers are forced opaque with colliders
                    // enabled on every frame once the flag has been set.
                    for ( var i = 0 ; i < lstLvLiaoCeng.Count ; i++ )
                    {
                        LstMaterials[lstTouMingLvLiaoId[i]].mat = mat4;
                        lstLvLiaoCeng[i].GetComponent<MeshCollider>().enabled = true;
                    }
                    for ( var i = 0 ; i < lstFengBiCeng.Count ; i++ )
                    {
                        LstMaterials[lstTouMingFengBiId[i]].mat = mat5;
                        lstFengBiCeng[i].GetComponent<MeshCollider>().enabled = true;
                    }
                }
            }

            // Runs every frame, including frames in the component view.
            DestroyModelLine();//销毁投影
        }
    }
    #endregion
}
