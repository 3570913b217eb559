using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Sessions with their users, audit trails and signatures, as exported together
    /// </summary>
    public interface ISessionsRoot {
        /// <summary>
        /// Users are kept apart from the sessions, so a user shared by several sessions is listed
        /// once.
        /// </summary>
        List<User> Users { get; set; }

        List<Session> Sessions { get; set; }

        List<AuditTrailSession> AuditTrailSessions { get; set; }

        List<SessionSignature> SessionSignatures { get; set; }
    }
}
