/*
 * Defines a marker attribute whose constructor accepts a Type and keeps nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
