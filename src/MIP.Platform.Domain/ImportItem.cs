using System;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// An entity in an export file that can be chosen for import
    /// </summary>
    public class ImportItem {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public short ProductId { get; set; }

        /// <summary>
        /// The tests expect "Session" for every exported session.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// This is the name from InstrumentIdentification, for example "Unknown instrument 99" for
        /// product id 99.
        /// </summary>
        public string InstrumentType { get; set; }
    }
}
