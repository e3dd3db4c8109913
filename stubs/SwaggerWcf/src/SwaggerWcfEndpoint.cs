// Stands in for the SwaggerWcf library (not served): the endpoint ConfigDataStoreService hosts at /swagger when its SwaggerEnabled
// setting is on. It answers with a plain document that lists the REST services of the loaded assemblies by the
// base path and tags their SwaggerWcf attributes give; it describes no operations.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using SwaggerWcf.Attributes;

namespace SwaggerWcf
{
    [ServiceContract]
    public interface ISwaggerWcfEndpoint
    {
        [OperationContract]
        [WebGet(UriTemplate = "")]
        Stream GetSwaggerFile();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SwaggerWcfEndpoint : ISwaggerWcfEndpoint
    {
        public Stream GetSwaggerFile()
        {
            var services = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException partly) { return partly.Types.Where(t => t != null).ToArray(); } catch { return new Type[0]; } })
                .Select(t => new { Type = t, Path = (SwaggerWcfAttribute)Attribute.GetCustomAttribute(t, typeof(SwaggerWcfAttribute)) })
                .Where(s => s.Path != null)
                .OrderBy(s => s.Path.ServicePath);
            var json = new StringBuilder("{\"swagger\":\"2.0\",\"paths\":{");
            bool first = true;
            foreach (var service in services)
            {
                var tags = service.Type.GetInterfaces().Concat(new[] { service.Type })
                    .SelectMany(t => t.GetMethods())
                    .SelectMany(m => m.GetCustomAttributes(typeof(SwaggerWcfTagAttribute), true).Cast<SwaggerWcfTagAttribute>())
                    .Where(t => !t.HideFromSpec).Select(t => t.TagName).Distinct();
                json.Append(first ? "" : ",").Append('"').Append(service.Path.ServicePath).Append("\":{\"tags\":[")
                    .Append(string.Join(",", tags.Select(t => "\"" + t + "\""))).Append("]}");
                first = false;
            }
            json.Append("}}");
            if (WebOperationContext.Current != null)
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json";
            }
            return new MemoryStream(Encoding.UTF8.GetBytes(json.ToString()));
        }
    }
}
