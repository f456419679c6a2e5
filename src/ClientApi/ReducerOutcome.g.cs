using System.Runtime.Serialization;

namespace SpacetimeDB.ClientApi
{
[SpacetimeDB.Type]
[DataContract]
[KnownType(typeof(Ok))]
[KnownType(typeof(Err))]
public partial record ReducerOutcome : SpacetimeDB.TaggedEnum<(
    SpacetimeDB.Unit Ok,
    string Err
)>
{
    [DataContract]
    public sealed partial record Ok([property: DataMember] SpacetimeDB.Unit Ok_) : ReducerOutcome
    {
        public override string ToString() => $"Ok({SpacetimeDB.BSATN.StringUtil.GenericToString(Ok_)})";
    }
    [DataContract]
    public sealed partial record Err([property: DataMember] string Err_) : ReducerOutcome
    {
        public override string ToString() => $"Err({SpacetimeDB.BSATN.StringUtil.GenericToString(Err_)})";
    }

    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<ReducerOutcome>
    {
        internal static readonly SpacetimeDB.Unit.BSATN OkRW = new();
        internal static readonly SpacetimeDB.BSATN.String ErrRW = new();

        public ReducerOutcome Read(System.IO.BinaryReader reader) => reader.ReadByte() switch
        {
            0 => new Ok(OkRW.Read(reader)),
            1 => new Err(ErrRW.Read(reader)),
            _ => throw new System.InvalidOperationException("Invalid tag value, this state should be unreachable.")
        };

        public void Write(System.IO.BinaryWriter writer, ReducerOutcome value)
        {
            switch (value)
            {
                case Ok(var inner):
                    {
                        writer.Write((byte)0);
                        OkRW.Write(writer, inner);
                        break;
                    }
                case Err(var inner):
                    {
                        writer.Write((byte)1);
                        ErrRW.Write(writer, inner);
                        break;
                    }
            }
        }

        public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => registrar.RegisterType<ReducerOutcome>(_ => new SpacetimeDB.BSATN.AlgebraicType.Sum([
            new SpacetimeDB.BSATN.AggregateElement(nameof(Ok), OkRW.GetAlgebraicType(registrar)),
            new SpacetimeDB.BSATN.AggregateElement(nameof(Err), ErrRW.GetAlgebraicType(registrar))
        ]));

        SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<ReducerOutcome>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
    }
}
}
