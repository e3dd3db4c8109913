using System;
using System.Linq;
using System.Reflection;

namespace RenviLix.ChangeManagement.Detection
{
    public class Helper
    {
        /// <summary>
        /// Copies every readable and writable property of dest from the same-named public property
        /// of source, honouring typed DataRow "IsXNull" methods; throws ArgumentException when
        /// either argument is null.
        /// </summary>
        public static void ApplyPropertyValues(object dest, object source)
        {
            if (dest == null || source == null)
                throw new ArgumentException("Null value arguments are not allowed");

            Type type = dest.GetType();
            Type dataRowType = source.GetType();

            foreach (var destProperty in type.GetProperties())
            {
                // skip binary values
                if (destProperty.PropertyType.Equals(typeof(System.Data.Linq.Binary)))
                    continue;

                // skip array collections except byte[]
                if ((destProperty.PropertyType.IsArray || destProperty.PropertyType is System.Collections.IEnumerable) && 
                    destProperty.PropertyType != typeof(byte[]))
                    continue;

                // not readable nor writable (ignored for compatibility with previous behavior)
                if (!destProperty.CanRead || !destProperty.CanWrite) continue;

                // Typed DataRow getters throw on a DBNull column, so the IsXNull check must come
                // before reading the property.
                MethodInfo sourceIsPropertyNull = dataRowType.GetMethod("Is" + destProperty.Name + "Null", BindingFlags.Public | BindingFlags.Instance);
                if (sourceIsPropertyNull != null)
                {
                    object isPropertyNull = sourceIsPropertyNull.Invoke(source, null);
                    if(true.Equals(isPropertyNull))
                    {
                        // when the source is marked as null, clear the destination property
                        destProperty.SetValue(dest, null, null);

                        // and continue to the next 
                        continue;
                    }
                }

                // finally
                // get the source property
                // and if not found then continue to next
                PropertyInfo sourceProperty = dataRowType.GetProperty(destProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                // Properties with no same-named source member keep their current value.
                if (sourceProperty == null) continue;

                // get value from source property
                var value = sourceProperty.GetValue(source, null);
                // A null value goes through the destination's "SetXNull" method when one exists;
                // otherwise setting null is attempted and a failure, such as on a non-nullable
                // value type, is swallowed so the old value remains.
                if (value == null)
                {
                    // most likely it is a nullable value which is null
                    MethodInfo destIsPropertyNullable =
                        type.GetMethod("Set" + destProperty.Name + "Null", BindingFlags.Public | BindingFlags.Instance);
                    if (destIsPropertyNullable != null)
                    {
                        destIsPropertyNullable.Invoke(dest, null);
                    }
                    else
                    {
                        try
                        {
                            destProperty.SetValue(dest, value, null);
                        }
                        catch (Exception) { }
                    }
                }
                else
                {
                    // and set the new value
                    destProperty.SetValue(dest, value, null);
                }
            }
        }

        /// <summary>
        /// Returns false when either array is null, so two null arrays are not equal.
        /// </summary>
        internal static bool CompareBytes(byte[] v1, byte[] v2)
        {
            if (v1 == null || v2 == null) return false;

            if (v1.Length != v2.Length) return false; ;

            for (int i = 0; i < v1.Length; i++)
            {
                if (v1[i] != v2[i]) return false;
            }

            return true;
        }
    }
}
