using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// An audit trail entry of a session
    /// </summary>
    [DataContract]
    public class AuditTrailSession : Entity {
        /// <summary>
        /// The entry's session is a DataMember, so it is serialized with the entry.
        /// </summary>
        [DataMember]
        public Session Session { get; set; }
    }
}
