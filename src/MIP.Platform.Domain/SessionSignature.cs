using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// A signature of a session
    /// </summary>
    [DataContract]
    public class SessionSignature : Entity {
    }
}
