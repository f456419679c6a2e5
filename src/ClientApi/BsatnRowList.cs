/*
 * Holds encoded rows as raw byte arrays and gives the list value equality and a binary form.
 * Equals compares rows pairwise by content, and GetHashCode feeds every row's bytes into one hash,
 * so lists with the same rows in the same order compare and hash alike even though byte[] itself
 * compares by reference. The nested BSATN struct writes and reads the layout in its summary and
 * reports the type as an array of arrays of bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SpacetimeDB.ClientApi
{
/// <summary>
/// A list of rows, each the binary form of one table row.
/// </summary>
[DataContract]
public sealed partial class BsatnRowList : System.IEquatable<BsatnRowList>
{
    [DataMember(Name = "rows")]
    public List<byte[]> Rows;

    public BsatnRowList(List<byte[]> Rows)
    {
        this.Rows = Rows;
    }

    public BsatnRowList()
    {
        // Starts empty so that Read can add the decoded rows one by one.
        this.Rows = new();
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        foreach (var row in Rows)
        {
            hash.AddBytes(row);
        }
        return hash.ToHashCode();
    }

    /// <summary>
    /// The count check is needed because Zip stops at the shorter list; without it rows [1,2] and
    /// rows [1,2],[] would compare equal.
    /// </summary>
    public bool Equals(BsatnRowList? that) =>
        that is not null && Rows.Count == that.Rows.Count && Rows.Zip(that.Rows).All(pair => pair.First.AsSpan().SequenceEqual(pair.Second));

    public override bool Equals(object? that) => Equals(that as BsatnRowList);

    /// <summary>
    /// A u32 row count, then each row as a u32 byte count and its bytes.
    /// </summary>
    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<BsatnRowList>
    {
        public BsatnRowList Read(System.IO.BinaryReader reader)
        {
            var result = new BsatnRowList();
            for (var count = reader.ReadUInt32(); count > 0; count--)
            {
                result.Rows.Add(reader.ReadBytes((int)reader.ReadUInt32()));
            }
            return result;
        }

        public void Write(System.IO.BinaryWriter writer, BsatnRowList value)
        {
            // Rows [1,2] and [3] give 02000000, then 02000000 0102, then 01000000 03.
            writer.Write((uint)value.Rows.Count);
            foreach (var row in value.Rows)
            {
                writer.Write((uint)row.Length);
                writer.Write(row);
            }
        }

        public SpacetimeDB.BSATN.AlgebraicType GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) =>
            new SpacetimeDB.BSATN.AlgebraicType.Array(new SpacetimeDB.BSATN.AlgebraicType.Array(new SpacetimeDB.BSATN.AlgebraicType.U8()));
    }
}
}
