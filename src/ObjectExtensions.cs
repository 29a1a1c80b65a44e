/// <summary>
/// Adds an IsNull test to any reference, true only for null.
/// </summary>
public static class ObjectExtensions {
	public static bool IsNull (this object o) {
		return o == null;
	}
}
