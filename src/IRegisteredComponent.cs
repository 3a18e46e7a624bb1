/*
 * Interface whose implementers return a Type from GetRegisteredComponentBaseClassType.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
