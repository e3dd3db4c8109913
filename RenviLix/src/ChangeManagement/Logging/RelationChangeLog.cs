using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;
using System;

namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// Stellt Methoden zur Protokollierung von Änderungen an Zeichengabe-Verbindungen zur Verfügung, die im Rahmen einer Transaktion erfasst werden.
    /// Die Transaktion selbst archiviert die Änderungen.
    /// </summary>
    public class RelationChangeLog : ChangeLog 
    {
        /// <summary>
        /// Initialisiert die RelationChangeLog.
        /// </summary>
        /// <param name="currentUserName">Der aktuellle Benutzername</param>
        public RelationChangeLog(String currentUserName)
            :base(currentUserName)
        { }

        /// <summary>
        /// Protokolliert die Erstellung eines Zeichengabe-Verbindungssatzes
        /// </summary>
        public Boolean LogSignallingAdded(TSignalRelation config)
        {
            String ownerName;
            String configName;
            String clientName;

            // get Names
            if (!ObjectNames.GetNames(config, out ownerName, out configName, out clientName))
            {
                ObjectNames.LoadAllNames();
                ObjectNames.GetNames(config, out ownerName, out configName, out clientName);
            }
            // The relation is logged under the owner's name with the target client in the new
            // value, for example "to " followed by the client name. A failed lookup still produces
            // the "to " prefix.
            return base.Add(new Change(0, ownerName, config.SigRelID, configName, KindOfChange.UAPConnectionsRelationAdded, "to " + clientName, null, null));
        }

        /// <summary>
        /// Protokolliert die Löschung eines Zeichengabe-Verbindungssatzes
        /// </summary>
        public Boolean LogSignallingRemoved(TSignalRelation config)
        {
            String ownerName;
            String configName;
            String clientName;

            // get Names
            if (!ObjectNames.GetNames(config, out ownerName, out configName, out clientName))
            {
                ObjectNames.LoadAllNames();
                ObjectNames.GetNames(config, out ownerName, out configName, out clientName);
            }
            // On removal, the target client moves to the old-value slot, while the new value stays
            // an empty string.
            return base.Add(new Change(0, ownerName, config.SigRelID, configName, KindOfChange.UAPConnectionsRelationRemoved, String.Empty, String.Empty, "to " + clientName));
        }

    }
}
