/*
 * Attributes that mark assemblies and members with metadata. ProjectTypeAttribute,
 * UiDisplayFormatAttribute and UiLabelAttribute carry a string set in the constructor. The others
 * are bare markers whose presence alone is the signal, for example CoreAccessOnly on ICacheService
 * and IDataContext.
 */
using System;

namespace TalsaTix.Tool.Abstractions.CustomAttributes
{
    /// <summary>
    /// Only one project type can be declared per assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class ProjectTypeAttribute : Attribute
    {
        private readonly string projectType;

        public ProjectTypeAttribute(string projecttype)
        {
            projectType = projecttype;
        }
 
        public string ProjectType
        {
            get { return projectType; }
        }
    }


    /// <summary>
    /// Declares no AttributeUsage, so the .NET defaults apply: any target, one instance per target,
    /// inherited by subclasses. The same holds for every attribute below.
    /// </summary>
    public class UiDisplayFormatAttribute : Attribute
    {
        public UiDisplayFormatAttribute(string displayFormat)
        {
            this.DisplayFormat = displayFormat;
        }

        public string DisplayFormat { get; private set; }
    }

    public class UiReadOnlyAttribute : Attribute
    {
    }

    public class CoreAccessOnlyAttribute : Attribute
    {
    }

    public class UiDisplayKeyFieldAttribute : Attribute
    {
    }
    public class UiGridIgnoreFieldAttribute : Attribute
    {
    }

    public class UiFormIgnoreFieldAttribute : Attribute
    {
    }

    public class UiLabelAttribute : Attribute
    {
        private readonly string _label;

        public UiLabelAttribute(string label)
        {
            _label = label;
        }

        public string Label
        {
            get { return _label; }
        }
    }
}
