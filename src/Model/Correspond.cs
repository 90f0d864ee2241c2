/*
 * Plain data holder for one attribute entry read from the model's JSON description: its reflected
 * field name, display alias and units, the owning object name and section key, the current value
 * as text, select options and flags. BaseModel creates and queries these, and CorrespondPair reads
 * and writes their Value.
 */
using System;

namespace Bim.Model
{
    public class Correspond
    {
        private long id;
        private string remark;           //注释
        private string name;              //字段、方法名
        private string alias;       //字段、方法别名
        private string unit;             //单位
        private string uiUnit;           //UI单位
        private string objName;          //物体名称
        /// <summary>
        /// Section key for plain attributes, the group's own key for group headers, and unset for
        /// attributes inside a group.
        /// </summary>
        private string key;              //物体键值
        /// <summary>
        /// Always text; CorrespondPair converts it to the field's type when writing to the model.
        /// </summary>
        private string value;            //对应该字段、方法名的值
        private string type;            //选择类型
        /// <summary>
        /// Options as '@'-separated groups of comma-separated values; only the first group is
        /// consulted when picking defaults and select indexes.
        /// </summary>
        private string select;          //选择下拉框
        private string depend;          //是否被依赖
        /// <summary>
        /// Compared against the exact text "true" by BaseModel.GetLstComponentCorresponds.
        /// </summary>
        private string revise;        //是否被修改
        private CorrespondsType correspondType;        //类型

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public string UiUnit
        {
            get { return uiUnit; }
            set { uiUnit = value; }
        }

        public string ObjName
        {
            get { return objName; }
            set { objName = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string Select
        {
            get { return select; }
            set { select = value; }
        }

        public string Depend
        {
            get { return depend; }
            set { depend = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Revise
        {
            get { return revise; }
            set { revise = value; }
        }

        public CorrespondsType CorrespondType { get => correspondType; set => correspondType = value; }
    }
}
