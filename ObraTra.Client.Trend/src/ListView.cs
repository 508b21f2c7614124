/*
 * Declares a ListView class with no state and an empty public constructor.
 */
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend {
    public class ListView {
        public ListView() {}
    }
}
