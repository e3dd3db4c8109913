namespace RenviLix.Transport.IppbxServer {
    using System.Runtime;
    using RenviLix.Transport.IppbxServer;
    using System.Runtime.Serialization;
    /// <summary>
    /// Result of possible hits to check if a number is known
    /// </summary>
    [DataContractAttribute()]
    public class TNumberPossibleHitsResult {

        /// <summary>
        /// A parameterless constructor is required by the data contract serializer.
        /// </summary>
        public TNumberPossibleHitsResult() { }


        /// <summary>
        /// The parameter order (public, internal, mobile, external) differs from the order of the
        /// assignments. Positional callers must follow the parameter list.
        /// </summary>
        public TNumberPossibleHitsResult (int publicNumberHits, int internalNumberHits, int mobileNumberHits, int externalNumberHits, bool isExactMatch) {
            m_ExternalNumberHits = externalNumberHits;
            m_InternalNumberHits = internalNumberHits;
            m_MobileNumberHits = mobileNumberHits;
            m_PublicNumberHits = publicNumberHits;
            m_IsExactMatch = isExactMatch;
        }

        [DataMember()]
        /// <summary>
        /// matches of public numbers
        /// </summary>
        public int m_PublicNumberHits;
        [DataMember()]
        /// <summary>
        /// matches of internal numbers
        /// </summary>
        public int m_InternalNumberHits;
        [DataMember()]
        /// <summary>
        /// matches of Mobile Numbers
        /// </summary>
        public int m_MobileNumberHits;
        [DataMember()]
        /// <summary>
        /// matches of Meet Me/Virtuell lines numers
        /// </summary>
        public int m_ExternalNumberHits;
        [DataMember()]
        /// <summary>
        /// One number is an exact match for one number of one user
        /// </summary>
        public bool m_IsExactMatch;
    }
}
