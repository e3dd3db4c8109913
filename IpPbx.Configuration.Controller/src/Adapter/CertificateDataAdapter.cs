/*
 * Looks up a stored certificate by its thumbprint through a short-lived database context. A
 * missing certificate yields an empty byte array rather than null, so callers check the length.
 * Any exception is passed to HandleException, and whatever that returns is thrown.
 */
using System.Linq;
using IpPbx.Configuration.Controller.Common;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class CertificateDataAdapter : Common.Controller
    {
        public CertificateDataAdapter()
        {
        }

        public CertificateDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public byte[] GetCertificateDataByThumbprint(string certificateThumbprint)
        {
            try
            {
                using (IpPbxContext context = CreateContext())
                {
                    Model.Certificate result =
                        context.Certificates.Where(x =>
                            x.CertificateThumbprint == certificateThumbprint).FirstOrDefault();
                    if (result != null)
                        return result.CertificateData;

                    return new byte[0];
                }
            }
            catch (System.Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
