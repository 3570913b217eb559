/*
 * Writes sessions, audit trails and signatures to XML with a DataContractSerializer, and reads
 * that XML back for import. GetSessionsAsByteArray first gathers the inputs into a SessionsRoot
 * through ProcessSessions, which changes the passed objects. GetImportItems lists the sessions in
 * such XML as flat rows, and the Excel and PDF exports build on it. The GetImportedSessions
 * methods deserialize whole roots and keep only the sessions whose Id is among the chosen import
 * items.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Platform.Reporting {
    /// <summary>
    /// IXmlProvider interface implementation
    /// </summary>
    public class XmlExport : IXmlProvider {
        public virtual byte[] GetSessionsAsByteArray(IDomainTypeCatalog catalog, List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures, ISessionService platformSessionService) {
            var root = ProcessSessions(sessions, auditTrailSessions, sessionSignatures);

            // preserveObjectReferences is true, so an object reached more than once is written in
            // full once with a z:Id attribute and appears elsewhere as an element with a z:Ref.
            // The catalog supplies the known types. ProxyDataContractResolver lets Entity
            // Framework proxy instances serialize as their entity types.
            var dataContractSerializer = new DataContractSerializer(typeof (SessionsRoot), "SessionsRoot",
                "http://schemas.datacontract.org/2004/07/Brimerel.MIP.Platform.Reporting", catalog.GetAllTypes(),Int32.MaxValue, false, true, null, new ProxyDataContractResolver());

            var writer = new MemoryStream();
            dataContractSerializer.WriteObject(writer, root);
            return writer.ToArray();
        }

        public ExportData GetExportData(string xml)
        {
            // XDocument.Load with a string reads from a URI or file path, so the argument is the
            // location of the XML, not XML text. The output is the same document re-indented,
            // without an XML declaration.
            var document = XDocument.Load(xml);
            using (var writer = new MemoryStream())
            {
                var xmlWriterSettings = new XmlWriterSettings {OmitXmlDeclaration = true, Indent = true};
                using (var xmlWriter = XmlWriter.Create(writer, xmlWriterSettings))
                {
                    document.WriteTo(xmlWriter);
                }
                return  new ExportData { SessionExportData = writer.ToArray(), Success = true };
            }
        }

        public IEnumerable<ImportItem> GetImportItems(Stream stream) {
            var importItems = new List<ImportItem>();
            var document = XDocument.Load(stream);
            var xmlns = "{http://schemas.datacontract.org/2004/07/Brimerel.MIP.Platform.Domain}";
            var elements = document.Descendants(xmlns + "Session");
            var z = (XNamespace) "http://schemas.microsoft.com/2003/10/Serialization/";
            // Maps each z:Id value to its element so that references can be followed. ToDictionary
            // throws if two elements carry the same Id.
            var ids = document.Descendants().Where(e => e.Attribute(z + "Id") != null).ToDictionary(e => e.Attribute(z + "Id").Value);
            // A null or plain element passes through unchanged, while an element with z:Ref is
            // swapped for the full element it points to. An unknown Ref throws
            // KeyNotFoundException.
            Func<XElement, XElement> resolve = e => e == null || e.Attribute(z + "Ref") == null ? e : ids[e.Attribute(z + "Ref").Value];
            foreach (var element in elements) {
                // A Session element with no text content is skipped, such as one that only refers
                // to another Session. A session is also dropped when its Id, Name, Instrument,
                // InstrumentType or ProductId element is missing.
                if (!String.IsNullOrEmpty(element.Value)) {
                    var idElem = element.Element(xmlns + "Id");
                    if (idElem != null) {
                        var nameElem = resolve(element.Element(xmlns + "Name"));
                        if (nameElem != null) {
                            var instrumentElem = resolve(element.Element(xmlns + "Instrument"));
                            if (instrumentElem != null) {
                                var instrumentTypeElem = resolve(instrumentElem.Element(xmlns + "InstrumentType"));
                                if (instrumentTypeElem != null) {
                                    var productIdElem = instrumentTypeElem.Element(xmlns + "ProductId");
                                    if (productIdElem != null) {
                                        // Convert.ToInt16 throws on non-numeric text or on values
                                        // outside the short range. Guid.Parse below throws on a
                                        // malformed Id.
                                        var productId = Convert.ToInt16(productIdElem.Value);
                                        importItems.Add(new ImportItem() {
                                            Id = Guid.Parse(idElem.Value),
                                            Name = nameElem.Value,
                                            ProductId = productId,
                                            Type = (typeof (Session).Name),
                                            InstrumentType = InstrumentIdentification.GetInstrumentName(productId)
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return importItems;
        }

        public ISessionsRoot GetImportedSessions(List<ImportItem> items, Stream xmlStream, IDomainTypeCatalog catalog) {
            var serializer = new DataContractSerializer(typeof (SessionsRoot),catalog.GetAllTypes());
            var root = (SessionsRoot) serializer.ReadObject(xmlStream);
            var removeIds = new List<Guid>();
            for (var i = 0; i < root.Sessions.Count;i++ ) {
                var id = root.Sessions[i].Id;
                // A session stays only if some import item has the same Id, so an empty item list
                // removes every session.
                if(!items.Select(it => it.Id).Contains(id)) {
                    removeIds.Add(id);
                }
            }
            // Ids are collected first and removed afterwards, so the list is not modified while
            // the loop above reads it. Single throws if two sessions share a removed Id.
            removeIds.ForEach(id => root.Sessions.Remove(root.Sessions.Single(s => s.Id == id)));
            return root;
        }

        public ISessionsRoot GetImportedSessionsNew(List<ImportItem> items, string extractedFilesPath, IDomainTypeCatalog catalog)
        {
            ISessionsRoot result = new SessionsRoot();
            var serializer = new DataContractSerializer(typeof(SessionsRoot), catalog.GetAllTypes());
            // Only files directly in the folder whose names start with "x" are read. Each file
            // holds a whole SessionsRoot and is filtered just like GetImportedSessions.
            var fileNames = Directory.EnumerateFiles(extractedFilesPath,"x*");
            foreach (var fileName in fileNames)
            {
                using (var stream = File.OpenRead(fileName))
                {
                    var root = (SessionsRoot)serializer.ReadObject(stream);
                    var removeIds = root.Sessions.Select(t => t.Id).Where(id => !items.Select(it => it.Id).Contains(id)).ToList();
                    removeIds.ForEach(id => root.Sessions.Remove(root.Sessions.Single(s => s.Id == id)));
                    foreach(var item in root.AuditTrailSessions)
                    {
                        // List.Contains compares with Equals, so whether the same entity from two
                        // files is merged depends on how these types define equality.
                        if (!result.AuditTrailSessions.Contains(item))
                        {
                            result.AuditTrailSessions.Add(item);
                        }
                    }
                    foreach (var item in root.SessionSignatures)
                    {
                        if (!result.SessionSignatures.Contains(item))
                        {
                            result.SessionSignatures.Add(item);
                        }
                    }
                    foreach (var session in root.Sessions)
                    {
                        if(!result.Sessions.Contains(session))
                        {
                            result.Sessions.Add(session);
                        }
                    }
                    foreach(var user in root.Users)
                    {
                        if(!result.Users.Contains(user))
                        {
                            result.Users.Add(user);
                        }
                    }
                }
            }
            return result;
        }

        private SessionsRoot ProcessSessions(List<Session> sessions, IList<AuditTrailSession> auditTrailSessions, IList<SessionSignature> sessionSignatures) {
            var root = new SessionsRoot();
            foreach (var session in sessions) {
                root.Sessions.Add(session);
                var user = session.User;
                // Users are made unique by Id. Only the first instance seen for an Id has its
                // UserGroups cleared and is added, and that change shows on the caller's User
                // object too.
                if (!root.Users.Any(u => u.Id == user.Id))
                {
                    user.UserGroups.Clear();
                    root.Users.Add(user);
                }
            }
            foreach(var auditTrailSession in auditTrailSessions) {
                root.AuditTrailSessions.Add(auditTrailSession);
            }
            // The Session reference is cleared on the caller's audit trail objects, so the
            // serialized audit trails no longer carry their session object.
            foreach(var auditTrailSession in root.AuditTrailSessions) {
                if (auditTrailSession.Session != null)
                {
                    auditTrailSession.Session = null;
                }
            }
            foreach(var sessionSignature in sessionSignatures) {
                root.SessionSignatures.Add(sessionSignature);
            }
            return root;
        }
    }
}
