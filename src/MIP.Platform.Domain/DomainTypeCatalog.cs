using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// IDomainTypeCatalog implementation: the domain's entity types
    /// </summary>
    public class DomainTypeCatalog : IDomainTypeCatalog {
        /// <summary>
        /// IsSubclassOf leaves out Entity itself. Only types in Entity's assembly are found.
        /// </summary>
        public IEnumerable<Type> GetAllTypes() {
            return typeof(Entity).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Entity)));
        }
    }
}
