using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    /// IPdfProvider interface implementation
    /// </summary>
    public class PdfExport : IPdfProvider {
        public virtual byte[] GetSessionsAsByteArray(IDomainTypeCatalog catalog, List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures, ISessionService platformSessionService) {
            return null;
        }

        public ExportData GetExportData(string xml) {
            return null;
        }
    }
}
