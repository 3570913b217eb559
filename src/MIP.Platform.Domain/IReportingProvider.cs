/*
 * Declares the two export calls shared by the XML, Excel and PDF providers.
 */
using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Exports sessions to a report format
    /// </summary>
    public interface IReportingProvider {
        byte[] GetSessionsAsByteArray(IDomainTypeCatalog catalog, List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures, ISessionService platformSessionService);

        /// <summary>
        /// The example and tests pass a file path here.
        /// </summary>
        ExportData GetExportData(string xml);
    }
}
