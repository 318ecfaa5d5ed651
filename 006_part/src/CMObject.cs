/// <summary>
/// The base every SConfigStore record, collection and enumerator starts with. Each of those
/// structs holds it as its first field, so a pointer to the struct also points at its CMObject.
/// </summary>
internal struct CMObject {
	internal int Id;
	internal int State;
}

internal partial class Module1 {
	/// <summary>
	/// The CMObject copy assignment: copies the CMObject part of r into o and returns o.
	/// </summary>
	internal static unsafe CMObject* akgb( CMObject* o, CMObject* r ) {
		*o = *r;
		return ( o );
	}
}
