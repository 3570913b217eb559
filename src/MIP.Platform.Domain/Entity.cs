using System;
using System.Runtime.Serialization;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Base of the domain entities: two of one type with the same Id are equal
    /// </summary>
    [DataContract]
    public abstract class Entity {
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// The runtime types must match exactly, so entities of different subclasses never compare
        /// equal, even with the same Id.
        /// </summary>
        public override bool Equals(object obj) {
            return obj != null && obj.GetType() == GetType() && ((Entity) obj).Id == Id;
        }

        /// <summary>
        /// The hash uses only Id, matching Equals. Changing Id while the entity sits in a set or
        /// dictionary loses it there.
        /// </summary>
        public override int GetHashCode() {
            return Id.GetHashCode();
        }
    }
}
