/*
 * Builds one session per command-line argument, all sharing one user and one instrument of product
 * id 1. It exports them through the XML provider to sessions.xml and reads that file back to print
 * each import item. It then passes the same file path to the Excel and PDF providers to write
 * sessions.xlsx and sessions.pdf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Reporting;

namespace ReportingExample {
    /// <summary>
    /// Exports the sessions named on the command line, then lists what an import reads back
    /// </summary>
    public class Program {
        public static void Main(string[] args) {
            var user = new User { Id = Guid.NewGuid() };
            var instrument = new Instrument { Id = Guid.NewGuid(), InstrumentType = new InstrumentType { Id = Guid.NewGuid(), ProductId = 1 } };
            // With no arguments the list is empty, and the export still runs.
            var sessions = args.Select(name => new Session { Id = Guid.NewGuid(), Name = name, User = user, Instrument = instrument }).ToList();
            var creator = new ReportingProviderCreator();
            var xmlProvider = creator.Create<IXmlProvider>();
            var xml = xmlProvider.GetSessionsAsByteArray(new DomainTypeCatalog(), sessions, new List<AuditTrailSession>(), new List<SessionSignature>(), null);
            File.WriteAllBytes("sessions.xml", xml);
            // This read must follow the write above, because the import items come from the file
            // just written.
            using (var stream = File.OpenRead("sessions.xml")) {
                foreach (var item in xmlProvider.GetImportItems(stream)) {
                    Console.WriteLine(item.Name + ": " + item.InstrumentType + " (" + item.ProductId + ") " + item.Id);
                }
            }
            // GetExportData takes the path of the exported XML file, not XML text.
            File.WriteAllBytes("sessions.xlsx", creator.Create<IExcelProvider>().GetExportData("sessions.xml").SessionExportData);
            File.WriteAllBytes("sessions.pdf", creator.Create<IPdfProvider>().GetExportData("sessions.xml").SessionExportData);
        }
    }
}
