using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// A session run by a user on an instrument
    /// </summary>
    [DataContract]
    public class Session : Entity {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Many sessions may share one user, and the tests expect the XML to write that user once.
        /// </summary>
        [DataMember]
        public User User { get; set; }

        [DataMember]
        public Instrument Instrument { get; set; }
    }
}
