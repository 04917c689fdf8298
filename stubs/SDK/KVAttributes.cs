// Stand-in for the maker's SDK inspector attributes (KV.VisibilityWith*; the SDK can't be had): they only told the editor when to show a field, so here they only take their arguments.
using System;

// src 里有的文件没写 using KV 也直接用 [VisibilityWithBool(..)]，所以基类放在全局命名空间
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class VisibilityWithBoolAttribute : Attribute
{
    public VisibilityWithBoolAttribute(string fieldName, bool value = true)
    {
    }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class VisibilityWithEnumAttribute : Attribute
{
    public VisibilityWithEnumAttribute(string fieldName, bool show, params int[] values)
    {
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
        public VisibilityWithBoolAndEnumAttribute(string boolFieldName, bool boolValue, string enumFieldName, bool show, params int[] values)
        {
        }
    }
}
