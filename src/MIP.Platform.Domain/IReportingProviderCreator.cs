namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Creates the reporting providers
    /// </summary>
    public interface IReportingProviderCreator {
        /// <summary>
        /// The tests expect NotSupportedException for a type with no provider, such as
        /// IReportingProvider.
        /// </summary>
        T Create<T>() where T : class;
    }
}
