using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Lists the domain types that the serializers know
    /// </summary>
    public interface IDomainTypeCatalog {
        /// <summary>
        /// The providers receive a catalog with every export and import call.
        /// </summary>
        IEnumerable<Type> GetAllTypes();
    }
}
