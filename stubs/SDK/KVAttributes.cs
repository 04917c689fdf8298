// Stand-in for the maker's SDK inspector attributes (KV.VisibilityWith*; the SDK can't be had): they only told the editor when to show a field, so here they just hold their arguments.
using System;

// src 里有的文件没写 using KV 也直接用 [VisibilityWithBool(..)]，所以基类放在全局命名空间
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class VisibilityWithBoolAttribute : Attribute
{
    public readonly string fieldName;
    public readonly bool value;

    public VisibilityWithBoolAttribute(string fieldName, bool value = true)
    {
        this.fieldName = fieldName;
        this.value = value;
    }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class VisibilityWithEnumAttribute : Attribute
{
    public readonly string fieldName;
    public readonly bool show;
    public readonly int[] values;

    public VisibilityWithEnumAttribute(string fieldName, bool show, params int[] values)
    {
        this.fieldName = fieldName;
        this.show = show;
        this.values = values;
    }
}

namespace KV
{
    // src 也写 KV.VisibilityWithBool(..)：同名类继承全局的那个
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class VisibilityWithBoolAttribute : global::VisibilityWithBoolAttribute
    {
        public VisibilityWithBoolAttribute(string fieldName, bool value = true)
            : base(fieldName, value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class VisibilityWithEnumAttribute : global::VisibilityWithEnumAttribute
    {
        public VisibilityWithEnumAttribute(string fieldName, bool show, params int[] values)
            : base(fieldName, show, values)
        {
        }
    }

    // 只有 KV.VisibilityWithBoolAndEnum(..) 这一种写法
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class VisibilityWithBoolAndEnumAttribute : Attribute
    {
        public readonly string boolFieldName;
        public readonly bool boolValue;
        public readonly string enumFieldName;
        public readonly bool show;
        public readonly int[] values;

        public VisibilityWithBoolAndEnumAttribute(string boolFieldName, bool boolValue, string enumFieldName, bool show, params int[] values)
        {
            this.boolFieldName = boolFieldName;
            this.boolValue = boolValue;
            this.enumFieldName = enumFieldName;
            this.show = show;
            this.values = values;
        }
    }
}
