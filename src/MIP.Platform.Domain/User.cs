using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// A user of the platform, a member of user groups
    /// </summary>
    [DataContract]
    public class User : Entity {
        /// <summary>
        /// A new user starts with an empty group list, so groups can be added without a null check.
        /// </summary>
        public User() {
            UserGroups = new List<UserGroup>();
        }

        [DataMember]
        public List<UserGroup> UserGroups { get; set; }
    }
}
