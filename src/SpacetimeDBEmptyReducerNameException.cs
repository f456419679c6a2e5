/*
 * Defines the argument exception raised for an empty reducer name from the server; every public
 * constructor forwards message, parameter name and inner exception to the base class, then sets
 * the same HResult code so callers can tell this case apart.
 */
using System;

namespace SpacetimeDB;

[Serializable]
public class SpacetimeDBEmptyReducerNameException : SpacetimeDBArgumentException
{
    public SpacetimeDBEmptyReducerNameException()
        : base("Empty reducer name received from server", null)
    {
        // HResult is assigned after the base call because the base constructors take no code
        // argument.
        HResult = SPACETIMEDB_EMPTY_REDUCER_NAME;
    }

    public SpacetimeDBEmptyReducerNameException(string paramName)
        : base("Empty reducer name received from server", paramName)
    {
        HResult = SPACETIMEDB_EMPTY_REDUCER_NAME;
    }

    public SpacetimeDBEmptyReducerNameException(string message, string paramName)
        : base(message, paramName)
    {
        HResult = SPACETIMEDB_EMPTY_REDUCER_NAME;
    }

    /// <summary>
    /// Passes null as the parameter name.
    /// </summary>
    public SpacetimeDBEmptyReducerNameException(string message, Exception innerException)
        : base(message, null, innerException)
    {
        HResult = SPACETIMEDB_EMPTY_REDUCER_NAME;
    }

    public SpacetimeDBEmptyReducerNameException(string message, string paramName, Exception innerException)
        : base(message, paramName, innerException)
    {
        HResult = SPACETIMEDB_EMPTY_REDUCER_NAME;
    }

    /// <summary>
    /// Used for deserialization; it sets no HResult itself and leaves all state to the base
    /// constructor.
    /// </summary>
    protected SpacetimeDBEmptyReducerNameException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context
    ) : base(info, context)
    {
    }
}
