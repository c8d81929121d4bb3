/*
 * Defines an assembly-level attribute that stores one project-type string, fixed by the
 * constructor and exposed read-only.
 */
using System;


namespace TalsaTix.ETL.Abstractions.CustomAttributes
{
    /// <summary>
    /// A second use on the same assembly fails to compile.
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
}
