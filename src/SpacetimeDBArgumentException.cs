/*
 * Declares an argument exception type for this library, with a custom HResult constant that the
 * tests expect SpacetimeDBEmptyReducerNameException to report.
 */
using System;

namespace SpacetimeDB;

[Serializable]
public class SpacetimeDBArgumentException : ArgumentException
{
    /// <summary>
    /// The customer bit (0x20000000) keeps this code apart from .NET's own HResults.
    /// </summary>
    public const int SPACETIMEDB_EMPTY_REDUCER_NAME = unchecked((int)0xA0000001);

    public SpacetimeDBArgumentException(string message, string paramName)
        : base(message, paramName)
    {
    }

    public SpacetimeDBArgumentException(string message, string paramName, Exception innerException)
        : base(message, paramName, innerException)
    {
    }

    /// <summary>
    /// Lets the exception be rebuilt from serialized data, as the tests do through
    /// DataContractSerializer.
    /// </summary>
    protected SpacetimeDBArgumentException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context
    ) : base(info, context)
    {
    }
}
