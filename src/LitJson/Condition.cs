/*
 * Internal enum naming five parse conditions in the LitJson namespace.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
