namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Exports sessions to an Excel workbook
    /// </summary>
    public interface IExcelProvider : IReportingProvider {
    }
}
