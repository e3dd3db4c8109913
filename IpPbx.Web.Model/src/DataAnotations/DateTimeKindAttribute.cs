// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System;
using System.Reflection;

namespace IpPbx.Web.Model.DataAnotations
{
    /// <summary>
    /// Marks a DateTime property whose stored value has a known kind (the database keeps none). The
    /// data contexts call Apply on every materialized entity so the values come back with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DateTimeKindAttribute : Attribute
    {
        public DateTimeKindAttribute(DateTimeKind kind)
        {
            Kind = kind;
        }

        public DateTimeKind Kind { get; }

        /// <summary>
        /// Sets the kind of every DateTime and DateTime? property of the entity that carries the
        /// attribute. Null values and null entities are left alone.
        /// </summary>
        public static void Apply(object entity)
        {
            if (entity == null)
            {
                return;
            }

            foreach (var property in entity.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.PropertyType != typeof(DateTime) && property.PropertyType != typeof(DateTime?))
                {
                    continue;
                }

                var attribute = property.GetCustomAttribute<DateTimeKindAttribute>();
                if (attribute == null || !property.CanWrite)
                {
                    continue;
                }

                var value = (DateTime?)property.GetValue(entity);
                if (value.HasValue)
                {
                    property.SetValue(entity, DateTime.SpecifyKind(value.Value, attribute.Kind));
                }
            }
        }
    }
}
