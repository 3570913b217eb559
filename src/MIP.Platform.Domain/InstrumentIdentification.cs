/*
 * Maps known product ids to fixed instrument names and builds a fallback name for any other id.
 */
using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain {
    /// <summary>
    /// Names the instruments by their product ids
    /// </summary>
    public static class InstrumentIdentification {
        private static readonly Dictionary<short, string> InstrumentNames = new Dictionary<short, string> {
            { 1, "Spectrometer" },
            { 2, "Titrator" },
            { 3, "Chromatograph" }
        };

        public static string GetInstrumentName(short productId) {
            string name;
            // Example: 2 gives "Titrator", while 99 is not in the table, so the result is "Unknown
            // instrument 99".
            return InstrumentNames.TryGetValue(productId, out name) ? name : "Unknown instrument " + productId;
        }
    }
}
