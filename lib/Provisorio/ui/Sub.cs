// Provisório: pertence à área stubs.
namespace QuabeLor
{
    /// <summary>Handler with one argument (the card terminal's events and the keypad's change key use it).</summary>
    public delegate void Sub<T>(T arg);
}
