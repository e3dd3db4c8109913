using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Stands in for the lost designer parts (InitializeComponent) of data managers: creates
    /// the component's connection, commands, data adapters and DataSets, all bound to the one
    /// connection, and adds the command parameters the component's code sets. The command texts
    /// themselves are lost with the designer parts.
    /// </summary>
    internal static class DesignerComponents
    {
        /// <summary>
        /// Creates every SqlConnection, SqlCommand, SqlDataAdapter and DataSet field of component
        /// that is still null. Returns the connection.
        /// </summary>
        internal static SqlConnection Create(object component)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo[] fields = component.GetType().GetFields(flags);
            SqlConnection connection = null;
            foreach (FieldInfo f in fields)
            {
                if (f.FieldType == typeof(SqlConnection))
                {
                    if (f.GetValue(component) == null) f.SetValue(component, new SqlConnection());
                    if (connection == null) connection = (SqlConnection)f.GetValue(component);
                }
            }
            if (connection == null) connection = new SqlConnection();
            foreach (FieldInfo f in fields)
            {
                if (f.GetValue(component) != null) continue;
                if (f.FieldType == typeof(SqlCommand))
                    f.SetValue(component, new SqlCommand { Connection = connection });
                else if (f.FieldType == typeof(SqlDataAdapter))
                    f.SetValue(component, new SqlDataAdapter
                    {
                        SelectCommand = new SqlCommand { Connection = connection, CommandType = CommandType.StoredProcedure },
                        InsertCommand = new SqlCommand { Connection = connection, CommandType = CommandType.StoredProcedure },
                        UpdateCommand = new SqlCommand { Connection = connection, CommandType = CommandType.StoredProcedure },
                        DeleteCommand = new SqlCommand { Connection = connection, CommandType = CommandType.StoredProcedure }
                    });
                else if (typeof(DataSet).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(component, Activator.CreateInstance(f.FieldType));
            }
            return connection;
        }

        /// <summary>Adds the named parameters (values are set by the caller).</summary>
        internal static void Parameters(SqlCommand command, params string[] names)
        {
            foreach (string name in names)
                if (!command.Parameters.Contains(name))
                    command.Parameters.Add(new SqlParameter(name, null));
        }
    }
}
