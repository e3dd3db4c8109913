// Stands in for the SwaggerWcf library (not served): the attributes RenviLix's REST services carry to describe
// themselves in a swagger document. Declarations only: here they carry no behaviour. Written from the callers.
using System;

namespace SwaggerWcf.Attributes
{
    /// <summary>The base path of a REST service class.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SwaggerWcfAttribute : Attribute
    {
        public SwaggerWcfAttribute(string servicePath)
        {
            ServicePath = servicePath;
        }

        public string ServicePath { get; set; }
    }

    /// <summary>A header an operation expects.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class SwaggerWcfHeaderAttribute : Attribute
    {
        public SwaggerWcfHeaderAttribute()
        {
        }

        public SwaggerWcfHeaderAttribute(string name, bool required = false, string description = null, string defaultValue = null)
        {
            HeaderParameterName = name;
            Required = required;
            Description = description;
            DefaultValue = defaultValue;
        }

        public string HeaderParameterName { get; set; }

        public bool Required { get; set; }

        public string Description { get; set; }

        public string DefaultValue { get; set; }
    }

    /// <summary>The tag an operation is listed under; hidden tags are left out of the document.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class SwaggerWcfTagAttribute : Attribute
    {
        public SwaggerWcfTagAttribute(string name, bool hideFromSpec = false)
        {
            TagName = name;
            HideFromSpec = hideFromSpec;
        }

        public string TagName { get; set; }

        public bool HideFromSpec { get; set; }
    }

    /// <summary>An operation or type that the document leaves out.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class SwaggerWcfHiddenAttribute : Attribute
    {
    }

    /// <summary>The summary and description of an operation.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class SwaggerWcfPathAttribute : Attribute
    {
        public SwaggerWcfPathAttribute(string summary, string description = null)
        {
            Summary = summary;
            Description = description;
        }

        public string Summary { get; set; }

        public string Description { get; set; }
    }

    /// <summary>The type an operation returns, where its signature does not say it.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class SwaggerWcfReturnTypeAttribute : Attribute
    {
        public SwaggerWcfReturnTypeAttribute(Type returnType)
        {
            ReturnType = returnType;
        }

        public Type ReturnType { get; set; }
    }
}
