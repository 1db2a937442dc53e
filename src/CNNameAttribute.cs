/*
 * Attaches a display name to a field; the constructor only stores it in name.
 */
using System;

/// <summary>
/// 编辑器中字段显示的中文名
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CNNameAttribute : Attribute
{
    public string name;

    public CNNameAttribute(string _name)
    {
        name = _name;
    }
}
