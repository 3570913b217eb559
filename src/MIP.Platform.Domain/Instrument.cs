using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// An instrument that runs sessions
    /// </summary>
    [DataContract]
    public class Instrument : Entity {
        /// <summary>
        /// Sessions may share one instrument, and each of them is still listed for import.
        /// </summary>
        [DataMember]
        public InstrumentType InstrumentType { get; set; }
    }
}
