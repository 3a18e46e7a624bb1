/*
 * Flags enum: Serializing | Deserializing gives 3, both cases; Never is zero.
 */
using System;

namespace LitJson
{
	[Flags]
	public enum JsonIgnoreWhen
	{
		Never = 0,
		Serializing = 1,
		Deserializing = 2
	}
}
