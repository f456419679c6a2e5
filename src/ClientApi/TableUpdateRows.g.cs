using System;
using System.Diagnostics.CodeAnalysis;
using SpacetimeDB;
using SpacetimeDB.ClientApi;

namespace SpacetimeDB.ClientApi
{
[SpacetimeDB.Type]
public partial record TableUpdateRows : SpacetimeDB.TaggedEnum<(
    SpacetimeDB.ClientApi.PersistentTableRows PersistentTable,
    SpacetimeDB.ClientApi.EventTableRows EventTable
)>
{
    public sealed partial record PersistentTable(SpacetimeDB.ClientApi.PersistentTableRows PersistentTable_) : TableUpdateRows
    {
        public override string ToString() => $"PersistentTable({SpacetimeDB.BSATN.StringUtil.GenericToString(PersistentTable_)})";
    }
    public sealed partial record EventTable(SpacetimeDB.ClientApi.EventTableRows EventTable_) : TableUpdateRows
    {
        public override string ToString() => $"EventTable({SpacetimeDB.BSATN.StringUtil.GenericToString(EventTable_)})";
    }

    public override int GetHashCode()
    {
        switch (this)
        {
            case PersistentTable(var inner):
                return inner == null ? 0 : inner.GetHashCode();
            case EventTable(var inner):
                return inner == null ? 0 : inner.GetHashCode();
            default:
                return 0;
        }
    }

    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<TableUpdateRows>
    {
        internal static readonly SpacetimeDB.ClientApi.PersistentTableRows.BSATN PersistentTableRW = new();
        internal static readonly SpacetimeDB.ClientApi.EventTableRows.BSATN EventTableRW = new();

        public TableUpdateRows Read(System.IO.BinaryReader reader) => reader.ReadByte() switch
        {
            0 => new PersistentTable(PersistentTableRW.Read(reader)),
            1 => new EventTable(EventTableRW.Read(reader)),
            _ => throw new System.InvalidOperationException("Invalid tag value, this state should be unreachable.")
        };

        public void Write(System.IO.BinaryWriter writer, TableUpdateRows value)
        {
            switch (value)
            {
                case PersistentTable(var inner):
                    {
                        writer.Write((byte)0);
                        PersistentTableRW.Write(writer, inner);
                        break;
                    }
                case EventTable(var inner):
                    {
                        writer.Write((byte)1);
                        EventTableRW.Write(writer, inner);
                        break;
                    }
            }
        }

        public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => registrar.RegisterType<TableUpdateRows>(_ => new SpacetimeDB.BSATN.AlgebraicType.Sum([
            new SpacetimeDB.BSATN.AggregateElement(nameof(PersistentTable), PersistentTableRW.GetAlgebraicType(registrar)),
            new SpacetimeDB.BSATN.AggregateElement(nameof(EventTable), EventTableRW.GetAlgebraicType(registrar))
        ]));

        SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<TableUpdateRows>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
    }
}
}
