/*
 * Hands out a reporting provider for a requested interface type by matching the interface's full
 * type name, and throws NotSupportedException for any other type.
 */
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    /// Create specific Reporting objects
    /// </summary>
    public class ReportingProviderCreator : IReportingProviderCreator {

        /// <summary>
        /// Create specific Reporting objects
        /// </summary>
        /// <returns>Reporting Objects</returns>
        public virtual T Create<T>() where T : class {
            // Type.ToString returns the namespace-qualified name, so a case matches only while the
            // interface keeps exactly this namespace and name.
            switch (typeof(T).ToString()) {
                case "Brimerel.MIP.Platform.Domain.IXmlProvider":
                    return new XmlExport() as T;
                case "Brimerel.MIP.Platform.Domain.IExcelProvider":
                    return new ExcelExport() as T;
                case "Brimerel.MIP.Platform.Domain.IPdfProvider":
                    return new PdfExport() as T;
                default:
                    throw new System.NotSupportedException("Reporting type is not supported");
            }
        }
    }
}
