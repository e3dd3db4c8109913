/*
 * Declares an empty public class with no members or behavior.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
#pragma warning disable 1591

namespace ZenmeDor.UpdateDACFx.DefaultFeautureProfilesTableAdapters
{
    public class DefaultFeatureProfiles
    {
    }
}
