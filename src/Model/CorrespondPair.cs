/*
 * Binds one attribute name to a reflected field of a BaseModel and to every JSON entry with that
 * name, either side possibly absent. GetModelValue and SetModelValue convert between the field's
 * typed value and text, while SetCorrespondValue and the getters move text in and out of the
 * entries. Reads use the first entry; writes reach all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Bim.Model
{
    public class CorrespondPair
    {
        private string name;
        private FieldInfo fieldInfo;
        /// <summary>
        /// Stays empty for pairs built from a field only, which IsEmptyCorrespond reports.
        /// </summary>
        List<Correspond> correspond = new List<Correspond>();
        public CorrespondPair(Correspond correspond)
        {
            this.correspond.Add(correspond);
            name = correspond.Name;
        }

        public CorrespondPair(FieldInfo fieldInfo)
        {
            this.fieldInfo = fieldInfo;
            name = fieldInfo.Name;
        }

        public CorrespondPair(Correspond correspond, FieldInfo fieldInfo)
        {
            name = correspond.Name;
            this.correspond.Add(correspond);
            this.fieldInfo = fieldInfo;
        }

        public void SetFieldInfo(FieldInfo fieldInfo)
        {
            this.fieldInfo = fieldInfo;
        }

        public void SetCorrespond(Correspond correspond)
        {
            this.correspond.Add(correspond);
        }

        //从model里获取component值
        public string GetModelValue(BaseModel target)
        {
            string returnValue = null;
            if (fieldInfo == null)
            {
                return returnValue;
            }

            try
            {
                object obj = fieldInfo.GetValue(target);
                if (obj != null)
                    returnValue = obj.ToString();
                else
                    returnValue = null;
            }
            catch
            {
                return returnValue;
            }

            if (!string.IsNullOrEmpty(returnValue))
            {
                //简化数据
                if (returnValue.IndexOf(" (") > -1)
                {
                    returnValue = returnValue.Substring(0, returnValue.IndexOf(" ("));
                }
                if (correspond.Count > 0)
                {
                    if (correspond[0].Remark == "材质" || correspond[0].Remark == "型号")
                    {
                        returnValue = returnValue.Split(' ')[0];
                        returnValue = returnValue.Replace("A", "");
                    }
                }
            }
            return returnValue;
        }

        //该值存入component中
        public void SetModelValue(BaseModel target, string value)
        {
            if (fieldInfo == null)
            {
                return;
            }

            if (typeof(float).IsAssignableFrom(fieldInfo.FieldType))
            {
                //强制类型转换
                try
                {
                    // Zero, including a null value that converts to zero, is ignored, so numeric
                    // fields can never be set to 0 here.
                    if (Convert.ToSingle(value) == 0)
                    {
                        return;
                    }
                    fieldInfo.SetValue(target, Convert.ToSingle(value));
                }
                catch (FormatException)
                {

                }
            }
            else if (typeof(int).IsAssignableFrom(fieldInfo.FieldType))
            {
                //强制类型转换
                try
                {
                    if (Convert.ToInt32(value) == 0)
                    {
                        return;
                    }
                    fieldInfo.SetValue(target, Convert.ToInt32(value));
                }
                catch (FormatException)
                {

                }
            }

            else if (typeof(bool).IsAssignableFrom(fieldInfo.FieldType))
            {
                //强制类型转换
                try
                {
                    fieldInfo.SetValue(target, Convert.ToBoolean(value));
                }
                catch (FormatException)
                {

                }
            }
            else if (typeof(string).IsAssignableFrom(fieldInfo.FieldType))
            {
                fieldInfo.SetValue(target, value);
            }
            //material特殊处理
            else if (typeof(Material).IsAssignableFrom(fieldInfo.FieldType))
            {
                // The material is looked up by name through CommonUtils.materialsFactory; when the
                // lookup yields null the field keeps its old material.
                Material mate = CommonUtils.materialsFactory.GetMaterial(value);
                if (mate != null)
                {
                    fieldInfo.SetValue(target, mate);
                }
            }
            else if (typeof(List<float>).IsAssignableFrom(fieldInfo.FieldType))
            {
                //List
                string[] strings = value.Split(',');
                List<float> floats = new List<float>();
                try
                {
                    for (int i = 0; i < strings.Length; i++)
                    {
                        if (Convert.ToSingle(strings[i]) != 0)
                        {
                            floats.Add(Convert.ToSingle(strings[i]));
                        }
                    }
                    fieldInfo.SetValue(target, floats);
                }
                catch
                {
                    Debug.Log("List<float>类型数据有误:" + strings);
                }
            }
        }

        //该值只链接xml中的数据
        public void SetCorrespondValue(string value)
        {
            for (int i = 0; i < correspond.Count; i++)
            {
                correspond[i].Value = value;
            }
        }

        //该值只获取xml中的数据
        public string GetCorrespondValue()
        {
            if (correspond.Count > 0)
            {
                return correspond[0].Value;
            }
            return null;
        }

        public string GetCorrespondSelect()
        {
            if (correspond.Count > 0)
            {
                return correspond[0].Select;
            }
            return null;
        }

        /// <summary>
        /// Position of the current value among the first option group, e.g. Select "a,b,c@x" with
        /// Value "b" gives 1; -1 when there is no entry, value or select, or the value is not
        /// listed.
        /// </summary>
        public int GetCorrespondSelectIndex()
        {
            if (correspond.Count <= 0)
            {
                return -1;
            }
            Correspond correspondV = correspond[0];
            if (string.IsNullOrEmpty(correspondV.Value))
            {
                return -1;
            }
            if (string.IsNullOrEmpty(correspondV.Select))
            {
                return -1;
            }
            List<string> lstSelects = correspondV.Select.Split('@')[0].Split(',').ToList();
            return lstSelects.IndexOf(correspondV.Value);
        }
        public string Name { get => name; }

        public bool IsEmptyFieldInfo { get => fieldInfo == null; }
        public bool IsEmptyCorrespond { get => correspond.Count <= 0; }
    }
}
