/*
 * Renders sessions as a plain text listing in a PDF. XmlExport builds or reloads the session XML
 * and reads the session rows back out of it. GetReport writes one line per row down A4 pages and
 * starts a new page when the next line would fall below the bottom margin.
 */
using System.Collections.Generic;
using System.IO;
using Brimerel.MIP.Platform.Domain;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    /// IPdfProvider interface implementation
    /// </summary>
    public class PdfExport : IPdfProvider {
        /// <summary>
        /// Positions are PDF points measured up from the bottom of the page. Top is near the upper
        /// edge of an A4 page, and Margin is both the left indent and the lowest allowed line.
        /// </summary>
        private const double Top = 800;
        private const double Margin = 40;
        private const double LineHeight = 14;
        private readonly XmlExport xmlExport = new XmlExport();

        public virtual byte[] GetSessionsAsByteArray(IDomainTypeCatalog catalog, List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures, ISessionService platformSessionService) {
            return GetReport(xmlExport.GetSessionsAsByteArray(catalog, sessions, auditTrailSessions, sessionSignatures, platformSessionService));
        }

        public ExportData GetExportData(string xml) {
            return new ExportData { SessionExportData = GetReport(xmlExport.GetExportData(xml).SessionExportData), Success = true };
        }

        private byte[] GetReport(byte[] sessionsXml) {
            using (var builder = new PdfDocumentBuilder()) {
                var font = builder.AddStandard14Font(Standard14Font.Helvetica);
                var page = builder.AddPage(PageSize.A4);
                var y = Top;
                page.AddText("Sessions", 16, new PdfPoint(Margin, y), font);
                foreach (var item in xmlExport.GetImportItems(new MemoryStream(sessionsXml))) {
                    // The step comes before the write, so the title sits at 800 and the first item
                    // at 786.
                    y -= LineHeight;
                    // The 54th item lands at 44, and the next step gives 30. A new page then
                    // starts and that item is written at 800, with no title. An empty export
                    // yields one page holding only the title.
                    if (y < Margin) {
                        page = builder.AddPage(PageSize.A4);
                        y = Top;
                    }
                    page.AddText(item.Name + "   " + item.InstrumentType + "   " + item.ProductId + "   " + item.Id, 10, new PdfPoint(Margin, y), font);
                }
                return builder.Build();
            }
        }
    }
}
