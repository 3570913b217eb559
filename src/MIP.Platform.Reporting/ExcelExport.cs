/*
 * Turns sessions into an Excel workbook by first building their XML through an XmlExport instance,
 * then reading the session rows back out of that XML with GetImportItems. The two public methods
 * differ only in where that XML comes from, and both hand it to GetWorkbook.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using ClosedXML.Excel;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    /// IExcelProvider interface implementation
    /// </summary>
    public class ExcelExport : IExcelProvider {
        private readonly XmlExport xmlExport = new XmlExport();

        public virtual byte[] GetSessionsAsByteArray(IDomainTypeCatalog catalog, List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures, ISessionService platformSessionService) {
            return GetWorkbook(xmlExport.GetSessionsAsByteArray(catalog, sessions, auditTrailSessions, sessionSignatures, platformSessionService));
        }

        public ExportData GetExportData(string xml) {
            return new ExportData { SessionExportData = GetWorkbook(xmlExport.GetExportData(xml).SessionExportData), Success = true };
        }

        /// <summary>
        /// The header array and the data rows go into a single InsertData call at A1, and each
        /// object array becomes one row. With two sessions, row 1 holds the headers and rows 2 and
        /// 3 hold the sessions.
        /// </summary>
        private byte[] GetWorkbook(byte[] sessionsXml) {
            var rows = xmlExport.GetImportItems(new MemoryStream(sessionsXml))
                .Select(item => new object[] { item.Id.ToString(), item.Name, item.Type, item.InstrumentType, item.ProductId });
            using (var workbook = new XLWorkbook())
            using (var stream = new MemoryStream()) {
                workbook.Worksheets.Add("Sessions").Cell(1, 1).InsertData(new[] { new object[] { "Id", "Name", "Type", "InstrumentType", "ProductId" } }.Concat(rows));
                workbook.SaveAs(stream);
                return stream.ToArray();
            }
        }
    }
}
