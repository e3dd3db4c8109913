using System;
using System.ServiceModel;

using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// Der ServerRegistrationFacade beinhaltet die Methoden, die zum Anmelden eines Clients (z.B. IpPbxDCF oder Asset)
    /// notwendig sind.
    /// </summary>
    [ServiceContract(ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
    public interface IServerRegistrationFacade
    {
        /// <summary>
        /// Die Methode dient dazu um allle Angaben, die für die Kommunikation mit der ConfigDataLib notwendig sind,
        /// zu testen. Es wird festgestellt, ob eine Kommunikation mit der ConfigDataLib grundsätzlich möglich ist.
        /// Die ConfigDataLib muss sich aber noch nicht im aktuell gültigen ConnectionString befinden.    
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void TestConnection();

        /// <summary>
        /// Die Methode dient dazu um einen Client am IpPbxServerService anzumelden. Die Anmeldung geschieht entweder
        /// per Name und Connectionstring oder bei einem registrierte Client per ClientID und ResellerClientID
        /// Registrierte Clients erhalten auch Informationen wie z.B. Autosynchronisationsstatus für dritt-Anwendungen
        /// wie SelfServiceCenter oder Anrufweiterleitung mit Drittanwendung
        /// Ausserdem liefert sie den Gültigkeitsstatus der Lizenz.
        /// </summary>
        /// <param name="KnwonClientID">Optionale ID des registrierten Clients, einfach eine leere Guid übergeben</param>
        /// <param name="KnwonResellerClientID">Optionale ID des registrierten Reseller-Clients, einfach eine leere Guid übergeben</param>
        /// <param name="name">Name des Clients (findet z.Z. keine Verwendung)</param>
        /// <param name="server">Host des Servers ms</param>
        /// <param name="cryptedConnectionString">verschlüsselter ConnectionString, der zur Anmeldung des Clients an der Datenbank verwendet wird</param>
        /// <param name="ResellerID">Reseller-ID, falls es sich bei der angemeldeten ID um einen registrierten Reseller handelt</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        Guid RegisterClient(Guid KnwonClientID, Guid KnwonResellerClientID, string name, string server, string cryptedConnectionString, out Guid ResellerID, out bool accessGranted, out string ServerSerialNumber);

        /// <summary>
        /// Die Methode dient zur Abfrage der gültigen Accountingzeiträume. Der Client wird dabei anhand seiner ID abgefragt. 
        /// Die ID wird zuvor in der Methode RegisterClient des IpPbxServerRegistrationFacade abgefragt. Zurückgeliefert wird statt der ClientID
        /// wie bei HSWM wird die ParentID der Rechnungsempfänger.
        /// </summary>
        /// <param name="ClientID">GUID des Clients, der einen SDC Service und Container hat.</param>
        /// <returns>ParentID und Accountingzeitraum in Tagen.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TReportingPeriod[] GetReportingPeriods(Guid ClientID);
    }
}
