using System;

namespace LanvaNex.Datamanager.Extensions
{
    public static class FileCategoryExtensions
    {
        /// <summary>True for the file category of call routing scripts.</summary>
        public static bool IsCallRoutingScriptFile(this string category)
        {
            return string.Equals(category, PreDefinedFileCategory.Script.ToString(), StringComparison.Ordinal);
        }
    }
}
