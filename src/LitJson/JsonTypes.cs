/*
 * Delegate types for LitJson's custom exporters, importers and wrapper factories, in internal and
 * public generic forms, plus the Condition enum and per-member metadata pairing a MemberInfo with
 * its Type.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
