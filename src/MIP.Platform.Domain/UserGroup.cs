using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// A group of users
    /// </summary>
    [DataContract]
    public class UserGroup : Entity {
    }
}
