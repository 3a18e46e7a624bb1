/*
 * Public enum of the token kinds a JSON reader can report.
 */
namespace LitJson
{
	public enum JsonToken
	{
		None,

		ObjectStart,
		PropertyName,
		ObjectEnd,

		ArrayStart,
		ArrayEnd,

		Int,
		Long,
		Double,

		String,

		Boolean,
		Null
	}
}
