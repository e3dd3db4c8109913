/*
 * Copies matching public property values from one object onto another by reflection, plus a
 * byte-array equality helper. The copy respects objects that expose per-property null tests and
 * null setters. ApplyPropertyValues walks the destination's readable and writable properties and
 * looks each one up by name on the source. Properties with no public instance counterpart on the
 * source are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace IpPbx.Configuration.Controller.Common
{
  public static class EntityOperations
  {
    /// <summary>
    /// For each property, a source Is&lt;Name&gt;Null method returning true forces null onto the
    /// destination. Otherwise, a null source value calls the destination's Set&lt;Name&gt;Null if
    /// present, or else is written directly with any failure ignored. A non-null value is assigned,
    /// and an incompatible type throws.
    /// </summary>
    public static void ApplyPropertyValues(this object dest,
                                          object source)
    {
      if (dest == null || source == null)
      {
        throw new ArgumentException( "Null value arguments are not allowed");
      }

      Type destT = dest.GetType();
      Type sourceT = source.GetType();

      foreach (PropertyInfo propInfo in destT.GetProperties())
      {
        // Copy value if it's not an array type that's not a byte array
        if (!(propInfo.PropertyType.IsArray || propInfo.PropertyType is System.Collections.IEnumerable) ||
            propInfo.PropertyType == typeof(byte[]))
        {
          if (propInfo.CanRead && propInfo.CanWrite)
          {
            // Test for the source Is<Property>Null method
            MethodInfo mi = sourceT.GetMethod( "Is" + propInfo.Name + "Null",
                            BindingFlags.Public | BindingFlags.Instance);

            if (mi != null)
            {
              object isNull = mi.Invoke( source, null);
              // Comparing through true.Equals means a null or non-bool return is not taken as
              // null.
              if (true.Equals(isNull))
              {
                propInfo.SetValue( dest, null, null);
                continue;
              }
            }
            PropertyInfo piInfo = sourceT.GetProperty( propInfo.Name,
                            BindingFlags.Public | BindingFlags.Instance);

            if (piInfo != null)
            {
              object val = piInfo.GetValue(source, null);

              if (val == null)
              {
                // Retrieve destination Set<Property>Null method
                MethodInfo smi = destT.GetMethod("Set" + propInfo.Name + "Null",
                                BindingFlags.Public | BindingFlags.Instance);
                if (smi != null)
                  smi.Invoke(dest, null);
                else
                {
                  // Write null to the destination
                  try
                  {
                    propInfo.SetValue(dest, val, null);
                  }
                  catch (Exception)
                  {
                    // no op
                  }
                }
              }
              else
              {
                // Write the source property value to the destination
                propInfo.SetValue(dest, val, null);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Any null argument yields false, so two nulls compare as unequal. Otherwise the arrays must
    /// have equal lengths and identical bytes at every index.
    /// </summary>
    internal static bool CompareBytes(byte[] v1, byte[] v2)
    {
      if (v1 == null || v2 == null)
        return false;
      if (v1.Length != v2.Length)
        return false;

      for (int i = 0; i < v1.Length; i++)
      {
        if (v1[i] != v2[i])
          return false;
      }
      return true;
    }
  }
}
