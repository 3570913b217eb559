namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// The exported data of sessions
    /// </summary>
    public class ExportData {
        /// <summary>
        /// Depending on the provider, the tests read these bytes as XML, an Excel workbook or a
        /// PDF.
        /// </summary>
        public byte[] SessionExportData { get; set; }

        public bool Success { get; set; }
    }
}
