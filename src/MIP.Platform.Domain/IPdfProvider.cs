namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Exports sessions to a PDF report
    /// </summary>
    public interface IPdfProvider : IReportingProvider {
    }
}
