/*
 * Marker attribute taking a Type; its constructor ignores the argument.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
	public MonoPInvokeCallbackAttribute (Type type) {
	}
}
