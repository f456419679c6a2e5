namespace SpacetimeDB.ClientApi
{
[SpacetimeDB.Type]
public sealed partial record EventTableRows(SpacetimeDB.ClientApi.BsatnRowList Events)
{
    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<EventTableRows>
    {
        internal static readonly SpacetimeDB.ClientApi.BsatnRowList.BSATN EventsRW = new();

        public EventTableRows Read(System.IO.BinaryReader reader) => new(EventsRW.Read(reader));

        public void Write(System.IO.BinaryWriter writer, EventTableRows value) => EventsRW.Write(writer, value.Events);

        public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => registrar.RegisterType<EventTableRows>(_ => new SpacetimeDB.BSATN.AlgebraicType.Product([
            new SpacetimeDB.BSATN.AggregateElement(nameof(Events), EventsRW.GetAlgebraicType(registrar))
        ]));

        SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<EventTableRows>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
    }
}
}
