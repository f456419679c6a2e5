/*
 * Prints, for two sample values, the hex of their binary encoding and the value read back from
 * those bytes, then prints one ReducerResult as JSON through the data-contract serializer.
 */
using System.Runtime.Serialization.Json;
using System.Text;
using SpacetimeDB;
using SpacetimeDB.BSATN;
using SpacetimeDB.ClientApi;

RoundTrip(new ReducerResult(1, new Timestamp(1_700_000_000_000_000), new ReducerOutcome.Err("no such player")), new ReducerResult.BSATN());
RoundTrip<TableUpdateRows>(new TableUpdateRows.EventTable(new EventTableRows(new BsatnRowList([[1, 2, 3]]))), new TableUpdateRows.BSATN());

var json = new MemoryStream();
new DataContractJsonSerializer(typeof(ReducerResult)).WriteObject(json, new ReducerResult(2, new Timestamp(0), new ReducerOutcome.Ok(default)));
Console.WriteLine(Encoding.UTF8.GetString(json.ToArray()));

static void RoundTrip<T>(T value, IReadWrite<T> serializer)
{
    var stream = new MemoryStream();
    serializer.Write(new BinaryWriter(stream), value);
    Console.WriteLine(Convert.ToHexString(stream.ToArray()));
    // Rewinds to the first written byte; without it the reader would start at the end of the
    // stream and find nothing to read.
    stream.Position = 0;
    Console.WriteLine(serializer.Read(new BinaryReader(stream)));
}
