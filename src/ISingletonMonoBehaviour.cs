/// <summary>
/// Interface exposing a read-only flag, isSingletonObject, to its implementers.
/// </summary>
interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
