/*
 * Tests the reporting providers end to end. Sessions are built by NewSession, exported to XML, and
 * the bytes are read back through the providers. The tests check the provider types, the import
 * listing, importing only chosen sessions, merging extracted files, the formatted XML export, and
 * the Excel and PDF output. The creator, catalog and XML provider are static and shared by every
 * test, while the user is per instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brimerel.MIP.Platform.Domain;
using ClosedXML.Excel;
using UglyToad.PdfPig;
using Xunit;

namespace Brimerel.MIP.Platform.Reporting.Tests {
    /// <summary>
    /// The reporting jobs, through the providers that ReportingProviderCreator hands out
    /// </summary>
    public class ReportingTests {
        private static readonly ReportingProviderCreator Creator = new ReportingProviderCreator();
        private static readonly DomainTypeCatalog Catalog = new DomainTypeCatalog();
        private static readonly IXmlProvider Xml = Creator.Create<IXmlProvider>();
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test has its own user, and
        /// every session that NewSession makes in one test references it.
        /// </summary>
        private readonly User user = new User { Id = Guid.NewGuid() };

        /// <summary>
        /// Each call makes a new instrument and instrument type, so sessions share an instrument
        /// only when a test reassigns it. The default product id 1 is named "Spectrometer".
        /// </summary>
        private Session NewSession(string name, short productId = 1) {
            var instrumentType = new InstrumentType { Id = Guid.NewGuid(), ProductId = productId };
            return new Session { Id = Guid.NewGuid(), Name = name, User = user, Instrument = new Instrument { Id = Guid.NewGuid(), InstrumentType = instrumentType } };
        }

        private static byte[] Export(IReportingProvider provider, params Session[] sessions) {
            // Exports with empty audit trail and signature lists and a null session service.
            return provider.GetSessionsAsByteArray(Catalog, sessions.ToList(), new List<AuditTrailSession>(), new List<SessionSignature>(), null);
        }

        [Fact]
        public void CreateGivesEachProviderAndRefusesOtherTypes() {
            Assert.IsType<XmlExport>(Xml);
            Assert.IsType<ExcelExport>(Creator.Create<IExcelProvider>());
            Assert.IsType<PdfExport>(Creator.Create<IPdfProvider>());
            // The base interface is not a concrete provider type, so the test expects Create to
            // refuse it.
            Assert.Throws<NotSupportedException>(() => Creator.Create<IReportingProvider>());
        }

        [Fact]
        public void ExportedSessionsAreListedForImportWithTheirUserWrittenOnce() {
            var alpha = NewSession("Alpha");
            var audit = new AuditTrailSession { Id = Guid.NewGuid(), Session = alpha };
            // Beta uses product id 99, which is not in the name table, so its expected instrument
            // name is "Unknown instrument 99".
            var xml = Xml.GetSessionsAsByteArray(Catalog, new List<Session> { alpha, NewSession("Beta", 99) }, new List<AuditTrailSession> { audit }, new List<SessionSignature>(), null);

            var items = Xml.GetImportItems(new MemoryStream(xml)).ToList();

            Assert.Equal(new[] { "Alpha", "Beta" }, items.Select(i => i.Name));
            Assert.Equal(new short[] { 1, 99 }, items.Select(i => i.ProductId));
            Assert.Equal(new[] { "Spectrometer", "Unknown instrument 99" }, items.Select(i => i.InstrumentType));
            Assert.All(items, i => Assert.Equal("Session", i.Type));
            // Both sessions reference the same user, so exactly one match of the user's Id in the
            // raw XML shows the user is written only once.
            Assert.Single(Regex.Matches(new StreamReader(new MemoryStream(xml)).ReadToEnd(), user.Id.ToString()).Cast<Match>());
        }

        [Fact]
        public void SessionsSharingAnInstrumentAreAllListedForImport() {
            var alpha = NewSession("Alpha");
            var beta = NewSession("Beta");
            // Makes both sessions point to one instrument, so the export has to handle a shared
            // reference.
            beta.Instrument = alpha.Instrument;

            var items = Xml.GetImportItems(new MemoryStream(Export(Xml, alpha, beta))).ToList();

            Assert.Equal(new[] { "Alpha", "Beta" }, items.Select(i => i.Name));
            Assert.All(items, i => Assert.Equal("Spectrometer", i.InstrumentType));
        }

        [Fact]
        public void GetImportedSessionsKeepsOnlyTheChosenSessions() {
            var beta = NewSession("Beta");
            var xml = Export(Xml, NewSession("Alpha"), beta);

            // Import items are chosen by Id alone, so only Id is set here.
            var root = Xml.GetImportedSessions(new List<ImportItem> { new ImportItem { Id = beta.Id } }, new MemoryStream(xml), Catalog);

            var session = Assert.Single(root.Sessions);
            Assert.Equal("Beta", session.Name);
            // Entity.Equals compares type and Id, so the imported copy of the user equals the
            // original object.
            Assert.Equal(user, session.User);
        }

        [Fact]
        public void GetImportedSessionsNewMergesTheExtractedXFiles() {
            var sessions = new[] { NewSession("Alpha"), NewSession("Beta"), NewSession("Gamma"), NewSession("Delta") };
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllBytes(Path.Combine(folder, "x1"), Export(Xml, sessions[0], sessions[1]));
            // Beta is in both x1 and x2, and Delta is only in "other". The expected result has
            // Beta once and no Delta, even though Delta is chosen.
            File.WriteAllBytes(Path.Combine(folder, "x2"), Export(Xml, sessions[1], sessions[2]));
            File.WriteAllBytes(Path.Combine(folder, "other"), Export(Xml, sessions[3]));

            var root = Xml.GetImportedSessionsNew(sessions.Select(s => new ImportItem { Id = s.Id }).ToList(), folder, Catalog);
            // Deleting before the asserts removes the folder even when an assert fails.
            Directory.Delete(folder, true);

            // Sorting the names makes the check independent of the order in which the files are
            // merged.
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, root.Sessions.Select(s => s.Name).OrderBy(n => n));
            // The user that appears in both files is expected once in the merged result.
            Assert.Equal(user, Assert.Single(root.Users));
        }

        [Fact]
        public void GetExportDataGivesTheFileIndentedWithoutDeclaration() {
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, Export(Xml, NewSession("Alpha")));

            var data = Xml.GetExportData(file);
            File.Delete(file);
            var text = new StreamReader(new MemoryStream(data.SessionExportData)).ReadToEnd();

            Assert.True(data.Success);
            Assert.StartsWith("<SessionsRoot", text);
            // Expects child elements on new lines with two-space indentation.
            Assert.Contains(Environment.NewLine + "  <Sessions", text);
            // The formatted output must still be readable as import items.
            Assert.Equal("Alpha", Assert.Single(Xml.GetImportItems(new MemoryStream(data.SessionExportData))).Name);
        }

        [Fact]
        public void ExcelWorkbookHasARowForEachExportedSession() {
            var sessions = new[] { NewSession("Alpha"), NewSession("Beta", 2) };
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, Export(Xml, sessions));
            var excel = Creator.Create<IExcelProvider>();

            // Builds row lists from the workbook of the direct export and from GetExportData on
            // the XML file, so the two can be compared.
            var workbooks = new[] { Export(excel, sessions), excel.GetExportData(file).SessionExportData }.Select(bytes => {
                using (var workbook = new XLWorkbook(new MemoryStream(bytes))) {
                    return workbook.Worksheet("Sessions").RowsUsed().Select(r => string.Join(" ", r.Cells().Select(c => c.GetString()))).ToList();
                }
            }).ToList();
            File.Delete(file);

            // Expects a header row, then one row per session, with product id 2 shown as
            // "Titrator".
            Assert.Equal(new[] { "Id Name Type InstrumentType ProductId", sessions[0].Id + " Alpha Session Spectrometer 1", sessions[1].Id + " Beta Session Titrator 2" }, workbooks[0]);
            Assert.Equal(workbooks[0], workbooks[1]);
        }

        [Fact]
        public void PdfReportHasALineForEachExportedSessionAndBreaksFullPages() {
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, Export(Xml, NewSession("Alpha"), NewSession("Beta", 2)));
            var pdf = Creator.Create<IPdfProvider>();

            using (var document = PdfDocument.Open(pdf.GetExportData(file).SessionExportData)) {
                // Two sessions fit on one page.
                var text = Assert.Single(document.GetPages()).Text;
                Assert.All(new[] { "Alpha", "Spectrometer", "Beta", "Titrator" }, word => Assert.Contains(word, text));
            }
            File.Delete(file);
            // Sixty sessions should fill the first page and continue on a second. PdfPig numbers
            // pages from 1, so page 2 holds the last session.
            using (var document = PdfDocument.Open(Export(pdf, Enumerable.Range(0, 60).Select(i => NewSession("Session" + i)).ToArray()))) {
                Assert.Equal(2, document.NumberOfPages);
                Assert.Contains("Session59", document.GetPage(2).Text);
            }
        }
    }
}
