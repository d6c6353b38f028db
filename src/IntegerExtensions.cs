/// <summary>
/// Helpers on <see cref="int"/>.
/// </summary>
public static class IntegerExtensions
{
	/// <summary>
	/// Returns value modulo modulus in [0, modulus), also for negative values: -1 Mod 4 is 3.
	/// </summary>
	public static int Mod(this int value, int modulus)
	{
		int result = value % modulus;
		return result < 0 ? result + modulus : result;
	}
}
