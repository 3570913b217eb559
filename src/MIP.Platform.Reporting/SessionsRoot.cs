using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    ///     Root element for serializing sessions. Session entity can contain references to Users, 
    ///     and Users can contain references to Sessions. Also, Users are organized
    ///     in UserGroups, each with their lists of users. Users refer to same user group instances
    ///     which would cause duplicated entries unless the default one-to-many container resolution 
    ///     is overridden to be handled differently to serialize it into single element list where users
    ///     are unique. Similarly linking sessions and users is done by Id's instead of instance references,
    ///     in order optimize serialized output. Handling related entities manually does make this class
    ///     specific to the current sessions structure, thus any additions / changes will require carfeul
    ///     attention.
    /// </summary>
    [DataContract]
    public class SessionsRoot : ISessionsRoot
    {
        /// <summary>
        ///     In the context of print report, Sessions dictionary should contain one element list representing
        ///     the single selected session. The List of users requires further observation and might cause the
        ///     Users collection contain more users than a particular report requires
        /// </summary>
        public SessionsRoot() {
            // Every list starts empty, not null, so ProcessSessions and GetImportedSessionsNew can
            // add to them without checks. DataContractSerializer does not run constructors on
            // ReadObject, so a list absent from the XML stays null after deserialization. The
            // class and member names form the XML element names that GetImportItems and the import
            // methods read, so renaming them changes the format.
            Users = new List<User>();
            Sessions = new List<Session>();
            AuditTrailSessions = new List<AuditTrailSession>();
            SessionSignatures = new List<SessionSignature>();
        }

        /// <summary>
        ///     User objects will be serialized only once each, and sessions can be found with their ID's.
        /// </summary>
        [DataMember]
        public List<User> Users { get; set; }

        /// <summary>
        ///     Session objects to be serialized. Since they're collected from accessor, their users might
        ///     contain more UserGroups than is needed for print, but this should not be an issue.
        /// </summary>
        [DataMember]
        public List<Session> Sessions { get; set; }

        /// <summary>
        ///     Session audit trails to be serialized. Since they're collected from accessor, their users might
        ///     contain more UserGroups than is needed for print, but this should not be an issue.
        /// </summary>
        [DataMember]
        public List<AuditTrailSession> AuditTrailSessions { get; set; }

        /// <summary>
        ///     Audit trail signatures to be serialized. Since they're collected from accessor, their users might
        ///     contain more UserGroups than is needed for print, but this should not be an issue.
        /// </summary>
        [DataMember]
        public List<SessionSignature> SessionSignatures { get; set; }
    }
}
