using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalriMex.FormObject_V2
{
    /// <summary>
    /// 控件类型
    /// </summary>
    public enum ControlType
    {
        /// <summary>
        /// 文本框
        /// </summary>
        TextField,
        /// <summary>
        /// 多行文本
        /// </summary>
        TextArea,
        /// <summary>
        /// 隐藏域
        /// </summary>
        HiddenField,
        /// <summary>
        /// 数字框
        /// </summary>
        NumberField,
        /// <summary>
        /// 金额
        /// </summary>
        MoneyField,
        /// <summary>
        /// 静态文本
        /// </summary>
        DisplayField,
        /// <summary>
        /// 日期框
        /// </summary>
        DateField,
        /// <summary>
        /// 时间框
        /// </summary>
        TimeField,
        /// <summary>
        /// 日期时间框
        /// </summary>
        DateTimeField,
        /// <summary>
        /// 选择框
        /// </summary>
        NetDropDown,
        /// <summary>
        /// 下拉框
        /// </summary>
        ComboBox,
        /// <summary>
        /// 复选框
        /// </summary>
        CheckBox,
        /// <summary>
        /// Member order gives each control its numeric value, so inserting or reordering members
        /// shifts stored numbers.
        /// </summary>
        Radio,
        /// <summary>
        /// 按钮
        /// </summary>
        Button,
        /// <summary>
        /// 操作菜单
        /// </summary>
        ContextMenuItem,
        /// <summary>
        /// 审批意见
        /// </summary>
        ApprovalOpinion,
        /// <summary>
        /// 附件
        /// </summary>
        Attachment,
    }

    /// <summary>
    /// Member names are lowercase, so ToString and name-based serialization give "left", "center"
    /// and "right".
    /// </summary>
    public enum Align
    {
        left, center, right
    }
    /// <summary>
    /// 合计类型
    /// </summary>
    public enum SumType
    {
        /// <summary>
        /// Default value, so a new item has no total unless SumType is set.
        /// </summary>
        none,
        /// <summary>
        /// 统计个数
        /// </summary>
        count,
        /// <summary>
        /// 求和
        /// </summary>
        sum,
        /// <summary>
        /// 求平均数
        /// </summary>
        average,
        /// <summary>
        /// 求最大
        /// </summary>
        max,
        /// <summary>
        /// 求最小
        /// </summary>
        min
    }

    /// <summary>
    /// 表单模板项（表单设计）
    /// </summary>
    [DataContract]
    public class FormTemplateItem
    {
        /// <summary>
        /// Backing field for ChildItems, created lazily so the getter never returns null.
        /// </summary>
        private List<FormTemplateItem> childItems;
        /// <summary>
        /// 表单项外部Id
        /// </summary>
        [DataMember]
        public string ItemFormControID { get; set; }
        /// <summary>
        /// 业务对象属性Id（数据源引用）
        /// </summary>
        [DataMember]
        public string ObjectAttrID { get; set; }
        /// <summary>
        /// 模板Id
        /// </summary>
        [DataMember]
        public string FormTemplateID { get; set; }

        /// <summary>
        /// 主键 表单项Id
        /// </summary>
        [DataMember]
        public string FormTemplateItemID { get; set; }

        /// <summary>
        /// 显示标签
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// 表单项名称
        /// </summary>
        [DataMember]
        public string ItemName { get; set; }

        /// <summary>
        /// 控件类型
        /// </summary>
        [DataMember]
        public ControlType ControlType { get; set; }
        /// <summary>
        /// Read-only text form of ControlType; it has no DataMember, so it is not part of the data
        /// contract.
        /// </summary>
        public string ControlTypeName { get { return ControlType.ToString(); } }

        /// <summary>
        /// 排序号
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }

        /// <summary>
        /// 跨列数
        /// </summary>
        [DataMember]
        public int? ColSpan { get; set; }

        /// <summary>
        /// 列宽
        /// </summary>
        [DataMember]
        public int? Width { get; set; }

        /// <summary>
        /// 缺省值
        /// </summary>
        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// 取值范围
        /// </summary>
        [DataMember]
        public string ValueRange { get; set; }

        /// <summary>
        /// 表单项公式
        /// </summary>
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// 表单组Id
        /// </summary>
        [DataMember]
        public string FormItemGroupID { get; set; }

        /// <summary>
        /// 资源类型Id
        /// </summary>
        [DataMember]
        public string ResourceTypeID { get; set; }

        /// <summary>
        /// 父列
        /// </summary>
        [DataMember]
        public string ParentColumn { get; set; }

        /// <summary>
        /// 合计类型
        /// </summary>
        [DataMember]
        public SumType SumType { get; set; }

        /// <summary>
        /// 对齐方式
        /// </summary>
        [DataMember]
        public Align Align { get; set; }

        /// <summary>
        /// Nullable, so null stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsFill { get; set; }
        /// <summary>
        /// ShouldSerialize naming pattern: XmlSerializer leaves out IsFill when it has no value.
        /// </summary>
        public bool ShouldSerializeIsFill() { return IsFill.HasValue; }
        /// <summary>
        /// 启用流程
        /// </summary>
        [DataMember]
        public bool IsWF { get; set; }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        [DataMember]
        public bool IsHide { get; set; }

        /// <summary>
        /// 是否只读
        /// </summary>
        [DataMember]
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// 是否流程数据控件
        /// </summary>
        [DataMember]
        public bool IsWFInfo { get; set; }

        /// <summary>
        /// 是否单位关联选择
        /// </summary>
        [DataMember]
        public bool IsBizOrg { get; set; }

        /// <summary>
        /// 小数精度
        /// </summary>
        [DataMember]
        public int AttrPrecision { get; set; }

        /// <summary>
        /// 小数长度
        /// </summary>
        [DataMember]
        public int AttrLength { get; set; }

        /// <summary>
        /// 子项
        /// </summary>
        [DataMember]
        public List<FormTemplateItem> ChildItems
        {
            // ChildItems has no setter, so items are appended to the list this getter creates on
            // first access.
            get {
                if (childItems == null)
                {
                    childItems = new List<FormTemplateItem>();
                }
                return childItems;
            }
        }
        /// <summary>
        /// New items span one column and are 120 wide; a deserializer that skips constructors
        /// leaves both null.
        /// </summary>
        public FormTemplateItem()
        {
            ColSpan = 1;
            Width = 120;
        }
    }
}
