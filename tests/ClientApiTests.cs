/*
 * Unit tests for the client-API types: each binary serializer must read back what it writes, with
 * the exact bytes checked for ReducerResult and the tag byte checked for each TableUpdateRows
 * variant. Further tests register algebraic types through a recording registrar and check element
 * names, order and the Refs that link nested types. Others check value equality, hashing and
 * printing, the snake_case names the data-contract JSON serializer emits, and the constructors,
 * HResult and serialization of SpacetimeDBEmptyReducerNameException. RoundTrip and
 * SerializeAndReadBack share one write, rewind, read pattern, one for the binary format and one
 * for XmlObjectSerializer subclasses.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using SpacetimeDB;
using SpacetimeDB.BSATN;
using SpacetimeDB.ClientApi;
using Xunit;

public class ClientApiTests
{
    static (byte[] Bytes, T Back) RoundTrip<T>(IReadWrite<T> serializer, T value)
    {
        var stream = new MemoryStream();
        serializer.Write(new BinaryWriter(stream), value);
        stream.Position = 0;
        // ToArray copies the whole buffer regardless of Position, so it still returns every
        // written byte after the rewind, and the reader then starts at byte 0.
        return (stream.ToArray(), serializer.Read(new BinaryReader(stream)));
    }

    /// <summary>
    /// Wraps byte arrays into a BsatnRowList, so Rows([1, 2], [3]) is a list of two rows.
    /// </summary>
    static BsatnRowList Rows(params byte[][] rows) => new(rows.ToList());

    /// <summary>The caller's registrar: each type's Ref and the type it stands for.</summary>
    class Registrar : ITypeRegistrar
    {
        public readonly Dictionary<Type, (AlgebraicType.Ref Ref, AlgebraicType Type)> Types = new();
        int next;

        public AlgebraicType.Ref RegisterType<T>(Func<AlgebraicType.Ref, AlgebraicType> makeType)
        {
            // Ids count up from 0 in call order, and the Ref is handed to makeType before the
            // result is stored; registering the same type again overwrites its entry with a new
            // Ref.
            var typeRef = new AlgebraicType.Ref(next++);
            Types[typeof(T)] = (typeRef, makeType(typeRef));
            return typeRef;
        }
    }

    [Fact]
    public void ReducerResultRoundTripsFieldByField()
    {
        var ok = new ReducerResult(7, new Timestamp(1), new ReducerOutcome.Ok(default));
        var (bytes, back) = RoundTrip(new ReducerResult.BSATN(), ok);
        // 13 bytes: RequestId 7 as a little-endian u32 (07 00 00 00), Timestamp 1 as an i64 (01
        // and seven zeros), then tag 0 for Ok, whose Unit payload writes nothing.
        Assert.Equal([7, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0], bytes);
        Assert.Equal(ok, back);
        var err = new ReducerResult(8, new Timestamp(-2), new ReducerOutcome.Err("boom"));
        // A negative timestamp and a string payload check that the sign and the length-prefixed
        // UTF-8 text survive the round trip.
        Assert.Equal(err, RoundTrip(new ReducerResult.BSATN(), err).Back);
    }

    [Fact]
    public void SingleTableRowsRoundTrips()
    {
        var value = new SingleTableRows("players", Rows([1, 2], [3]));
        Assert.Equal(value, RoundTrip(new SingleTableRows.BSATN(), value).Back);
    }

    [Fact]
    public void TableUpdateRowsRoundTripsEachVariantAndRefusesUnknownTag()
    {
        TableUpdateRows persistent = new TableUpdateRows.PersistentTable(new PersistentTableRows(Rows([1]), Rows([2], [3])));
        TableUpdateRows events = new TableUpdateRows.EventTable(new EventTableRows(Rows([4])));
        foreach (var (value, tag) in new[] { (persistent, 0), (events, 1) })
        {
            var (bytes, back) = RoundTrip(new TableUpdateRows.BSATN(), value);
            // Only the first byte is compared with the tag; the rest of the value is checked
            // through record equality of the value read back.
            Assert.Equal((tag, value), (bytes[0], back));
        }
        // Tag byte 2 lies past both variants, 0 and 1, so Read has to throw instead of returning a
        // value.
        Assert.Throws<InvalidOperationException>(() => new TableUpdateRows.BSATN().Read(new BinaryReader(new MemoryStream([2, 0, 0, 0, 0]))));
    }

    [Fact]
    public void GetAlgebraicTypeRegistersNamedOrderedElements()
    {
        var registrar = new Registrar();
        // Only these three types are registered directly; nested types such as ReducerOutcome and
        // EventTableRows reach Types through the calls these make.
        new ReducerResult.BSATN().GetAlgebraicType(registrar);
        new SingleTableRows.BSATN().GetAlgebraicType(registrar);
        new TableUpdateRows.BSATN().GetAlgebraicType(registrar);
        // These helpers cast the stored type to Product or Sum, so a type registered with the
        // other shape fails here with a cast error.
        AggregateElement[] Product<T>() => ((AlgebraicType.Product)registrar.Types[typeof(T)].Type).Elements;
        AggregateElement[] Sum<T>() => ((AlgebraicType.Sum)registrar.Types[typeof(T)].Type).Variants;

        Assert.Equal(["RequestId", "Timestamp", "Result"], Product<ReducerResult>().Select(e => e.Name));
        // The Result element holds the Ref registered for ReducerOutcome rather than its Sum
        // inline, so nested types are linked by reference.
        Assert.Equal(registrar.Types[typeof(ReducerOutcome)].Ref, Product<ReducerResult>()[2].AlgebraicType);
        Assert.Equal(["Ok", "Err"], Sum<ReducerOutcome>().Select(e => e.Name));
        Assert.Equal(["Table", "Rows"], Product<SingleTableRows>().Select(e => e.Name));
        Assert.Equal(["PersistentTable", "EventTable"], Sum<TableUpdateRows>().Select(e => e.Name));
        Assert.Equal(registrar.Types[typeof(EventTableRows)].Ref, Sum<TableUpdateRows>()[1].AlgebraicType);
    }

    [Fact]
    public void TypesCompareHashAndPrintByValue()
    {
        // Default-constructed records compare equal, share a hash code, and print their null
        // Result as null.
        Assert.True(new ReducerResult() == new ReducerResult());
        Assert.Equal(new ReducerResult().GetHashCode(), new ReducerResult().GetHashCode());
        Assert.EndsWith("Result = null }", new ReducerResult().ToString());
        var err = new ReducerResult(1, new Timestamp(2), new ReducerOutcome.Err("x"));
        Assert.True(err != new ReducerResult(1, new Timestamp(2), new ReducerOutcome.Err("y")));
        Assert.False(err == null);

        var rows = new SingleTableRows("t", Rows([1, 2]));
        Assert.True(rows == new SingleTableRows("t", Rows([1, 2])));
        Assert.Equal(rows.GetHashCode(), new SingleTableRows("t", Rows([1, 2])).GetHashCode());
        Assert.True(rows != new SingleTableRows("t", Rows([1, 3])));
        // An extra empty row makes the lists differ, which depends on the row-count check in
        // BsatnRowList.Equals.
        Assert.True(rows != new SingleTableRows("t", Rows([1, 2], [])));
        Assert.StartsWith("SingleTableRows { Table = t, Rows = ", rows.ToString());

        TableUpdateRows events = new TableUpdateRows.EventTable(new EventTableRows(Rows([5])));
        Assert.Equal(events, new TableUpdateRows.EventTable(new EventTableRows(Rows([5]))));
        Assert.Equal(events.GetHashCode(), new TableUpdateRows.EventTable(new EventTableRows(Rows([5]))).GetHashCode());
        // The same row bytes under the other variant must not compare equal.
        Assert.NotEqual(events, new TableUpdateRows.PersistentTable(new PersistentTableRows(Rows([5]), Rows())));
        Assert.StartsWith("EventTable(", events.ToString());
    }

    static (string Text, T Back) SerializeAndReadBack<T>(XmlObjectSerializer serializer, T value)
    {
        var stream = new MemoryStream();
        serializer.WriteObject(stream, value);
        stream.Position = 0;
        return (Encoding.UTF8.GetString(stream.ToArray()), (T)serializer.ReadObject(stream)!);
    }

    [Fact]
    public void DataContractSerializersUseSnakeCaseNames()
    {
        var result = new ReducerResult(3, new Timestamp(4), new ReducerOutcome.Err("bad"));
        var (json, back) = SerializeAndReadBack(new DataContractJsonSerializer(typeof(ReducerResult)), result);
        // Data-contract serializers write members in alphabetical order of their names when no
        // Order is set, hence request_id, result, timestamp.
        Assert.Matches("^{\"request_id\":3,\"result\":.*,\"timestamp\":", json);
        Assert.Equal(result, back);

        var rows = new SingleTableRows("t", Rows([1, 2], [3]));
        var (rowsJson, rowsBack) = SerializeAndReadBack(new DataContractJsonSerializer(typeof(SingleTableRows)), rows);
        // By the same alphabetical rule, rows comes before table.
        Assert.Matches("^{\"rows\":.*,\"table\":\"t\"}$", rowsJson);
        Assert.Equal(rows, rowsBack);
    }

    [Fact]
    public void EmptyReducerNameExceptionIsAnArgumentErrorWithItsOwnHResult()
    {
        var inner = new Exception("inner");
        var exceptions = new[]
        {
            new SpacetimeDBEmptyReducerNameException(),
            new SpacetimeDBEmptyReducerNameException("name"),
            new SpacetimeDBEmptyReducerNameException("message", "name"),
            new SpacetimeDBEmptyReducerNameException("message", inner),
            new SpacetimeDBEmptyReducerNameException("message", "name", inner),
        };
        Assert.All(exceptions, e => Assert.Equal(SpacetimeDBArgumentException.SPACETIMEDB_EMPTY_REDUCER_NAME, e.HResult));
        // The one-string constructor takes a parameter name, while the two-string one takes a
        // message and then a name.
        Assert.Equal([null, "name", "name", null, "name"], exceptions.Select(e => e.ParamName));
        Assert.Equal([null, null, null, inner, inner], exceptions.Select(e => e.InnerException));
        Assert.StartsWith("Empty reducer name received from server", exceptions[1].Message);
        Assert.StartsWith("message", exceptions[2].Message);

        // The explicit void return type makes the lambda an Action, which picks that overload of
        // ThrowsAny.
        var caught = Assert.ThrowsAny<ArgumentException>(void () => throw exceptions[1]);
        Assert.IsAssignableFrom<SpacetimeDBArgumentException>(caught);

        // DataContractSerializer rebuilds the exception through its serialization constructor, so
        // the message, parameter name and HResult must all survive the trip.
        var (_, back) = SerializeAndReadBack(new DataContractSerializer(typeof(SpacetimeDBEmptyReducerNameException)), exceptions[2]);
        Assert.Equal((exceptions[2].Message, "name", exceptions[2].HResult), (back.Message, back.ParamName, back.HResult));
    }
}
