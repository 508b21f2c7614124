/*
 * Declares an empty Loader class with no members of its own.
 */
namespace ObraTra.Client.Trend {
    public class Loader { }
}
