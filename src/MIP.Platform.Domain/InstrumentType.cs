using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// The type of an instrument, by its product id
    /// </summary>
    [DataContract]
    public class InstrumentType : Entity {
        /// <summary>
        /// InstrumentIdentification maps this id to the display name. For example, 1 gives
        /// Spectrometer.
        /// </summary>
        [DataMember]
        public short ProductId { get; set; }
    }
}
