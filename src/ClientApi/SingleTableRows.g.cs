using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using SpacetimeDB;
using SpacetimeDB.ClientApi;

namespace SpacetimeDB.ClientApi
{
[SpacetimeDB.Type]
[DataContract]
public sealed partial class SingleTableRows : System.IEquatable<SingleTableRows>, SpacetimeDB.BSATN.IStructuralReadWrite
{
    [DataMember(Name = "table")]
    public string Table;
    [DataMember(Name = "rows")]
    public SpacetimeDB.ClientApi.BsatnRowList Rows;

    public SingleTableRows(
        string Table,
        SpacetimeDB.ClientApi.BsatnRowList Rows
    )
    {
        this.Table = Table;
        this.Rows = Rows;
    }

    public SingleTableRows()
    {
        this.Table = "";
        this.Rows = new();
    }

    object SpacetimeDB.BSATN.IStructuralReadWrite.GetSerializer() => new BSATN();

    public void ReadFields(System.IO.BinaryReader reader)
    {
        Table = BSATN.TableRW.Read(reader);
        Rows = BSATN.RowsRW.Read(reader);
    }

    public void WriteFields(System.IO.BinaryWriter writer)
    {
        BSATN.TableRW.Write(writer, Table);
        BSATN.RowsRW.Write(writer, Rows);
    }
    
    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<SingleTableRows>
    {
        internal static readonly SpacetimeDB.BSATN.String TableRW = new();
        internal static readonly SpacetimeDB.ClientApi.BsatnRowList.BSATN RowsRW = new();

        public SingleTableRows Read(System.IO.BinaryReader reader)
        {
            var result = new SingleTableRows();
            result.ReadFields(reader);
            return result;
        }

        public void Write(System.IO.BinaryWriter writer, SingleTableRows value)
        {
            value.WriteFields(writer);
        }

        public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => registrar.RegisterType<SingleTableRows>(_ => new SpacetimeDB.BSATN.AlgebraicType.Product([
            new SpacetimeDB.BSATN.AggregateElement(nameof(Table), TableRW.GetAlgebraicType(registrar)),
            new SpacetimeDB.BSATN.AggregateElement(nameof(Rows), RowsRW.GetAlgebraicType(registrar))
        ]));

        SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<SingleTableRows>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
    }

    public override string ToString() => $"SingleTableRows {{ Table = {SpacetimeDB.BSATN.StringUtil.GenericToString(Table)}, Rows = {SpacetimeDB.BSATN.StringUtil.GenericToString(Rows)} }}";

    public override int GetHashCode()
    {
        var hashTable = (Table is null ? 0 : Table.GetHashCode());
        var hashRows = (Rows is null ? 0 : Rows.GetHashCode());
        return hashTable ^ hashRows;
    }

    public bool Equals(SingleTableRows? that)
    {
        if (((object?)that) == null) return false;
        var eqTable = (Table is null && that.Table is null) || (Table is not null && Table.Equals(that.Table));
        var eqRows = (Rows is null && that.Rows is null) || (Rows is not null && Rows.Equals(that.Rows));
        return eqTable && eqRows;
    }
    public override bool Equals(object? that)
    {
        if (that == null)
        {
            return false;
        }
        var that_ = that as SingleTableRows;
        if (that_ == null)
        {
            return false;
        }
        return Equals(that_);
    }
    public static bool operator ==(SingleTableRows this_, SingleTableRows that)
    {
        if ((object?)this_ == null || (object?)that == null)
        {
            return object.Equals(this_, that);
        }
        return this_.Equals(that);
    }
    public static bool operator !=(SingleTableRows this_, SingleTableRows that)
    {
        if ((object?)this_ == null || (object?)that == null)
        {
            return !object.Equals(this_, that);
        }
        return !this_.Equals(that);
    }
}
}
