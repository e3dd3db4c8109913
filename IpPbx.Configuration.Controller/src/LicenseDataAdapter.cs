/*
 * Persists licensing data as rows in the LicenseData table, with one logical row per
 * LicenseDataType. Each setter opens a fresh context, updates the first row of its type or adds a
 * new one, then saves. Each getter reads the first value of its type and turns it back into the
 * model it needs. Activation documents are written through Protect and read through Unprotect,
 * license documents are stored as given and parsed from XML, and reseller info goes through JSON.
 * Failures are passed to HandleException and rethrown, except in GetActivationDocument, which
 * returns null instead.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using Newtonsoft.Json;
using LicenseDataType = IpPbx.Configuration.Controller.Model.LicenseDataType;

namespace IpPbx.Configuration.Controller
{
    /// <summary>
    /// Adapter built on Common.Controller, from which it takes CreateContext and HandleException;
    /// it holds no fields of its own, so calls share nothing but the stored connection string and
    /// the database.
    /// </summary>
    public class LicenseDataAdapter: Common.Controller
    {
        /// <summary>
        /// Runs only the base parameterless constructor and does no setup of its own.
        /// </summary>
        public LicenseDataAdapter()
        {

        }


        // Constructor that connects to IpPbxContext
        public LicenseDataAdapter(string connectionString)
            : base(connectionString)
        {
            // Assigns ConnectionString again after the base constructor has received the same
            // value, so the property holds the given string whatever the base does with it.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Sets activation key
        /// </summary>
        /// <param name="activationKey">Activation key</param>
        public void SetActivationKey(string activationKey)
        {
            try
            {
                // Each call opens and disposes its own context, so nothing is cached between calls
                // and each save covers only this call's change.
                using (var db = CreateContext())
                {
                    // Only the first matching row is looked at; if several ActivationKey rows
                    // exist, the others keep their old values. The key is stored as given, without
                    // Protect.
                    var activationKeyEntry = db.LicenseData.FirstOrDefault(x => x.LicenseDataType == LicenseDataType.ActivationKey);
                    if (activationKeyEntry != null)
                    {
                        // The entity is tracked by the context, so assigning the value is enough
                        // for SaveChanges to write an update.
                        activationKeyEntry.LicenseDataValue = activationKey;
                    }
                    else
                    {
                        db.LicenseData.Add(
                            new Model.LicenseData
                            {
                                LicenseDataType = LicenseDataType.ActivationKey,
                                LicenseDataValue = activationKey
                            });
                    }

                    // Nothing reaches the database before this call, whether the branch above
                    // updated a row or added one.
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from SaveChanges, is handed to HandleException, and
                // the exception it returns is what gets thrown.
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns activation key
        /// </summary>
        /// <returns>Activation key</returns>
        public string GetActivationKey()
        {
            try
            {
                using (var db = CreateContext())
                {
                    // Projects only the value column; returns null when no ActivationKey row
                    // exists.
                    var activationKey = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.ActivationKey).Select(x => x.LicenseDataValue).FirstOrDefault();
                    return activationKey;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets activation document
        /// </summary>
        /// <param name="activationDocument">Activation document</param>
        /// <param name="password">Password to private key</param>
        public void SetActivationDocument(string activationDocument, string password)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var activationDocumentEntry = db.LicenseData.FirstOrDefault(x => x.LicenseDataType == LicenseDataType.ActivationDocument);
                    if (activationDocumentEntry != null)
                    {
                        // The document is stored in its Protect form, so readers must pass it
                        // through Unprotect, as GetActivationDocument does.
                        activationDocumentEntry.LicenseDataValue = activationDocument.Protect();
                    }
                    else
                    {
                        Model.LicenseData activationDocumentRecord = new Model.LicenseData
                        {
                            LicenseDataType = LicenseDataType.ActivationDocument,
                            LicenseDataValue = activationDocument.Protect()
                        };

                        db.LicenseData.Add(activationDocumentRecord);
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns activation document
        /// </summary>
        /// <param name="password">Password to private key</param>
        /// <returns>Activation document</returns>
        public ActivationDocument GetActivationDocument(string password, out X509Certificate2 certificate)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var activationDocumentString = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.ActivationDocument).Select(x => x.LicenseDataValue).FirstOrDefault();

                    // A missing row or an empty stored value gives a null document and a null
                    // certificate.
                    if (string.IsNullOrEmpty(activationDocumentString))
                    {
                        certificate = null;
                        return null;
                    }

                    // Unprotect is the read-side counterpart of the Protect used in
                    // SetActivationDocument; its result is then parsed as JSON.
                    var decodedActivationDocumentString = activationDocumentString.Unprotect();
                    var ret = JsonConvert.DeserializeObject<ActivationDocument>(decodedActivationDocumentString);
                    // The certificate is taken from the document using the caller's password. If
                    // the stored JSON is the literal null, ret is null and this line throws, which
                    // the catch below turns into a null result.
                    certificate = ret.GetCertificate(password);

                    return ret;
                }
            }
            catch (Exception)
            {
                // Failures here do not go through HandleException: the caller gets a null document
                // and a null certificate, the same result as when nothing is stored, so the two
                // cases cannot be told apart.
                certificate = null;
                return null;
            }
        }

     
        /// <summary>
        /// Sets full license document
        /// </summary>
        /// <param name="licenseDocument">Full license document</param>
        public void SetFullLicenseDocument(string licenseDocument)
        {
            try
            {
                using (var db = CreateContext())
                {
                    // The full license document is kept as the raw string, with no Protect step,
                    // under its own type, separate from the partial one.
                    var licenseDocumentEntry = db.LicenseData.FirstOrDefault(x =>
                        x.LicenseDataType == LicenseDataType.FullLicenseDocument);
                    if (licenseDocumentEntry != null)
                    {
                        licenseDocumentEntry.LicenseDataValue = licenseDocument;
                    }
                    else
                    {
                        Model.LicenseData licenseDocumentRecord = new Model.LicenseData
                        {
                            LicenseDataType = LicenseDataType.FullLicenseDocument,
                            LicenseDataValue = licenseDocument
                        };

                        db.LicenseData.Add(licenseDocumentRecord);
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns full license document
        /// </summary>
        /// <returns>Full license document</returns>
        public LicenseDocument GetFullLicenseDocument(out X509Certificate2 certificate)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var licenseDocumentString = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.FullLicenseDocument).Select(x => x.LicenseDataValue).FirstOrDefault();
                    // With no stored document, the certificate out parameter is set to null before
                    // returning, because an out parameter must be assigned on every path.
                    if (string.IsNullOrEmpty(licenseDocumentString))
                    {
                        certificate = null;
                        return null;
                    }

                    // DeserializeFromXml parses the XML and also sets the certificate. Unlike
                    // GetActivationDocument, a parse error here goes through HandleException, so
                    // the caller gets an exception rather than null.
                    var ret = LicenseDocument.DeserializeFromXml(licenseDocumentString, out certificate);

                    return ret;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets partial license document
        /// </summary>
        /// <param name="licenseDocument">License document</param>
        public void SetPartialLicenseDocument(string licenseDocument)
        {
            try
            {
                using (var db = CreateContext())
                {
                    // Same upsert flow as the full license document, but keyed by
                    // PartialLicenseDocument, so the two documents are stored and replaced
                    // independently.
                    var licenseDocumentEntry = db.LicenseData.FirstOrDefault(x =>
                        x.LicenseDataType == LicenseDataType.PartialLicenseDocument);
                    if (licenseDocumentEntry != null)
                    {
                        licenseDocumentEntry.LicenseDataValue = licenseDocument;
                    }
                    else
                    {
                        Model.LicenseData licenseDocumentRecord = new Model.LicenseData
                        {
                            LicenseDataType = LicenseDataType.PartialLicenseDocument,
                            LicenseDataValue = licenseDocument
                        };

                        db.LicenseData.Add(licenseDocumentRecord);
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns partial license document
        /// </summary>
        /// <returns>Partial license document</returns>
        public LicenseDocument GetPartialLicenseDocument(out X509Certificate2 certificate)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var licenseDocumentString = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.PartialLicenseDocument).Select(x => x.LicenseDataValue).FirstOrDefault();
                    if (string.IsNullOrEmpty(licenseDocumentString))
                    {
                        certificate = null;
                        return null;
                    }

                    // Parsed the same way as the full document; the certificate comes back through
                    // the out parameter.
                    var ret = LicenseDocument.DeserializeFromXml(licenseDocumentString, out certificate);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets reseller info document
        /// </summary>
        /// <param name="resellerInfo">Reseller info document</param>
        public void SetResellerInfoDocument(TenantPbxInstanceResellerInfo resellerInfo)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var resellerInfoDocumentEntry = db.LicenseData.FirstOrDefault(x => x.LicenseDataType == LicenseDataType.ResellerInfo);
                    
                    if (resellerInfoDocumentEntry != null)
                    {
                        // Reseller info is stored as Json.NET text, so the model must round-trip
                        // through JSON for GetResellerInfoDocument to restore it. A null argument
                        // serializes to the text null rather than an empty value.
                        resellerInfoDocumentEntry.LicenseDataValue = JsonConvert.SerializeObject(resellerInfo);
                    }
                    else
                    {
                        Model.LicenseData resellerInfoDocumentRecord = new Model.LicenseData
                        {
                            LicenseDataType = LicenseDataType.ResellerInfo,
                            LicenseDataValue = JsonConvert.SerializeObject(resellerInfo)
                        };

                        db.LicenseData.Add(resellerInfoDocumentRecord);
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns reseller info document
        /// </summary>
        /// <returns>Reseller info document</returns>
        public TenantPbxInstanceResellerInfo GetResellerInfoDocument()
        {
            try
            {
                using (var db = CreateContext())
                {
                    var resellerInfoDocumentString = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.ResellerInfo).Select(x => x.LicenseDataValue).FirstOrDefault();
                    if (string.IsNullOrEmpty(resellerInfoDocumentString))
                    {
                        return null;
                    }
                    // A stored text of null, written when SetResellerInfoDocument got a null
                    // argument, passes the empty check above and deserializes back to null.
                    var ret = JsonConvert.DeserializeObject<TenantPbxInstanceResellerInfo>(resellerInfoDocumentString);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Removes license
        /// </summary>
        public void Truncate()
        {
            try
            {
                using (var db = CreateContext())
                {
                    // Loads every LicenseData row into memory and removes all of them, whatever
                    // their type. Afterwards every getter in this class returns null until a
                    // setter stores a value again.
                    db.LicenseData.RemoveRange(db.LicenseData.ToList());
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets reactivation code
        /// </summary>
        /// <param name="reactivationCode">Reactivation code</param>
        public void SetReactivationCode(string reactivationCode)
        {
            try
            {
                using (var db = CreateContext())
                {
                    var reactivationCodeEntry = db.LicenseData.FirstOrDefault(x => x.LicenseDataType == LicenseDataType.ReactivationCode);

                    // A null or empty code deletes the existing row rather than storing an empty
                    // value. With no row and no code, nothing changes, though SaveChanges still
                    // runs.
                    if (string.IsNullOrEmpty(reactivationCode) && reactivationCodeEntry != null)
                    {
                        db.LicenseData.Remove(reactivationCodeEntry);
                    } 
                    else if (!string.IsNullOrEmpty(reactivationCode))
                    {
                        if (reactivationCodeEntry != null)
                        {
                            // A non-empty code replaces the value of the existing row; only the
                            // first ReactivationCode row is updated.
                            reactivationCodeEntry.LicenseDataValue = reactivationCode;
                        }
                        else
                        {
                            db.LicenseData.Add(
                                new Model.LicenseData
                                {
                                    LicenseDataType = LicenseDataType.ReactivationCode,
                                    LicenseDataValue = reactivationCode
                                });
                        }
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns reactivation code
        /// </summary>
        /// <returns>Reactivation code</returns>
        public string GetReactivationCode()
        {
            try
            {
                using (var db = CreateContext())
                {
                    // Returns null when no code is stored, which includes the state right after an
                    // empty code was passed to SetReactivationCode.
                    var reactivationCode = db.LicenseData.Where(x => x.LicenseDataType == LicenseDataType.ReactivationCode).Select(x => x.LicenseDataValue).FirstOrDefault();
                    return reactivationCode;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
