/*
 * Two byte values: 0, spelled DONT_REQUIRE_LISTENER or NOT_REQUIRE_LISTENER, and 1,
 * REQUIRE_LISTENER.
 */
namespace PrideLor.Client.Common.Messengers
{
    public enum MessengerMode : byte
    {
        DONT_REQUIRE_LISTENER,
        REQUIRE_LISTENER,
        NOT_REQUIRE_LISTENER = DONT_REQUIRE_LISTENER
    }
}
