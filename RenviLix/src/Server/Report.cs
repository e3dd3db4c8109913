using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using IpPbxSrvRCW;
using LanvaNex.Datamanager;
using LanvaNex.linq;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Globalization;
using RenviLix.Properties;
using MessageIDs = SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs;

namespace RenviLix.Server
{
	internal class Report
	{
		private static STraceInfo ms_cTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.ReportRecordData, typeof(Report));
		private const string m_csEol = "\r\n";
		private const string m_csTimeFormat = "s";
		private const string m_csDateFormat = "yyyy-MM-dd";
		private const string m_csMailBodyDateFormat = "ddd, dd MMM yyyy UTC";
		private const string m_csMailBodyDateTimeFormat = "ddd, dd MMM yyyy HH:mm:ss UTC";
		private const string m_csTraceDateTimeFormat = "ddd, dd MMM yyyy HH:mm:ss UTC";
		private const string m_csAmountFormat = "F2";
		private const string m_csReportFileName = "report.xml";

		// class to buffer the accounting data per client and day
		private class ClientData : System.Collections.Hashtable
		{
			public System.Guid m_cClient = Guid.Empty;
			public string m_sClient = "";
			public uint m_uMissedSnapshots = 0;
			public uint m_uNominalSnapshots = 0;
			public DateTime m_scFirstClientAccess;
			public DateTime m_scClientDeactivationDate;
			public uint m_uClientCheck;
			public ICollection<ixtenex_GetFeatureProfileHashesResult> FeatureProfileHashValues { get; set; }
			// class for buffering the accounting data of a day
			public class DataOfDay : System.Collections.Hashtable
			{
				public class ItemData
				{
					public string m_sType;
					public string m_sName;
					public decimal m_scAmount;

					// For features its GUID, other cases its null
					public string m_sId;

					public ItemData(string a_sType, string a_sName, decimal a_scAmount, string a_sId = null)
					{
						m_sType = a_sType;
						m_sName = a_sName;
						m_scAmount = a_scAmount;
						m_sId = a_sId;
					}
				}

				public DataOfDay(string a_sType, string a_sName, decimal a_scAmount, string a_sId)
				{
					this.Add(a_sType, a_sName, a_scAmount, a_sId);
				}

				public DataOfDay()
				{
				}

				// Add a new accounting item to the day
				public void Add(string a_sType, string a_sName, decimal a_scAmount, string a_sId)
				{
					// The key is the plain concatenation type + name. Hashtable.Add throws on a
					// duplicate key, so callers that may repeat a key go through Sum.
					base.Add(a_sType + a_sName, new ItemData(a_sType, a_sName, a_scAmount, a_sId));
				}

				// sum up accounting data
				public void Sum(string a_sType, string a_sName, decimal a_scAmount, string a_sId)
				{
					try
					{
						ItemData cItem = (ItemData)this[a_sType + a_sName];
						// Hashtable returns null for a missing key, so the first occurrence
						// inserts and later ones add to the amount.
						if (cItem == null)
							this.Add(a_sType, a_sName, a_scAmount, a_sId);
						else
							cItem.m_scAmount += a_scAmount;
					}
					catch (Exception)
					{
						ms_cTrace.TraceError("DataOfDay.Sum()");
						throw;
					}
				}

				public ItemData Item(string a_sType, string a_sName)
				{
					try
					{
						return (ItemData)this[a_sType + a_sName];
					}
					catch (Exception)
					{
						ms_cTrace.TraceError("DataOfDay.Item(type, name)");
						throw;
					}
				}

				public ItemData Item(string a_sTypeAndName)
				{
					try
					{
						return (ItemData)this[a_sTypeAndName];
					}
					catch (Exception)
					{
						ms_cTrace.TraceError("DataOfDay.Item(TypeAndName)");
						throw;
					}
				}

			} // class DataOfDay


			// Add a new accounting item to the client and day
			public void Add(DateTime a_scDate, string a_sType, string a_sName, decimal a_scAmount, string a_sId = null)
			{
				// check for existing date
				DataOfDay cDataOfDay = (DataOfDay)this[a_scDate];
				// The first item of a day creates its DataOfDay. Later items on the same day are
				// summed, so repeated type + name pairs add up instead of throwing.
				if (cDataOfDay == null)
					base.Add(a_scDate, new DataOfDay(a_sType, a_sName, a_scAmount, a_sId));
				else
					cDataOfDay.Sum(a_sType, a_sName, a_scAmount, a_sId);
			}

			public override void Clear()
			{
				// Only the identity and the missed count are reset here. The remaining fields are
				// overwritten by the caller before they are used.
				if (FeatureProfileHashValues != null)
				{
					FeatureProfileHashValues.Clear();
				}
				m_cClient = Guid.Empty;
				m_sClient = "";
				m_uMissedSnapshots = 0;
				base.Clear();
			}

		} // private class ClientData : Hashtable


		// for reports only
		private byte[] m_aKey = Encoding.ASCII.GetBytes("REPORT_SIGNING_KEY_PLACEHOLDER");


		private LanvaNex.Datamanager.DMReport m_cDbReport;


		public Report()
		{
			m_cDbReport = new LanvaNex.Datamanager.DMReport();
		}

		#region report generation

		public Hashtable LastReportTimes()
		{
			return m_cDbReport.LastReportTimes();
		}

		public string GetResellerName(Guid a_scResellerId)
		{
			return m_cDbReport.GetResellerName(a_scResellerId);
		}


		/// <summary>
		/// Return any reseller.
		/// 
		/// If there is more than one reseller, the caller should not care which one he gets.
		/// </summary>
		private Guid GetAnyReseller()
		{
			Hashtable cLastReports = LastReportTimes();

			if (cLastReports.Count == 0)
			{
				ms_cTrace.TraceError("GetAnyReseller", "List of resellers is empty.");
				throw new Exception("List of resellers is empty.");
			}

			// The array has one spare slot. Only index 0 is read, and Count > 0 was checked above.
			Guid[] scaOwners = new Guid[cLastReports.Keys.Count + 1];
			cLastReports.Keys.CopyTo(scaOwners, 0);
			return scaOwners[0];
		}


		/// <summary>
		/// (Re)create mails that have not been created after a DB exception in a former run.
		/// 
		/// A reseller may specified by ID. If the owner ID is empty, any reseller is selected.
		/// 
		/// Return true if this method has to be called again, since there exist more mails.
		/// </summary>
		/// <param name="a_scResellerId"></param>
		/// <returns></returns>
		public bool RepairInvalidAutomaticReports(Guid a_scResellerId, out Guid reportId)
		{
			ms_cTrace.TraceVerbose("RepairInvalidAutomaticReports", "(a_scResellerId: {0})", a_scResellerId);

			if (a_scResellerId == Guid.Empty)
			{
				a_scResellerId = GetAnyReseller();
				ms_cTrace.TraceVerbose("RepairInvalidAutomaticReports", "Generating (automatic) report for reseller " + a_scResellerId.ToString());
			}

			// get one report of the reseller with no documents
			reportId = m_cDbReport.GetReportWithNoDocuments(a_scResellerId);
			// Guid.Empty means no stored report is missing its documents.
			if (reportId == Guid.Empty)
			{
				ms_cTrace.TraceInfo("RepairInvalidAutomaticReports", "(a_scResellerId: {0}) no invalid report found.", a_scResellerId);
				return false;
			}

			DateTime scPeriodStart, scPeriodEnd;
			m_cDbReport.GetReportPeriod(reportId, out scPeriodStart, out scPeriodEnd);

			CreateAndSendDocumentsFromAutomaticReport(a_scResellerId, reportId, scPeriodStart, scPeriodEnd);
			// true tells the caller to repeat, since more such reports may exist.
			return true;
		}


		/// <summary>
		/// Write laws in XML format to mail body to be sent to provider and to the vendor.
		/// 
		/// Automatic reports.
		/// If a_scResellerId.Equals(Guid.Empty), any reseller is selected.
		/// </summary>
		/// <param name="a_scResellerId"></param>
		public void GenerateAndSendAutomaticReport(Guid a_scResellerId)
		{
			ms_cTrace.TraceVerbose("GenerateAndSendAutomaticReport", "GenerateAndSendAutomaticReport(" + a_scResellerId.ToString() + ")");

			if (a_scResellerId == Guid.Empty)
			{
				a_scResellerId = GetAnyReseller();
				ms_cTrace.TraceVerbose("GenerateAndSendAutomaticReport", "Generating (automatic) report for reseller " + a_scResellerId.ToString());
			}

			// Determin time frame

			// determin start of report: timestamp of last snapshot + 1 second
			// or timestamp of outdated LastReport
			DateTime scPeriodStart = m_cDbReport.NewReportPeriodStart(a_scResellerId);

			// determin end of report: now
			DateTime scPeriodEnd = DateTime.UtcNow;

			// get report data

			DMReportLicensing cDbReportLic = new DMReportLicensing();
			Guid scReportId = Guid.Empty;
			try
			{
				scReportId = cDbReportLic.CreateReport(a_scResellerId, ReportType.ForBilling, scPeriodStart, scPeriodEnd);
			}
			catch (Exception e)
			{
				string sName = GetResellerName(a_scResellerId);
				sName = sName == null ? "" : sName;
				ms_cTrace.TraceError("GenerateAndSendAutomaticReport", "CreateReport() for " + sName + " failed (automatic report). Exception: " + e.Message + "\nStack: " + e.StackTrace);
				WriteEventLog(MessageIDs.EVENT_COLLECTING_DATA_FOR_REPORT_FAILED, sName);
				throw;
			}

			ms_cTrace.TraceVerbose("GenerateAndSendAutomaticReport", "new report: " + scReportId.ToString());

			// create data and mail documents and mail them

			CreateAndSendDocumentsFromAutomaticReport(a_scResellerId, scReportId, scPeriodStart, scPeriodEnd);
		}


		/// <summary>
		/// Create and send both mails (for provider and for the vendor) from an existing automatic report.
		/// </summary>
		/// <param name="a_scResellerId"></param>
		/// <param name="scReportId"></param>
		/// <param name="scStartTime"></param>
		/// <param name="scEndTime"></param>
		public void CreateAndSendDocumentsFromAutomaticReport(Guid a_scResellerId, Guid scReportId, DateTime scStartTime, DateTime scEndTime)
		{
			// create XML report
			XmlDocument cXmlDoc;
			StringBuilder sMailBody;
			StringBuilder sMailBodyVelvodex;
			CreateDataFromReport(scReportId, scStartTime, scEndTime, out cXmlDoc, out sMailBody, out sMailBodyVelvodex);

			// sign xml doc and create mail from it
			Guid scReportDocId_unused;

			if (ms_cTrace.TraceSwitch.TraceVerbose)
			{
				string[] csLines = sMailBody.ToString().Split('\n');
				ms_cTrace.TraceVerbose("mail body: ");
				foreach (string sLine in csLines)
					ms_cTrace.TraceVerbose(sLine);

				MemoryStream cSM = new MemoryStream();
				XmlTextWriter cSW = new XmlTextWriter(cSM, new UnicodeEncoding(false, false));
				cSW.Formatting = Formatting.Indented;
				cSW.Indentation = 4;
				cXmlDoc.WriteTo(cSW);
				cSW.Flush();
				csLines = Encoding.Unicode.GetString(cSM.GetBuffer(), 0, (int)cSM.Length).Split('\n');
				ms_cTrace.TraceVerbose("XML: ");
				foreach (string sLine in csLines)
					ms_cTrace.TraceVerbose(sLine);
			}

			// create and send mails
			Exception eMailToProvider = null;
			try
			{
				this.CreateAndSendReportMailToProvider(scReportId, cXmlDoc, Settings.Default.ReportingMailSubject,
																	sMailBody.ToString(), true, out scReportDocId_unused);
			}
			catch (Exception e)
			{
				eMailToProvider = e;
				ms_cTrace.TraceError("CreateAndSendDocumentsFromAutomaticReport", "CreateAndSendReportMailToProvider() failed. Exception: " + e.Message + "\nStack: " + e.StackTrace);
			}
			// The vendor mail is attempted even if the provider mail failed. Only the last
			// exception is rethrown, after both attempts.
			try
			{
				this.CreateAndSendReportMailToVelvodex(scReportId, cXmlDoc,
															Settings.Default.ReportingMailSubject, sMailBodyVelvodex.ToString(), true, out scReportDocId_unused);
			}
			catch (Exception e)
			{
				eMailToProvider = e;
				ms_cTrace.TraceError("CreateAndSendDocumentsFromAutomaticReport", "CreateAndSendReportMailToVelvodex() failed. Exception: " + e.Message + "\nStack: " + e.StackTrace);
			}

			// If both mails failed, the vendor failure replaces the provider failure.
			if (eMailToProvider != null)
				throw eMailToProvider;
		}


		/// <summary>
		/// Write laws in XML format to mail body to be sent to provider (not to the vendor).
		/// 
		/// Manual reports.
		/// </summary>
		/// <param name="a_scResellerId"></param>
		public void GenerateAndSendManualReport(Guid a_scResellerId)
		{
			ms_cTrace.TraceVerbose("GenerateAndSendManualReport", "(" + a_scResellerId.ToString() + ")");

			if (a_scResellerId == Guid.Empty)
			{
				a_scResellerId = GetAnyReseller();
				ms_cTrace.TraceVerbose("GenerateAndSendManualReport", "Generating (manual) report for reseller " + a_scResellerId.ToString());
			}

			// Determin time frame

			// determin start of report: timestamp of last snapshot + 1 second
			// or timestamp of outdated LastReport
			DateTime scPeriodStart = m_cDbReport.NewReportPeriodStart(a_scResellerId);

			// determin end of report: now
			DateTime scPeriodEnd = DateTime.UtcNow;
			// get report data

			DMReportLicensing cDbReportLic = new DMReportLicensing();
			Guid scReportId = Guid.Empty;
			try
			{
				scReportId = cDbReportLic.CreateReport(a_scResellerId, ReportType.ForwardingManual, scPeriodStart, scPeriodEnd);
			}
			catch (Exception e)
			{
				string sName = GetResellerName(a_scResellerId);
				sName = sName == null ? "" : sName;
				ms_cTrace.TraceError("GenerateAndSendManualReport", "CreateReport() for " + sName + " failed (manual report). Exception: " + e.Message + "\nStack: " + e.StackTrace);
				WriteEventLog(MessageIDs.EVENT_COLLECTING_DATA_FOR_REPORT_FAILED, sName);
				throw;
			}

			// The manual report row is always deleted in finally, whether sending succeeds or
			// fails. Manual reports are therefore never kept for resending and do not move the
			// start of the next period.
			try
			{
				// create XML report
				XmlDocument cXmlDoc;
				StringBuilder sMailBody;
				StringBuilder sMailBodyVelvodex;	// unused
				CreateDataFromReport(scReportId, scPeriodStart, scPeriodEnd, out cXmlDoc, out sMailBody, out sMailBodyVelvodex);

				// sign xml doc and create mail from it
				Guid scReportDocId_unused;

				if (ms_cTrace.TraceSwitch.TraceVerbose)
				{
					string[] csLines = sMailBody.ToString().Split('\n');
					ms_cTrace.TraceVerbose("GenerateAndSendManualReport", "mail body: ");
					foreach (string sLine in csLines)
						ms_cTrace.TraceVerbose("GenerateAndSendManualReport", sLine);

					MemoryStream cSM = new MemoryStream();
					XmlTextWriter cSW = new XmlTextWriter(cSM, new UnicodeEncoding(false, false));
					cSW.Formatting = Formatting.Indented;
					cSW.Indentation = 4;
					cXmlDoc.WriteTo(cSW);
					cSW.Flush();
					csLines = Encoding.Unicode.GetString(cSM.GetBuffer(), 0, (int)cSM.Length).Split('\n');
					ms_cTrace.TraceVerbose("GenerateAndSendManualReport", "XML: ");
					foreach (string sLine in csLines)
						ms_cTrace.TraceVerbose("GenerateAndSendManualReport", sLine);
				}

				CreateAndSendReportMailToProvider(scReportId, cXmlDoc,
															Settings.Default.ReportingMailSubject, sMailBody.ToString(), false, out scReportDocId_unused);
			}
			catch (Exception e)
			{
				ms_cTrace.TraceError("GenerateAndSendManualReport", "GenerateAndSendManualReport() failed. Exception: " + e.Message + "\nStack: " + e.StackTrace);
				throw;
			}
			finally
			{
				// Delete the report in anyway!
				// This report should not appear in the DB list, since it was not sent.
				// A further report will not start where the failed (manual) report has started but already when the last automatic report is ended.
				cDbReportLic.DeleteReport(scReportId);
				ms_cTrace.TraceVerbose("GenerateAndSendManualReport", "Deleted manual report " + scReportId.ToString());
			}

		}


		/// <summary>
		/// Resend a report mail.
		/// </summary>
		/// <param name="a_scReportDocId"></param>
		public void ResendReportMail(Guid a_scReportDocId)
		{
			ms_cTrace.TraceVerbose("ResendReportMail", "(" + a_scReportDocId.ToString() + ")");

			string sMailTo = m_cDbReport.RecipientAddress(a_scReportDocId);
			// A null address is passed on unchanged. Only an empty string falls back to the
			// configured address.
			if (sMailTo != null && sMailTo.Length == 0)
			{
				// If report recipient address is empty, use the default address from configuration
				sMailTo = Settings.Default.ReportingMailAddress;
			}

			try
			{
				string sMailSubject, sMailBody;
				Byte[] cbaAttachment;
				m_cDbReport.MailData(a_scReportDocId, out sMailSubject, out sMailBody, out cbaAttachment);

				// encrypt attachment...
				Recipient eRecipient = m_cDbReport.GetRecipient(a_scReportDocId);

				AESEncryption cEncrypt;
				if (eRecipient == Recipient.Velvodex)
				{ // encrypt for ReportMailCertificateVendor
					cEncrypt = new AESEncryption(RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateStore
																		 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateLocation
																		 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateVendor);
				}
				else
				{ // encrypt for ReportMailCertificateProvider
					cEncrypt = new AESEncryption(RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateStore
																		 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateLocation
																		 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateProvider);
				}
				// An encryption failure is logged and the attachment is sent unencrypted, with the
				// original body.
				try
				{
					if (cEncrypt.ValidForEncryption)
					{ // encrypt...
						cbaAttachment = cEncrypt.Encode(cbaAttachment);
						sMailBody = RenviLix.Server.LoadSettingsSync.GetWSLibSettings().MailEncryptedAttachment;
					}
					else if (cEncrypt.EncryptionConfigured)
					{ // error: cannot encrypt even though configured!
						ms_cTrace.TraceError("ResendReportMail", "ResendReportMail", "Encrypting EMail failed");
						SEventLog.Log(SEventLog.IpPbxService.SDataCollectorService, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, eRecipient.ToString());
					}
				}
				catch (Exception e)
				{ // error: cannot encrypt even though configured!
					ms_cTrace.TraceError("ResendReportMail", "Encrypting EMail failed: {0}", e.Message);
					SEventLog.Log(SEventLog.IpPbxService.SConfigDataWS, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, eRecipient.ToString());
				}

				// ...and create attachment
				MemoryStream cAttachment = new MemoryStream(cbaAttachment);

				// test if it's no mail to provider with disabled provider mail
				if (eRecipient == Recipient.Provider && ! RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailProviderEnabled)
				{ // do nothing because send provider mail is disbled
					ms_cTrace.TraceInfo("ResendReportMail", "No EMail to Provider (ReportMailProviderEnabled=False)");
				}
				else
				{ // send mail
					MailManager.SendIpPbxMail(sMailTo, sMailSubject, sMailBody, false, cAttachment, Report.m_csReportFileName);

					ms_cTrace.TraceInfo("ResendReportMail", "Resent report mail to " + sMailTo + ".");
					WriteEventLog(MessageIDs.EVENT_REPORT_AND_MAIL_RESEND, sMailTo);
				}
			}
			catch (Exception e)
			{
				WriteEventLog(MessageIDs.EVENT_SENDING_REPORT_FAILED, sMailTo);
				ms_cTrace.TraceError("ResendReportMail", "ResendReportMail() exception: " + e.Message + "\nStack: " + e.StackTrace);
				throw;
			}

			// This runs only when no exception was thrown. A failed resend leaves the status
			// unchanged.
			m_cDbReport.SetSendStati(a_scReportDocId, false);
		}

		#endregion

		#region methods (lib methods are enclosed in region)


		/// <summary>
		/// Create XML data from accounting report database.
		/// </summary>
		/// <param name="a_scReportId"></param>
		/// <param name="a_rcXml"></param>
		/// <param name="a_rsMailBody"></param>
		private void CreateDataFromReport(Guid a_scReportId, DateTime scStartTime, DateTime scEndTime, out XmlDocument a_rcXml, out StringBuilder a_rsMailBody, out StringBuilder a_rsMailBodyVelvodex)
		{
			ms_cTrace.TraceVerbose("CreateDataFromReport", "(" + a_scReportId.ToString() + ", out XMLDoc, out MailBody)");

			a_rsMailBody = new StringBuilder(131072);
			a_rsMailBodyVelvodex = new StringBuilder(131072);

			// create main XML document
			a_rcXml = new XmlDocument();
			a_rcXml.AppendChild(a_rcXml.CreateElement("report"));

			// pre-notification in body text
			bool bManualReport = m_cDbReport.IsReportManual(a_scReportId);
			// The manual element goes into the XML before general, so it stays inside the signed
			// content.
			if (bManualReport)
			{
				XmlElement cXmlElement = a_rcXml.CreateElement("manual");
				cXmlElement.IsEmpty = true;
				a_rcXml.DocumentElement.AppendChild(cXmlElement);

				a_rsMailBody.Append(Settings.Default.MailInfoManualReport);
				a_rsMailBody.Append(Report.m_csEol);
				a_rsMailBody.Append(Report.m_csEol);
			}
			else
			{
				a_rsMailBody.Append(Settings.Default.MailInfoAutomaticReport);
				a_rsMailBody.Append(Report.m_csEol);
				a_rsMailBody.Append(Report.m_csEol);
			}
			a_rsMailBody.Append(Settings.Default.MailDayLicenseInfo);
			a_rsMailBody.Append(Report.m_csEol);
			a_rsMailBody.Append(Report.m_csEol);

			// create mail body with general information such as time, sing, Provider info
			CreateGeneralXmlElement(a_rcXml, a_rsMailBody, a_rsMailBodyVelvodex, a_scReportId, scStartTime, scEndTime);

			// create main sections of mail body and main XML elements
			CreateMainXmlElements(a_rcXml, a_rsMailBody, a_rsMailBodyVelvodex, a_scReportId);
		}


		/// <summary>
		/// Create mail for the vendor and send it.
		/// </summary>
		/// <param name="a_scReportId">For storing information in the DB</param>
		/// <param name="a_cXml"></param>
		/// <param name="a_sSubject"></param>
		/// <param name="a_sMailBodyVelvodex"></param>
		private void CreateAndSendReportMailToVelvodex(Guid a_scReportId, XmlDocument a_cXml, string a_sSubject, string a_sMailBodyVelvodex, bool a_bAutomaticReport, out Guid a_rscReportDocId)
		{
			ms_cTrace.TraceVerbose("CreateAndSendReportMailToVelvodex", "(" + a_scReportId.ToString() + ", XMLDoc, '" + a_sSubject + "', out ReportDocId)");

			a_rscReportDocId = Guid.Empty;

			try
			{
				// shrink the XML document to be sent to the vendor, if desired...

				// ... remove the server section to minimize mail size
				XmlNodeList cXmlNodeList = null;
				// This changes the shared document in place. It is safe only because the provider
				// mail has already been built from the same document by then.
				if (Settings.Default.ReportingDetail < 1)
				{
					cXmlNodeList = a_cXml.DocumentElement.GetElementsByTagName("server");
					while (cXmlNodeList.Count > 0)
					{
						// The node list is live, so removing entry 0 shrinks it until it is empty.
						a_cXml.DocumentElement.RemoveChild(cXmlNodeList[0]);
					}
				}

				// ... remove profile subsections of 'sums' section to minimize mail size
				if (Settings.Default.ReportingDetail < 2)
				{
					cXmlNodeList = a_cXml.DocumentElement.GetElementsByTagName("sums");
					if (cXmlNodeList.Count == 1)
					{
						XmlElement cXmlElement = (XmlElement)cXmlNodeList[0];
						cXmlNodeList = cXmlElement.GetElementsByTagName("profile");
						while (cXmlNodeList.Count > 0)
							cXmlElement.RemoveChild(cXmlNodeList[0]);
					}
				}

				// add signature
				AddSignature(a_cXml);

				// create mail with XML document
				MemoryStream cSM = new MemoryStream();
				Report.SaveXml(cSM, a_cXml);
				// SaveXml rewinds the stream to 0, so the read copies the whole document. Position
				// is reset again so the attachment is sent from the start.
				byte[] baReport = new byte[cSM.Length];
				cSM.Read(baReport, 0, (int)cSM.Length);
				cSM.Position = 0;
				if (a_bAutomaticReport)
				{
					// COPY xml document into db
					m_cDbReport.CreateReportDoc(a_scReportId, true, Settings.Default.ReportingMailAddress, a_sSubject, a_sMailBodyVelvodex, baReport, out a_rscReportDocId);
				}

				// encrypt for the vendor...
				try
				{
					AESEncryption cCryptReport = new AESEncryption(RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateStore
																							 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateLocation
																							 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateVendor);
					if (cCryptReport.ValidForEncryption)
					{ // encrypt...
						baReport = cCryptReport.Encode(baReport);
						cSM = new MemoryStream(baReport);
						a_sMailBodyVelvodex = RenviLix.Server.LoadSettingsSync.GetWSLibSettings().MailEncryptedAttachment;
					}
					else if (cCryptReport.EncryptionConfigured)
					{ // error: cannot encrypt even though configured!
						SEventLog.Log(SEventLog.IpPbxService.SDataCollectorService, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, Recipient.Velvodex.ToString());
					}
				}
				catch (Exception e)
				{ // error: cannot encrypt even though configured!
					ms_cTrace.TraceError("CreateAndSendReportMailToVelvodex", "Encrypting EMail failed: {0}", e.Message);
					SEventLog.Log(SEventLog.IpPbxService.SConfigDataWS, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, Recipient.Velvodex.ToString());
				}

				// ... and crate mail for sending
				MailManager.SendIpPbxMail(Settings.Default.ReportingMailAddress, a_sSubject, a_sMailBodyVelvodex
							 , false, cSM, Report.m_csReportFileName);

				WriteEventLog(MessageIDs.EVENT_REPORT_AND_MAIL_SEND, Settings.Default.ReportingMailAddress);
			}
			catch (Exception e)
			{
				ms_cTrace.TraceError("CreateAndSendReportMailToVelvodex", "CreateAndSendReportMailToVelvodex() exception: " + e.Message);
				WriteEventLog(MessageIDs.EVENT_SENDING_REPORT_FAILED, Settings.Default.ReportingMailAddress);
				throw;
			}

			// report has been successfully created and sent, so set flags in DB
			if (a_bAutomaticReport)
			{
				m_cDbReport.SetSendStati(a_rscReportDocId, true);
			}
		}


		/// <summary>
		/// Create laws mail for provider and send.
		/// </summary>
		/// <param name="a_scReportId">For storing information in the DB</param>
		/// <param name="a_cXml">Report data</param>
		/// <param name="a_sSubject">Mail subject</param>
		/// <param name="a_sMailBody">Mail body</param>
		/// <param name="a_rscReportDocId">With this ID the mail can be resent</param>
		private void CreateAndSendReportMailToProvider(Guid a_scReportId, XmlDocument a_cXml, string a_sSubject, string a_sMailBody, bool a_bAutomaticReport, out Guid a_rscReportDocId)
		{
			ms_cTrace.TraceVerbose("CreateAndSendReportMailToProvider", "(" + a_scReportId.ToString() + ", " + (a_cXml == null ? "a_cXml=(null)" : "a_cXml") + ", '" + a_sSubject + "', " + (a_sMailBody == null ? "MailBody (null)" : "MailBody") + ", out ReportDocId)");

			a_rscReportDocId = Guid.Empty;

			// The address is read outside the try, so a failure here skips the event log entry for
			// the failed send.
			string sProviderEmail = m_cDbReport.GetProviderEmailAddressByReportId(a_scReportId);

			try
			{
				// create mail with XML document
				MemoryStream cSM = new MemoryStream();
				Report.SaveXml(cSM, a_cXml);
				byte[] baReport = new byte[cSM.Length];
				cSM.Read(baReport, 0, (int)cSM.Length);
				cSM.Position = 0;
				if (a_bAutomaticReport)
				{
					// COPY xml document into db
					m_cDbReport.CreateReportDoc(a_scReportId, false, sProviderEmail, a_sSubject, a_sMailBody, baReport, out a_rscReportDocId);
				}

				// encrypt, if recipient is provider...
				try
				{
					AESEncryption cCryptReport = new AESEncryption(RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateStore
																							 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateLocation
																							 , RenviLix.Server.LoadSettingsSync.GetWSLibSettings().ReportMailCertificateProvider);
					if (cCryptReport.ValidForEncryption)
					{ // encrypt...
						baReport = cCryptReport.Encode(baReport);
						cSM = new MemoryStream(baReport);
						a_sMailBody = RenviLix.Server.LoadSettingsSync.GetWSLibSettings().MailEncryptedAttachment;
					}
					else if (cCryptReport.EncryptionConfigured)
					{ // error: cannot encrypt even though configured!
						SEventLog.Log(SEventLog.IpPbxService.SDataCollectorService, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, Recipient.Provider.ToString());
					}
				}
				catch (Exception e)
				{ // error: cannot encrypt even though configured!
					ms_cTrace.TraceError("CreateAndSendReportMailToProvider", "Encrypting EMail failed: {0}", e.Message);
					SEventLog.Log(SEventLog.IpPbxService.SConfigDataWS, EventLogEntryType.Error, MessageIDs.EVENT_CANT_ENCRYPT_RECIPIENT, Recipient.Provider.ToString());
				}

				// ... and crate mail for sending
				if (LoadSettingsSync.GetWSLibSettings().ReportMailProviderEnabled)
				{
					MailManager.SendIpPbxMail(sProviderEmail, a_sSubject, a_sMailBody
																	 , false, cSM, Report.m_csReportFileName);

					WriteEventLog(MessageIDs.EVENT_REPORT_AND_MAIL_SEND, sProviderEmail);
				}
				else
				{
					ms_cTrace.TraceInfo("CreateAndSendReportMailToProvider", "No EMail to Provider (ReportMailProviderEnabled=False)");
				}
			}
			catch (Exception e)
			{
				ms_cTrace.TraceError("CreateAndSendReportMailToProvider", "exception: " + e.Message + "\r\nStack: " + e.StackTrace);
				WriteEventLog(MessageIDs.EVENT_SENDING_REPORT_FAILED, sProviderEmail);
				throw;
			}

			// report has been successfully created and sent, so set flags in DB
			if (a_bAutomaticReport)
			{
				m_cDbReport.SetSendStati(a_rscReportDocId, true);
			}
		}


		/// <summary>
		/// Create mail that consists of two lines.
		/// First line: TextA
		/// Second line: TextB
		/// </summary>
		/// <param name="a_sMailBody"></param>
		/// <param name="a_sTextA"></param>
		/// <param name="a_sTextB"></param>
		private void MailAppend(StringBuilder a_sMailBody, string a_sTextA, string a_sTextB)
		{
			a_sMailBody.Append(a_sTextA);
			// A null or empty value writes only the label, without a tab separator.
			if (a_sTextB != null && a_sTextB.Length > 0)
			{
				a_sMailBody.Append(":\t");
				a_sMailBody.Append(a_sTextB);
			}
			a_sMailBody.Append(Report.m_csEol);
		}


		/// <summary>
		/// create general data for mail body
		/// </summary>
		/// <param name="a_cXml"></param>
		/// <param name="a_sMailBody"></param>
		/// <param name="a_sMailBodyVelvodex"></param>
		private void CreateGeneralXmlElement(XmlDocument a_cXml, StringBuilder a_sMailBody, StringBuilder a_sMailBodyVelvodex, Guid a_scReportId, DateTime a_scStartTime, DateTime a_scEndTime)
		{
			ms_cTrace.TraceVerbose("CreateGeneralXmlElement", "(XMLDoc, MailBody, " + a_scReportId.ToString() + ")");

			// determin SO license serial number (at present, technically this is the same for all servers)
			// this will be overwritten by server license serial number
			string sSoLicenseSerialNumber = "";
			SClLicense cProductInfoCollection = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
			// The call fills a fixed array of 32 entries.
			TSCl4LicenseInfo[] csaLicenseInfo = new TSCl4LicenseInfo[32];
			cProductInfoCollection.GetAllLicenses(ref csaLicenseInfo);
			foreach (TSCl4LicenseInfo cLicenseInfo in csaLicenseInfo)
			{
				// The first license with product ID 21 supplies the serial number. If none is
				// found, an empty string is written.
				if (cLicenseInfo.m_ProductID == 21)
				{ // ProductId = 21 -> office PBX (for enterprise customers)
					sSoLicenseSerialNumber = cLicenseInfo.m_SerialNumber.ToString();
					break;
				}
			}

			// The thread culture is set so that decimals and day names come out in the same form
			// on every host. The setting stays on the calling thread.
			CultureInfo invariantCulture = new CultureInfo("en-GB", false);
			Thread.CurrentThread.CurrentCulture = invariantCulture;

			// create general section of XML report
			XmlElement cXmlGeneralElement = a_cXml.CreateElement("general");
			a_cXml.DocumentElement.AppendChild(cXmlGeneralElement);

			// ... time
			XmlElement cXmlElement = a_cXml.CreateElement("generation-time");
			DateTime scWhen = DateTime.UtcNow;
			cXmlElement.AppendChild(a_cXml.CreateTextNode(scWhen.ToString(Report.m_csTimeFormat)));
			cXmlGeneralElement.AppendChild(cXmlElement);

			// ... report generation time
			this.MailAppend(a_sMailBody, Settings.Default.MailReportGenerated, scWhen.ToString(Report.m_csMailBodyDateTimeFormat));
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailReportGenerated, scWhen.ToString(Report.m_csMailBodyDateTimeFormat));

			// ... time at start of data collection
			cXmlElement = a_cXml.CreateElement("start");
			// Only the date is written to the XML. The time of day in the period bounds is
			// dropped.
			cXmlElement.AppendChild(a_cXml.CreateTextNode(a_scStartTime.ToString(Report.m_csDateFormat)));
			cXmlGeneralElement.AppendChild(cXmlElement);
			this.MailAppend(a_sMailBody, Settings.Default.MailReportBegin, a_scStartTime.ToString(Report.m_csMailBodyDateFormat));
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailReportBegin, a_scStartTime.ToString(Report.m_csMailBodyDateFormat));

			// ... time at end of data collection
			cXmlElement = a_cXml.CreateElement("end");
			cXmlElement.AppendChild(a_cXml.CreateTextNode(a_scEndTime.ToString(Report.m_csDateFormat)));
			cXmlGeneralElement.AppendChild(cXmlElement);
			this.MailAppend(a_sMailBody, Settings.Default.MailReportEnd, a_scEndTime.ToString(Report.m_csMailBodyDateFormat));
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailReportEnd, a_scEndTime.ToString(Report.m_csMailBodyDateFormat));

			// ... overall so license serial number
			cXmlElement = a_cXml.CreateElement("license-serial");
			cXmlElement.AppendChild(a_cXml.CreateTextNode(sSoLicenseSerialNumber));
			cXmlGeneralElement.AppendChild(cXmlElement);
			this.MailAppend(a_sMailBody, Settings.Default.MailLicenseSerial, sSoLicenseSerialNumber);
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailLicenseSerial, sSoLicenseSerialNumber);

			// ... provider name...
			string sProviderName, sProviderStreet, sProviderZipCode, sProviderCity;
			m_cDbReport.GetResellerData(a_scReportId, out sProviderName, out sProviderStreet, out sProviderZipCode, out sProviderCity);
			XmlElement cXmlResellerElement = a_cXml.CreateElement("reseller");
			cXmlGeneralElement.AppendChild(cXmlResellerElement);
			this.MailAppend(a_sMailBody, Settings.Default.MailProvider, null);
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailProvider, null);

			cXmlElement = a_cXml.CreateElement("name");
			cXmlResellerElement.AppendChild(cXmlElement);
			cXmlElement.AppendChild(a_cXml.CreateTextNode(sProviderName));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailName, sProviderName);
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailName, sProviderName);

			cXmlElement = a_cXml.CreateElement("street");
			cXmlResellerElement.AppendChild(cXmlElement);
			cXmlElement.AppendChild(a_cXml.CreateTextNode(sProviderStreet));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailStreet, sProviderStreet);
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailStreet, sProviderStreet);

			cXmlElement = a_cXml.CreateElement("zipcode");
			cXmlResellerElement.AppendChild(cXmlElement);
			cXmlElement.AppendChild(a_cXml.CreateTextNode(sProviderZipCode));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailZipCode, sProviderZipCode);
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailZipCode, sProviderZipCode);

			cXmlElement = a_cXml.CreateElement("city");
			cXmlResellerElement.AppendChild(cXmlElement);
			cXmlElement.AppendChild(a_cXml.CreateTextNode(sProviderCity));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailCity, sProviderCity);
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailCity, sProviderCity);
		}


		///
		///	Get data of days between two days and include them in passed sums.
		///
		private void Interpolate(ClientData.DataOfDay cDataOfPeriod, ClientData cData, DateTime scLastExisting, DateTime scTime)
		{
			ClientData.DataOfDay cLast = (ClientData.DataOfDay)cData[scLastExisting];
			ClientData.DataOfDay cNext = (ClientData.DataOfDay)cData[scTime];
			ClientData.DataOfDay.ItemData cNextItem, cLastItem;
			TimeSpan tsFactor = scTime.Subtract(scLastExisting);
			// Number of missing days between the last existing day and the next existing day. For
			// 2024-01-03 after 2024-01-01 it is 2 - 1 = 1 day.
			decimal scFactor = (decimal)tsFactor.Days - 1;
			// Each missing day is valued at the mean of the two bounding days. With 1 missing day
			// the factor is 0.5, so (last + next) * 0.5 adds one averaged day.
			scFactor /= 2;
			// The existing bounding days are not added here. The caller has already added
			// scLastExisting and adds scTime on a later pass, so only the days strictly between
			// them are counted.
			foreach (DictionaryEntry cEntryLast in cLast)
			{
				cLastItem = (ClientData.DataOfDay.ItemData)cEntryLast.Value;
				cNextItem = (ClientData.DataOfDay.ItemData)cNext[cEntryLast.Key];
				// An item present only on the last day counts as if it were 0 on the next day.
				// Three missing days with an amount of 4 add 4 * 1.5 = 6.
				if (cNextItem == null)
				{ // no next item present
					cDataOfPeriod.Sum(cLastItem.m_sType, cLastItem.m_sName, cLastItem.m_scAmount * scFactor, cLastItem.m_sId);
				}
				else
				{ // sum up both items
					cDataOfPeriod.Sum(cNextItem.m_sType, cNextItem.m_sName, (cNextItem.m_scAmount + cLastItem.m_scAmount) * scFactor, cLastItem.m_sId);
				}
			}
			// add entries of next day that have not been present before
			foreach (DictionaryEntry cEntryNext in cNext)
			{
				// Missing keys are found by a null lookup. A Hashtable indexer returns null for an
				// absent key and does not throw.
				if (cLast[cEntryNext.Key] == null)
				{
					cNextItem = (ClientData.DataOfDay.ItemData)cEntryNext.Value;
					cDataOfPeriod.Sum(cNextItem.m_sType, cNextItem.m_sName, cNextItem.m_scAmount * scFactor, cNextItem.m_sId);
				}
			}
		}

		private bool MissingOrFailed(ClientData a_cClientData, DateTime a_scDay)
		{
			// A day counts as missing when it has no entry at all, and as failed when it has a
			// FAILED item.
			if (!a_cClientData.Contains(a_scDay))
				return true;	// day is missing
			if (((ClientData.DataOfDay)a_cClientData[a_scDay]).ContainsKey("FAILED"))
				return true;	// day is marked as failed

			return false;
		}


		private bool CollectedDataOfClient(ClientData a_cClientData, XmlDocument a_cXml, StringBuilder a_sMailBody,
				DateTime a_scPeriodStart, DateTime a_scPeriodEnd, Hashtable a_cItemSums, Hashtable cFeatureNames)
		{
			ms_cTrace.TraceVerbose("CollectedDataOfClient", "(" + a_cClientData.m_sClient + ").");

			// check if dataset starts later than report
			if (a_scPeriodStart < a_cClientData.m_scFirstClientAccess)
			{
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Moving report start time from " + a_scPeriodStart.ToString(Report.m_csMailBodyDateTimeFormat) + " to " + a_cClientData.m_scFirstClientAccess.ToString(Report.m_csMailBodyDateTimeFormat) + " for " + a_cClientData.m_sClient + " because this is the first time the client was accessed.");
				a_scPeriodStart = a_cClientData.m_scFirstClientAccess;
			}

			// check if dataset ends earlier than report
			DateTime scCurrentTimestamp = DateTime.UtcNow;
			if (a_scPeriodEnd > scCurrentTimestamp)
			{
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Moving report end time from " + a_scPeriodEnd.ToString(Report.m_csMailBodyDateTimeFormat) + " to " + scCurrentTimestamp.ToString(Report.m_csMailBodyDateTimeFormat) + " for " + a_cClientData.m_sClient + " because the period end lies in the future.");
				a_scPeriodEnd = scCurrentTimestamp;
			}

			// check if client had been deactivated
			if (a_scPeriodEnd.Date > a_cClientData.m_scClientDeactivationDate)
			{
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Moving report end time from " + a_scPeriodEnd.ToString(Report.m_csMailBodyDateTimeFormat) + " to " + a_cClientData.m_scClientDeactivationDate.ToString(Report.m_csMailBodyDateTimeFormat) + " for " + a_cClientData.m_sClient + " because of deactivation time of client.");
				a_scPeriodEnd = a_cClientData.m_scClientDeactivationDate;
			}
			// limit range to date
			a_scPeriodStart = a_scPeriodStart.Date;
			a_scPeriodEnd = a_scPeriodEnd.Date;

			// adapt period to existing data
			ClientData.DataOfDay cDataOfPeriod = new ClientData.DataOfDay();
			// If the start day has no entry, the start moves to the first day that has any entry,
			// either data or FAILED.
			if (!a_cClientData.Contains(a_scPeriodStart))
			{
				DateTime scStartTime = a_scPeriodStart;
				for (; scStartTime < a_scPeriodEnd && !a_cClientData.Contains(scStartTime); scStartTime = scStartTime.AddDays(1))
				{
					ms_cTrace.TraceVerbose("CollectedDataOfClient", "No snapshot for " + scStartTime.ToString(Report.m_csDateFormat));
				}
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Moving report start time from " + a_scPeriodStart.ToString(Report.m_csDateFormat) + " to " + scStartTime.ToString(Report.m_csDateFormat) + " for " + a_cClientData.m_sClient + " because for the time before no accounting data exists.");
				a_scPeriodStart = scStartTime;
			}
			// This is reached when deactivation or first access leaves no day in the period. The
			// client is then skipped and nothing is written for it.
			if (a_scPeriodEnd < a_scPeriodStart)
			{
				ms_cTrace.TraceError("CollectedDataOfClient", "Report period empty: " + a_scPeriodEnd.ToString(Report.m_csDateFormat) + " < " + a_scPeriodStart.ToString(Report.m_csDateFormat) + " for " + a_cClientData.m_sClient);
				// cancel client processing...
				return false;
			}
			ms_cTrace.TraceInfo("CollectedDataOfClient", "Report period for " + a_cClientData.m_sClient + ": " + a_scPeriodStart.ToString(Report.m_csDateFormat) + " to " + a_scPeriodEnd.ToString(Report.m_csDateFormat) + " (inclusive)");

			// evaluate number of nominal data sets
			a_cClientData.m_uNominalSnapshots = (uint)a_cClientData.Count;
			ms_cTrace.TraceInfo("CollectedDataOfClient", "Nominal snapshots: " + a_cClientData.m_uNominalSnapshots.ToString());
			// This only traces a mismatch with the calendar length of the period. The stored count
			// is kept.
			if ((ulong)a_cClientData.m_uNominalSnapshots != (ulong)(a_scPeriodEnd.Subtract(a_scPeriodStart).Days + 1))
				ms_cTrace.TraceError("CollectedDataOfClient", "DB contains " + a_cClientData.Count + " snapshots (existing + missing). Should be " + (a_scPeriodEnd.Subtract(a_scPeriodStart).Days + 1) + ".");

			DateTime scFirst = a_scPeriodStart;
			DateTime scLast = a_scPeriodEnd;
			// handle missing data at start or end of report...

			if (this.MissingOrFailed(a_cClientData, scFirst))
			{ // spend first day
				ms_cTrace.TraceVerbose("CollectedDataOfClient", "Missing snapshots at start of reporting period:");
				uint uCount = 0;
				while (scFirst <= a_scPeriodEnd && this.MissingOrFailed(a_cClientData, scFirst))
				{
					if (a_cClientData.Contains(scFirst))
					{
						ms_cTrace.TraceVerbose("CollectedDataOfClient", "Failed snapshot for " + scFirst.ToString(Report.m_csDateFormat));
					}
					else
					{
						ms_cTrace.TraceVerbose("CollectedDataOfClient", "No snapshot for " + scFirst.ToString(Report.m_csDateFormat));
					}
					scFirst = scFirst.AddDays(1);
					uCount++;
				}
				// Every day in the period is missing or failed, so there is nothing to extrapolate
				// from.
				if (scFirst > a_scPeriodEnd)
				{ // no accounting infos within report period! Error!
					ms_cTrace.TraceError("CollectedDataOfClient", "No snapshots for server " + a_cClientData.m_sClient + " within reporting period from " + a_scPeriodStart.ToString(Report.m_csDateFormat) + " to " + a_scPeriodEnd.ToString(Report.m_csDateFormat));
					return false;
				}
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Missing snapshots at begin of reporting period for server " + a_cClientData.m_sClient + ": " + uCount.ToString());
				a_cClientData.m_uMissedSnapshots += uCount;
				// Leading missing or failed days are filled with copies of the first good day.
				// uCount days times its amount are added here, and the day itself is added again
				// by the main loop below.
				foreach (DictionaryEntry cEntry in (ClientData.DataOfDay)a_cClientData[scFirst])
				{
					ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
					cDataOfPeriod.Sum(cData.m_sType, cData.m_sName, cData.m_scAmount * uCount, cData.m_sId);
				}
			}

			if (MissingOrFailed(a_cClientData, scLast))
			{ // scan last day
				ms_cTrace.TraceVerbose("CollectedDataOfClient", "Missing snapshots at end of reporting period:");
				uint uCount = 0;
				// The scan stops at scFirst, so the first good day found above is never consumed
				// as a trailing gap.
				while (scLast > scFirst && MissingOrFailed(a_cClientData, scLast))
				{
					if (a_cClientData.Contains(scLast))
					{
						ms_cTrace.TraceVerbose("CollectedDataOfClient", "Failed snapshot for " + scLast.ToString(Report.m_csDateFormat));
					}
					else
					{
						ms_cTrace.TraceVerbose("CollectedDataOfClient", "No snapshot for " + scLast.ToString(Report.m_csDateFormat));
					}
					scLast = scLast.AddDays(-1);
					uCount++;
				}
				ms_cTrace.TraceInfo("CollectedDataOfClient", "Missing snapshots at end of reporting period for server " + a_cClientData.m_sClient + ": " + uCount.ToString());
				a_cClientData.m_uMissedSnapshots += uCount;
				// count only first value, since last and first day should be square
				foreach (DictionaryEntry cEntry in (ClientData.DataOfDay)a_cClientData[scLast])
				{
					ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
					cDataOfPeriod.Sum(cData.m_sType, cData.m_sName, cData.m_scAmount * uCount, cData.m_sId);
				}
			}

			// handle remaining days...
			DateTime scLastExisting = scFirst;
			DateTime scTime = scFirst;
			while (scTime <= scLast)
			{
				if (MissingOrFailed(a_cClientData, scTime))
				{ // handle incomplete data
					// The loop ends at a good day. scLast is good, so it can never run past
					// scLast.
					for (; MissingOrFailed(a_cClientData, scTime); scTime = scTime.AddDays(1))
					{
						if (a_cClientData.Contains(scTime))
						{
							ms_cTrace.TraceVerbose("CollectedDataOfClient", "Failed snapshot for " + scTime.ToString(Report.m_csDateFormat));
						}
						else
						{
							ms_cTrace.TraceVerbose("CollectedDataOfClient", "No snapshot for " + scTime.ToString(Report.m_csDateFormat));
						}
					}
					// A gap between good days on day 1 and day 4 adds 4 - 1 - 1 = 2 missed
					// snapshots.
					a_cClientData.m_uMissedSnapshots += (uint)(scTime.Subtract(scLastExisting).Days - 1);
					ms_cTrace.TraceInfo("CollectedDataOfClient", "Missing snapshots for server " + a_cClientData.m_sClient + " between (excluding) " + scLastExisting.ToString(Report.m_csDateFormat) + " and " + scTime.ToString(Report.m_csDateFormat));

					Interpolate(cDataOfPeriod, a_cClientData, scLastExisting, scTime);

					// scTime is not advanced here. The good day that closed the gap is added by
					// the else branch on the next pass.
					scLastExisting = scTime;
				}
				else
				{ // handle complete snapshot data
					ms_cTrace.TraceVerbose("CollectedDataOfClient", "Adding snapshot " + scTime.ToString(Report.m_csDateFormat) + " for server " + a_cClientData.m_sClient);
					foreach (DictionaryEntry cEntry in (ClientData.DataOfDay)a_cClientData[scTime])
					{
						ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
						cDataOfPeriod.Sum(cData.m_sType, cData.m_sName, cData.m_scAmount, cData.m_sId);
					}
					scLastExisting = scTime;
					scTime = scTime.AddDays(1);
				}
			}

			// create element containing client name
			XmlElement cXmlElement = a_cXml.CreateElement("server");
			XmlAttribute cXmlAttribute = a_cXml.CreateAttribute("name");
			cXmlAttribute.Value = a_cClientData.m_sClient;
			cXmlElement.Attributes.Append(cXmlAttribute);
			// add to document
			a_cXml.DocumentElement.AppendChild(cXmlElement);

			// add server infos
			a_sMailBody.Append(Report.m_csEol);
			this.MailAppend(a_sMailBody, Settings.Default.MailServerText, a_cClientData.m_sClient);

			XmlElement cXmlMissedSnapshots = a_cXml.CreateElement("nominal-snapshots");
			cXmlElement.AppendChild(cXmlMissedSnapshots);
			string sMissedSnapshots = ((int)a_cClientData.m_uNominalSnapshots).ToString();
			cXmlMissedSnapshots.AppendChild(a_cXml.CreateTextNode(sMissedSnapshots));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailNominalSnapshots, sMissedSnapshots);

			XmlElement cXmlMissed = a_cXml.CreateElement("missed-snapshots");
			cXmlElement.AppendChild(cXmlMissed);
			sMissedSnapshots = ((int)a_cClientData.m_uMissedSnapshots).ToString();
			cXmlMissed.AppendChild(a_cXml.CreateTextNode(sMissedSnapshots));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailMissedSnapshots, sMissedSnapshots);

			// create clientId info element
			XmlElement cXmlClientId = a_cXml.CreateElement("client-id");
			cXmlElement.AppendChild(cXmlClientId);
			string sClientId = a_cClientData.m_cClient.ToString();
			cXmlClientId.AppendChild(a_cXml.CreateTextNode(sClientId));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailClientId, sClientId);

			// add first access info
			XmlElement cXmlFirst = a_cXml.CreateElement("first-access");
			cXmlElement.AppendChild(cXmlFirst);
			string sFirst = a_cClientData.m_scFirstClientAccess.Date.ToString(Report.m_csDateFormat);
			cXmlFirst.AppendChild(a_cXml.CreateTextNode(sFirst));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailFirstClientAccess, a_cClientData.m_scFirstClientAccess.Date.ToString(Report.m_csMailBodyDateFormat));

			// add deactivation info
			if (a_cClientData.m_scClientDeactivationDate < (DateTime)SqlDateTime.MaxValue)
			{
				XmlElement cXmlDeactivate = a_cXml.CreateElement("deactivation-date");
				cXmlElement.AppendChild(cXmlDeactivate);
				string sDeactivationDate = a_cClientData.m_scClientDeactivationDate.ToString(Report.m_csDateFormat);
				cXmlDeactivate.AppendChild(a_cXml.CreateTextNode(sDeactivationDate));
				this.MailAppend(a_sMailBody, "    " + Settings.Default.MailDeactivationDate, a_cClientData.m_scClientDeactivationDate.ToString(Report.m_csMailBodyDateFormat));
			}

			XmlElement cXmlClientChecks = a_cXml.CreateElement("client-checks");
			cXmlElement.AppendChild(cXmlClientChecks);
			string sClientChecks = a_cClientData.m_uClientCheck.ToString();
			cXmlClientChecks.AppendChild(a_cXml.CreateTextNode(sClientChecks));
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailClientChecks, sClientChecks);

			// add feature profiles
			foreach (DictionaryEntry cEntry in cDataOfPeriod)
			{
				ClientData.DataOfDay.ItemData cItem = (ClientData.DataOfDay.ItemData)cEntry.Value;
				// Profiles, features and items are written in three separate passes so that the
				// XML and the mail body keep this order whatever the hash order is.
				if (cItem.m_sType == "profile")
				{
					// get profile hash value
					IList<ixtenex_GetFeatureProfileHashesResult> cFeatureProfileHashValues = a_cClientData.FeatureProfileHashValues == null ? new List<ixtenex_GetFeatureProfileHashesResult>() : a_cClientData.FeatureProfileHashValues.Where(x => x.FeatureProfile == cItem.m_sName).ToList();

					this.MailAppend(a_sMailBody, "    " + Settings.Default.MailFeatureProfile + " '" + cItem.m_sName + "'",
							 cItem.m_scAmount.ToString(Report.m_csAmountFormat) + " " + string.Join(",", cFeatureProfileHashValues.Select(x => string.Format("(Hash: {0}, Days: {1})", x.Value, x.NumDays))));

					AddToXml(a_cXml, cXmlElement, cItem);
					// add feature profile hash values to report output
					if (cFeatureProfileHashValues.Count > 0)
					{
						XmlAttribute cXmlAttributeProfName = a_cXml.CreateAttribute("name");
						cXmlAttributeProfName.Value = cItem.m_sName;
						XmlElement cXmlElementProfile = a_cXml.CreateElement("profilehashes");
						cXmlElementProfile.Attributes.Append(cXmlAttributeProfName);
						foreach (ixtenex_GetFeatureProfileHashesResult pHash in cFeatureProfileHashValues)
						{
							XmlAttribute cXmlAttributeHash = a_cXml.CreateAttribute("hash");
							cXmlAttributeHash.Value = pHash.Value;
							XmlElement cXmlElementHashDays = a_cXml.CreateElement("hashdays");
							cXmlElementHashDays.Attributes.Append(cXmlAttributeHash);
							cXmlElementHashDays.AppendChild(a_cXml.CreateTextNode(pHash.NumDays.ToString()));
							cXmlElementProfile.AppendChild(cXmlElementHashDays);
						}
						cXmlElement.AppendChild(cXmlElementProfile);
					}

					this.AddToOverallSum(a_cItemSums, cEntry, cItem);
				}
			}

			// add HO specific features (not bases!) and bases: devices etc.

			// first only features: to get SO basic license
			decimal scSoBasic = 0;
			foreach (DictionaryEntry cEntry in cDataOfPeriod)
			{
				ClientData.DataOfDay.ItemData cItem = (ClientData.DataOfDay.ItemData)cEntry.Value;
				if (cItem.m_sType == "feature")
				{
					if (cItem.m_sName.Equals((string)cFeatureNames[FeatureListBase.SClFeatureBasicFunctionality]))
						scSoBasic = cItem.m_scAmount;

					this.MailAppend(a_sMailBody, "    " + Settings.Default.MailFeature + " '" + cItem.m_sName + "'", cItem.m_scAmount.ToString(Report.m_csAmountFormat));
					AddToXml(a_cXml, cXmlElement, cItem);
					this.AddToOverallSum(a_cItemSums, cEntry, cItem);
				}
			}

			// second: items
			foreach (DictionaryEntry cEntry in cDataOfPeriod)
			{
				ClientData.DataOfDay.ItemData cItem = (ClientData.DataOfDay.ItemData)cEntry.Value;
				if (cItem.m_sType == "item")
				{
					this.MailAppend(a_sMailBody, "    " + cItem.m_sName + " ", cItem.m_scAmount.ToString(Report.m_csAmountFormat));
					AddToXml(a_cXml, cXmlElement, cItem);
					this.AddToOverallSum(a_cItemSums, cEntry, cItem);

					// provide additional information for fee calculation
					if (cItem.m_sName.Equals(AccountingPositionType.AccountingPositionDevice.ToString()))
					{ // sub SO base license from devices
						// Devices without basic functionality are devices minus the
						// basic-functionality days. With 30 devices and 20 basic days this is
						// 10.00.
						this.MailAppend(a_sMailBody, "    " + cItem.m_sName + " without basic functionality", (cItem.m_scAmount - scSoBasic).ToString(Report.m_csAmountFormat));
					}
				}
			}

			return true;
		}


		private void AddToXml(XmlDocument a_cXml, XmlElement a_cXmlElement, ClientData.DataOfDay.ItemData a_cData)
		{
			// add feature profile
			XmlAttribute cXmlAttribute = a_cXml.CreateAttribute("name");
			cXmlAttribute.Value = a_cData.m_sName;
			XmlElement cXmlElement = a_cXml.CreateElement(a_cData.m_sType);
			cXmlElement.Attributes.Append(cXmlAttribute);
			cXmlElement.AppendChild(a_cXml.CreateTextNode(a_cData.m_scAmount.ToString(Report.m_csAmountFormat)));
			if (!string.IsNullOrEmpty(a_cData.m_sId))
			{
				XmlAttribute cXmlAttributeId = a_cXml.CreateAttribute("id");
				cXmlAttributeId.Value = a_cData.m_sId;
				cXmlElement.Attributes.Append(cXmlAttributeId);
			}
			a_cXmlElement.AppendChild(cXmlElement);
		}


		private void AddToOverallSum(Hashtable a_cItemSums, DictionaryEntry a_cDictionaryEntry, ClientData.DataOfDay.ItemData a_cData)
		{
			// The sums are keyed by type + name, the same key that DataOfDay uses, so the same
			// item on different servers adds up into one entry.
			object oSumData = a_cItemSums[(string)a_cDictionaryEntry.Key];
			if (oSumData == null)
			{
				// A new ItemData is created for the sum instead of keeping the per-client object.
				// Later additions would otherwise change a value already written to that client's
				// XML.
				a_cItemSums[(string)a_cDictionaryEntry.Key] = new ClientData.DataOfDay.ItemData(a_cData.m_sType, a_cData.m_sName, a_cData.m_scAmount, a_cData.m_sId);
			}
			else
			{ // sum up existing feature
				((ClientData.DataOfDay.ItemData)oSumData).m_scAmount += a_cData.m_scAmount;
			}
		}

		/// <summary>
		/// Create sections of report for provider mail, sums data at start.
		/// 
		/// Result is an XML document and the equivalent mail body with the same features.
		/// </summary>
		/// <param name="a_cXml"></param>
		/// <param name="a_sMailBody"></param>
		/// <param name="a_sMailBodyVelvodex"></param>
		/// <param name="a_scReportId"></param>
		private void CreateMainXmlElements(XmlDocument a_cXml, StringBuilder a_sMailBody, StringBuilder a_sMailBodyVelvodex, Guid a_scReportId)
		{
			ms_cTrace.TraceVerbose("CreateMainXmlElements", "(XMLDoc, MailBody, " + a_scReportId.ToString() + ")");

			// features
			Hashtable cFeatureNames = m_cDbReport.FeatureNames();
			// item names
			Hashtable cItemNames = m_cDbReport.AccountingItemNames();
			// clients
			Hashtable cClientInfos = m_cDbReport.ClientInfos();

			CultureInfo invariantCulture = new CultureInfo("en-GB", false);
			Thread.CurrentThread.CurrentCulture = invariantCulture;

			decimal scSoBasic = 0;

			DateTime scReportStart, scReportEnd;
			m_cDbReport.GetReportPeriod(a_scReportId, out scReportStart, out scReportEnd);

			Guid cClientId = Guid.Empty;

			Guid cFeatureId;
			short sItemType;
			string sFeatureId;
			String cFeatureProfileName;
			decimal cAmount;
			String cFeatureSectionValue;
			String cFeatureSubSectionValue;
			String cDataMailBody;

			// sum over all clients (for report footer)

			// collect all features that have not been present in SWSnapshot table so 
			// these features can be presented with 0 values
			Hashtable cSumData = new Hashtable();

			// clear client data buffer
			ClientData cClientData = new ClientData();
			uint uSummedMissedSnapshots = 0;

			uint uSummedClients = 0;

			// evaluate number of snapshots and snapshot status

			Hashtable cFailed = new Hashtable();

			// collect client checks

			Hashtable cClientChecksByClient = new Hashtable();

			// read all failed accounting
			using (SqlDataReader cReader = m_cDbReport.AccountingDataReaderRawForFailedAccounting(a_scReportId))
			{
				try
				{
					int iClientIndex = cReader.GetOrdinal("Client");
					int iTimeIndex = cReader.GetOrdinal("Time");
					while (cReader.Read())
					{
						if (cReader.IsDBNull(iClientIndex))
						{ // current client is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'ClientID' is NUL.");
							continue;
						}

						// get client ID
						Guid scClientId = cReader.GetGuid(iClientIndex);

						if (cReader.IsDBNull(iTimeIndex))
						{ // current time is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'AccountingTime' is NUL.");
							continue;
						}
						// get the date of the record
						DateTime cSnapshotTime = DateTime.SpecifyKind(cReader.GetDateTime(iTimeIndex), DateTimeKind.Utc);

						if (cFailed[scClientId] == null)
						{
							cFailed[scClientId] = new Report.ClientData();
						}
						((Report.ClientData)cFailed[scClientId]).Add(cSnapshotTime.Date, "", "", 0, null);
					}
				}
				catch (Exception e)
				{
					ms_cTrace.TraceError("CreateMainXmlElements", "CreateMainXmlElements() failed (reading failed accounting). Exception: " + e.Message);
					ms_cTrace.TraceException(e, true);
					throw;
				}
				finally
				{
					cReader.Close();

					m_cDbReport.SqlConnectionClose();
				}
			}
			// read all client checks
			using (SqlDataReader cReader = m_cDbReport.AccountingDataReaderRawForClientChecks(a_scReportId))
			{
				try
				{
					int iClientIndex = cReader.GetOrdinal("Client");
					int iClientCheckIndex = cReader.GetOrdinal("ClientAccess");
					while (cReader.Read())
					{
						if (cReader.IsDBNull(iClientIndex))
						{ // current client is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'ClientID' is NUL.");
							continue;
						}

						// get client ID
						cClientId = cReader.GetGuid(iClientIndex);

						if (cReader.IsDBNull(iClientCheckIndex))
						{ // current item is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'ClientCheck' is NUL.");
							continue;
						}

						// sum up client checks
						if (cClientChecksByClient.ContainsKey(cClientId))
						{
							cClientChecksByClient[cClientId] = cReader.GetInt16(iClientCheckIndex) + (int)cClientChecksByClient[cClientId];
						}
						else
						{ // insert new client with new sum
							cClientChecksByClient[cClientId] = (int)cReader.GetInt16(iClientCheckIndex);
						}
					}
				}
				catch (Exception e)
				{
					ms_cTrace.TraceError("CreateMainXmlElements", "CreateMainXmlElements() failed (reading client checks). Exception: " + e.Message);
					throw;
				}
				finally
				{
					cReader.Close();

					m_cDbReport.SqlConnectionClose();
				}
			}

			// read all data
			using (SqlDataReader cReader = m_cDbReport.AccountingDataReaderRaw(a_scReportId))
			{
				try
				{
					int iClientIndex = cReader.GetOrdinal("Client");
					int iTimeIndex = cReader.GetOrdinal("Time");
					int iItemType = cReader.GetOrdinal("ItemType");
					int iFeatureGuid = cReader.GetOrdinal("Feature");
					int iAmount = cReader.GetOrdinal("Amount");
					int iFeatureProfileName = cReader.GetOrdinal("FProfile");
					int iStatus = cReader.GetOrdinal("Status");

					// init default client
					cClientId = Guid.Empty;

					while (cReader.Read())
					{
						sFeatureId = null;

						if (cReader.IsDBNull(iClientIndex))
						{ // current client is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'ClientID' is NUL.");
							continue;
						}

						// get client ID
						Guid scClientId = cReader.GetGuid(iClientIndex);

						// check that data is changing the client
						if (cClientId != scClientId)
						{
							// change client information
							if (cClientData.m_cClient != System.Guid.Empty)
							{ // there had been an earlier initialized client: process it!

								// Failed-accounting days are merged in as FAILED markers just
								// before evaluation, so those days count as missing even if they
								// also have data.
								if (cFailed[cClientId] != null)
								{
									foreach (DateTime dateAccessFailed in ((ClientData)cFailed[cClientId]).Keys)
									{
										cClientData.Add(dateAccessFailed.Date, "FAILED", "", 0);
										ms_cTrace.TraceVerbose("CreateMainXmlElements", "+ " + dateAccessFailed.Date.ToString(Report.m_csDateFormat) + " marked as 'FAILED'");
									}
								}

								cClientData.m_uClientCheck = cClientChecksByClient.ContainsKey(cClientId) ? (uint)(int)cClientChecksByClient[cClientId] : 0;

								// ... system reports!
								// (add feature profiles and system SWSnapshot items)									
								CollectedDataOfClient(cClientData, a_cXml, a_sMailBody, scReportStart, scReportEnd,
																cSumData, cFeatureNames);
							}

							// This runs after every client change, including the very first one,
							// while cClientData is still empty. The missed count is 0 then, so the
							// sum is not affected.
							uSummedMissedSnapshots += cClientData.m_uMissedSnapshots;

							DMReport R = new DMReport();
							// The ClientData buffer is reused for each client. Clear resets
							// identity and missed snapshots but leaves the nominal snapshots,
							// first access, deactivation date and client checks, and these are all
							// set again below or during evaluation.
							cClientData.Clear();
							cClientData.FeatureProfileHashValues = R.GetFeatureProfileHashes(a_scReportId, scClientId);
							cClientData.m_cClient = scClientId;
							// The client is expected in cClientInfos. A missing entry makes the
							// cast throw a NullReferenceException and aborts the whole report.
							cClientData.m_sClient = ((DMReport.ClientInfo)cClientInfos[scClientId]).m_sServer;
							cClientData.m_scFirstClientAccess = ((DMReport.ClientInfo)cClientInfos[scClientId]).m_scFirstAccess;
							cClientData.m_scClientDeactivationDate = ((DMReport.ClientInfo)cClientInfos[scClientId]).m_scDeactivationDate;

							// new last client era!
							cClientId = scClientId;

							// statistic
							ms_cTrace.TraceVerbose("CreateMainXmlElements", "==== Processing client " + cClientData.m_sClient + " ====");
							uSummedClients++;
						}

						if (cReader.IsDBNull(iTimeIndex))
						{ // current time is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'AccountingTime' is NUL.");
							continue;
						}

						// get the date of the record
						DateTime cSnapshotTime = DateTime.SpecifyKind(cReader.GetDateTime(iTimeIndex), DateTimeKind.Utc);

						if (cReader.IsDBNull(iStatus))
						{ // current status is null: error!
							ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'Status' is NUL.");
							continue;
						}

						// Status 1 is a successful snapshot. Any other status becomes a FAILED
						// marker for that day.
						if (cReader.GetInt16(iStatus) == 1)
						{ // snapshot successfully created
							if (cReader.IsDBNull(iItemType))
							{ // current item type is null: error!
								ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'AccountingItemType' is NUL.");
								continue;
							}

							// get detail data
							sItemType = cReader.GetInt16(iItemType);

							if (cReader.IsDBNull(iFeatureGuid))
							{ // current feature is null: item is no feature
								cFeatureId = Guid.Empty;
							}
							else
							{ // get guid of feature
								cFeatureId = cReader.GetGuid(iFeatureGuid);
							}

							if (cReader.IsDBNull(iFeatureProfileName))
							{ // current profile name is null: item is not part of a feature profile
								cFeatureProfileName = null;
							}
							else
							{ // get name of feature profile
								cFeatureProfileName = cReader.GetString(iFeatureProfileName);
							}

							if (cReader.IsDBNull(iAmount))
							{ // current amount is null: error!
								ms_cTrace.TraceError("CreateMainXmlElements", "Table 'Accounting', column 'Amount' is NUL.");
								continue;
							}
							// get the amount of the item
							cAmount = cReader.GetDecimal(iAmount);

							// determin section type and sub section value
							if (cFeatureProfileName != null && cFeatureProfileName.Length > 0)
							{ // featureprofile
								cFeatureSectionValue = "profile";
								cFeatureSubSectionValue = cFeatureProfileName;
							}
							else if (cFeatureId != Guid.Empty)
							{ // feature
								cFeatureSectionValue = "feature";
								// sFeatureId is set only for features, so only feature elements
								// get an id attribute in the XML.
								cFeatureSubSectionValue = (string)cFeatureNames[cFeatureId];
								sFeatureId = cFeatureId.ToString();
							}
							else if (sItemType >= 0)
							{ // item
								cFeatureSectionValue = "item";
								cFeatureSubSectionValue = (string)cItemNames[sItemType];
							}
							else
							{ // error: no detail information contained - shouldn't happen!
								ms_cTrace.TraceError("CreateMainXmlElements", "No accounting item, no feature, no feature profile.");
								continue;
							}

							// create and clear today string
							cDataMailBody = "+ " + cSnapshotTime.ToString("yyyy-MM-dd HH:mm:ssUTC ") + cFeatureSectionValue + " '" + cFeatureSubSectionValue + "': " + cAmount.ToString("F");
							ms_cTrace.TraceVerbose("CreateMainXmlElements", cDataMailBody);
						}
						else
						{ // snapshot failed: toogle sub section value
							cFeatureSectionValue = "FAILED";
							sItemType = 0;
							cFeatureId = Guid.Empty;
							cFeatureProfileName = null;
							cFeatureSubSectionValue = "";
							cAmount = 0;

							// create failed message
							cDataMailBody = "+ " + cSnapshotTime.ToString("yyyy-MM-dd HH:mm:ssUTC ") + " FAILED #";
							ms_cTrace.TraceVerbose("CreateMainXmlElements", cDataMailBody);
						}

						// add item to client list
						cClientData.Add(cSnapshotTime.Date, cFeatureSectionValue, cFeatureSubSectionValue,
											cAmount, sFeatureId);
					}
				}
				catch (Exception e)
				{
					ms_cTrace.TraceError("CreateMainXmlElements", "CreateMainXmlElements() failed. Exception: " + e.Message);
					throw;
				}
				finally
				{
					cReader.Close();

					m_cDbReport.SqlConnectionClose();
				}
			}

			// process last dataset:

			// change client information
			if (cClientData.m_cClient != System.Guid.Empty)
			{ // make sure there exist data

				cClientData.m_uClientCheck = cClientChecksByClient.ContainsKey(cClientId) ? (uint)(int)cClientChecksByClient[cClientId] : 0;

				// ... system reports!
				// (add feature profiles and system SWSnapshot items)
				CollectedDataOfClient(cClientData, a_cXml, a_sMailBody, scReportStart, scReportEnd,
																cSumData, cFeatureNames);
			}
			uSummedMissedSnapshots += cClientData.m_uMissedSnapshots;

			// create overall sums: first create sums element
			XmlElement cXmlElementSums = a_cXml.CreateElement("sums");
			a_cXml.DocumentElement.AppendChild(cXmlElementSums);

			// create sums text
			a_sMailBody.Append(Report.m_csEol);
			this.MailAppend(a_sMailBody, Settings.Default.MailSums, null);
			a_sMailBodyVelvodex.Append(Report.m_csEol);
			this.MailAppend(a_sMailBodyVelvodex, Settings.Default.MailSums, null);

			XmlElement cXmlServersElement = a_cXml.CreateElement("servers");
			cXmlServersElement.AppendChild(a_cXml.CreateTextNode(uSummedClients.ToString()));
			cXmlElementSums.AppendChild(cXmlServersElement);
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailSumServers, uSummedClients.ToString());
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailSumServers, uSummedClients.ToString());

			XmlElement cXmlMissedSnapshots = a_cXml.CreateElement("missed-snapshots");
			cXmlMissedSnapshots.AppendChild(a_cXml.CreateTextNode(uSummedMissedSnapshots.ToString()));
			cXmlElementSums.AppendChild(cXmlMissedSnapshots);
			this.MailAppend(a_sMailBody, "    " + Settings.Default.MailSumMissedSnapshots, uSummedMissedSnapshots.ToString());
			this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailSumMissedSnapshots, uSummedMissedSnapshots.ToString());

			// first: add all SWSnapshot profiles on report first page (output sequence required by interface)
			foreach (DictionaryEntry cEntry in cSumData)
			{
				ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
				if (cData.m_sType == "profile")
				{
					AddToXml(a_cXml, cXmlElementSums, cData);
					this.MailAppend(a_sMailBody, "    " + Settings.Default.MailFeatureProfile + " '" + cData.m_sName + "'", cData.m_scAmount.ToString(Report.m_csAmountFormat));
					this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailFeatureProfile + " '" + cData.m_sName + "'", cData.m_scAmount.ToString(Report.m_csAmountFormat));
				}
			}

			// second: add all SWSnapshot features on report first page
			foreach (DictionaryEntry cEntry in cSumData)
			{
				ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
				if (cData.m_sType == "feature")
				{
					// scSoBasic is taken from the overall sums here, independent of the per-client
					// value, so that the device line in the sums uses the total.
					if (cData.m_sName.Equals((string)cFeatureNames[FeatureListBase.SClFeatureBasicFunctionality]))
						scSoBasic = cData.m_scAmount;

					AddToXml(a_cXml, cXmlElementSums, cData);
					this.MailAppend(a_sMailBody, "    " + Settings.Default.MailFeature + " '" + cData.m_sName + "'", cData.m_scAmount.ToString(Report.m_csAmountFormat));
					this.MailAppend(a_sMailBodyVelvodex, "    " + Settings.Default.MailFeature + " '" + cData.m_sName + "'", cData.m_scAmount.ToString(Report.m_csAmountFormat));
				}
			}

			// third: add bases etc. like device or active call in sums
			foreach (DictionaryEntry cEntry in cSumData)
			{
				ClientData.DataOfDay.ItemData cData = (ClientData.DataOfDay.ItemData)cEntry.Value;
				if (cData.m_sType == "item")
				{
					AddToXml(a_cXml, cXmlElementSums, cData);
					this.MailAppend(a_sMailBody, "    " + cData.m_sName, cData.m_scAmount.ToString(Report.m_csAmountFormat));
					this.MailAppend(a_sMailBodyVelvodex, "    " + cData.m_sName, cData.m_scAmount.ToString(Report.m_csAmountFormat));

					// provide additional information for fee calculation
					if (cData.m_sName.Equals(AccountingPositionType.AccountingPositionDevice.ToString()))
					{ // sub SO base license from devices
						this.MailAppend(a_sMailBody, "    " + cData.m_sName + " without basic functionality", (cData.m_scAmount - scSoBasic).ToString(Report.m_csAmountFormat));
						this.MailAppend(a_sMailBodyVelvodex, "    " + cData.m_sName + " without basic functionality", (cData.m_scAmount - scSoBasic).ToString(Report.m_csAmountFormat));
					}
				}
			}
		}
		#endregion
		#region report helper functions (...)

		/// <summary>
		/// Write message to the event log.
		/// </summary>
		/// <param name="a_eMessage"></param>
		/// <param name="a_sParam"></param>
		public void WriteEventLog(MessageIDs a_eMessage, string a_sParam)
		{
			EventLogEntryType eEventLogType = System.Diagnostics.EventLogEntryType.Error;
			// Message IDs carry their severity in the masked bits. Anything that is neither
			// warning nor information is logged as an error.
			switch (a_eMessage & MessageIDs.EVENT_TYPE_MASK)
			{
				case MessageIDs.EVENT_TYPE_WARNING:
					eEventLogType = System.Diagnostics.EventLogEntryType.Warning;
					break;
				case MessageIDs.EVENT_TYPE_INFORMATION:
					eEventLogType = System.Diagnostics.EventLogEntryType.Information;
					break;
			}

			SEventLog.Log(SEventLog.IpPbxService.SDataCollectorService, eEventLogType, a_eMessage, a_sParam);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="a_cStream"></param>
		/// <returns></returns>
		private bool CheckSignature(Stream a_cStream)
		{
			XmlDocument cDoc = new XmlDocument();
			// load stream without checking
			try
			{
				cDoc.Load(a_cStream);
			}
			catch (XmlException e)
			{
				ms_cTrace.TraceError("CheckSignature() exception: " + e.Message);
				return false;
			}
			// check if loadint successed
			return this.CheckSignature(cDoc);
		}

		public static void SaveXml(Stream destination, XmlDocument a_cDoc)
		{
			XmlTextWriter cW = new XmlTextWriter(destination, new UTF8Encoding(false));
			a_cDoc.WriteTo(cW);
			cW.Flush();
			// The stream is rewound so callers can read or send it at once.
			destination.Position = 0;
		}

		public static void SaveXml(byte[] destination, XmlDocument a_cDoc)
		{
			MemoryStream cSM = new MemoryStream();
			Report.SaveXml(cSM, a_cDoc);
			// Array.Resize replaces the local reference only, so the caller's array is not resized
			// or filled.
			Array.Resize(ref destination, (int)cSM.Length);
			cSM.Read(destination, 0, (int)cSM.Length);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="a_cDoc"></param>
		private bool CheckSignature(XmlDocument a_cDoc)
		{
			// Create a new SignedXml object, pass it doc loaded with signed xml
			SignedXml cSigXml = new SignedXml(a_cDoc);

			// Find the "Signature" node and create a new XmlNodeList object
			XmlNodeList cNodeList = a_cDoc.GetElementsByTagName("Signature");

			// Load the signature node
			cSigXml.LoadXml((XmlElement)cNodeList[0]);

			// Create a new HMACSHA1
			HMACSHA1 hmac = new HMACSHA1();
			// and initialze the key
			hmac.Key = m_aKey;

			// Check the signature
			return cSigXml.CheckSignature(hmac);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="a_cDoc"></param>
		private void AddSignature(XmlDocument a_cDoc)
		{
			// Create a new SignedXml object, pass it doc loaded with valid xml
			SignedXml cSigXml = new SignedXml(a_cDoc);

			// Get a signature object from it
			Signature cSig = cSigXml.Signature;

			// Set the signature method
			cSig.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#hmac-sha1";

			// Create a new reference object and set the uri
			System.Security.Cryptography.Xml.Reference cRef = new System.Security.Cryptography.Xml.Reference("");

			// Add the transform to the reference
			cRef.AddTransform(new XmlDsigEnvelopedSignatureTransform());

			// Add the reference to the SignedInfo object
			cSig.SignedInfo.AddReference(cRef);

			// Add an SHA1 HMAC
			HMACSHA1 cHmac = new HMACSHA1();

			// Set the HMAC KEY
			cHmac.Key = m_aKey;

			// Compute the signature
			cSigXml.ComputeSignature(cHmac);

			// Get the XML representation of the signature and save
			// it to an XmlElement object
			XmlElement cXmlElement = cSigXml.GetXml();

			// Add signature to output doc
			a_cDoc.DocumentElement.AppendChild(a_cDoc.ImportNode(cXmlElement, true));
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="a_cXml"></param>
		/// <returns></returns>
		private MemoryStream ZipXmlDoc(XmlDocument a_cXml)
		{
			// save XML document to stream
			MemoryStream cXmlData = new MemoryStream();
			Report.SaveXml(cXmlData, a_cXml);

			// save compressed XML document to stream
			MemoryStream cZipData = new MemoryStream();
			// leaveOpen is true, so closing the zipper flushes the gzip trailer without disposing
			// cZipData.
			GZipStream cZipper = new GZipStream(cZipData, CompressionMode.Compress, true);
			cZipper.Write(cXmlData.GetBuffer(), 0, (int)cXmlData.Length);
			cZipper.Close();

			// The stream is rewound so the caller reads the compressed data from the beginning.
			cZipData.Position = 0;
			return cZipData;
		}
		#endregion
	}
}
