/*
 * Internal parser token enum; values count up from None at 65536, so Number is 65537.
 */
namespace LitJson
{
	internal enum ParserToken
	{
		None = 65536,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,

		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,

		End,
		Epsilon
	}
}
