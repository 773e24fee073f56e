/// <summary>
/// Two values, zero and one, that select whether a listener is required.
/// </summary>
public enum MessengerMode
{
    DONT_REQUIRE_LISTENER = 0,
    REQUIRE_LISTENER = 1
}
