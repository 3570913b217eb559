namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// The platform's session service
    /// </summary>
    public interface ISessionService {
    }
}
