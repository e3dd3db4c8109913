/*
 * Identifies an entity by site id plus entity id, and in QualilifiedEntityID also by entity type.
 * Value equality lets both work as dictionary or set keys, and each class overrides Equals and
 * GetHashCode together.
 */
namespace IpPbxCDSSharedServiceLib.CommonModules
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class EntityID
    {
        [DataMember]
        public int m_iSiteID;
        [DataMember]
        public int m_iEntityID;

        public EntityID(int iSiteID, int iEntityID)
        {
            m_iSiteID = iSiteID;
            m_iEntityID = iEntityID;
        }

        public override int GetHashCode()
        {
            // XOR of the two ids. Equal ids always hash alike, but swapped pairs collide: (1,2)
            // and (2,1) both give 3, and Equals still tells them apart.
            return m_iSiteID.GetHashCode() ^ m_iEntityID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is EntityID)
            {
                return (m_iEntityID == ((EntityID)obj).m_iEntityID && m_iSiteID == ((EntityID)obj).m_iSiteID);
            }
            else
            {
                // Here obj is null or not an EntityID. object.Equals compares references, so the
                // result is false.
                return base.Equals(obj);
            }
        }

        public int iSiteID { get { return m_iSiteID; } }
        public int iEntityID { get { return m_iEntityID; } }

        public override string ToString()
        {
            return string.Format("SiteID {0}, EntityID {1}", m_iSiteID, m_iEntityID);
        }
    }

    [DataContract]
    public class QualilifiedEntityID : EntityID
    {
        [DataMember]
        public QualilifiedEntityType m_eQualifiedEntityType;

        /// <summary>
        /// The parameterless form gives site 0, entity 0 and type User.
        /// </summary>
        public QualilifiedEntityID()
            : base(0, 0)
        {
            m_eQualifiedEntityType = QualilifiedEntityType.User;
        }

        /// <summary>
        /// A user's id: type User, as the default.
        /// </summary>
        public QualilifiedEntityID(int iSiteID, int iEntityID)
            : this(iSiteID, iEntityID, QualilifiedEntityType.User)
        {
        }

        public QualilifiedEntityID(int iSiteID, int iEntityID, QualilifiedEntityType eQualilfiedEntityType)
            : base(iSiteID, iEntityID)
        {
            m_eQualifiedEntityType = eQualilfiedEntityType;
        }

        /// <summary>
        /// Mixes all three parts by multiplying by 31 and adding, so the type changes the hash.
        /// Example: site 1 and entity 2 give 23*31+1=714, then 714*31+2=22136, then 22136*31 plus
        /// the type's hash. Overflow wraps in unchecked arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 23;
            hash = hash * 31 + m_iSiteID.GetHashCode();
            hash = hash * 31 + m_iEntityID.GetHashCode();
            hash = hash * 31 + m_eQualifiedEntityType.GetHashCode();
            return hash;
        }

        public override bool Equals(object obj)
        {
            if (obj is QualilifiedEntityID)
            {
                return (m_iEntityID == ((QualilifiedEntityID)obj).m_iEntityID &&
                        m_iSiteID == ((QualilifiedEntityID)obj).m_iSiteID &&
                        m_eQualifiedEntityType == ((QualilifiedEntityID)obj).m_eQualifiedEntityType);
            }
            else
            {
                // When obj is a plain EntityID, EntityID.Equals runs and compares only the site
                // and entity ids, ignoring the type.
                return base.Equals(obj);
            }
        }

        public QualilifiedEntityType eQualilifiedEntityType { get { return m_eQualifiedEntityType; } }

        public override string ToString()
        {
            return string.Format("Type: {0}, SiteID {1}, EntityID {2}", m_eQualifiedEntityType.ToString(), m_iSiteID, m_iEntityID);
        }
    }
}
