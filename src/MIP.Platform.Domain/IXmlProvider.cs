using System.Collections.Generic;
using System.IO;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Exports sessions to XML and imports them back
    /// </summary>
    public interface IXmlProvider : IReportingProvider {
        IEnumerable<ImportItem> GetImportItems(Stream stream);

        /// <summary>
        /// Only the sessions whose Id is among the items are kept. The tests set nothing but Id on
        /// the items.
        /// </summary>
        ISessionsRoot GetImportedSessions(List<ImportItem> items, Stream xmlStream, IDomainTypeCatalog catalog);

        /// <summary>
        /// In the tests, files x1 and x2 are merged with shared sessions kept once, and a file
        /// named other is skipped.
        /// </summary>
        ISessionsRoot GetImportedSessionsNew(List<ImportItem> items, string extractedFilesPath, IDomainTypeCatalog catalog);
    }
}
