namespace SpacetimeDB.ClientApi
{
[SpacetimeDB.Type]
public sealed partial record PersistentTableRows(SpacetimeDB.ClientApi.BsatnRowList Inserts, SpacetimeDB.ClientApi.BsatnRowList Deletes)
{
    public readonly partial struct BSATN : SpacetimeDB.BSATN.IReadWrite<PersistentTableRows>
    {
        internal static readonly SpacetimeDB.ClientApi.BsatnRowList.BSATN RowsRW = new();

        public PersistentTableRows Read(System.IO.BinaryReader reader) => new(RowsRW.Read(reader), RowsRW.Read(reader));

        public void Write(System.IO.BinaryWriter writer, PersistentTableRows value)
        {
            RowsRW.Write(writer, value.Inserts);
            RowsRW.Write(writer, value.Deletes);
        }

        public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => registrar.RegisterType<PersistentTableRows>(_ => new SpacetimeDB.BSATN.AlgebraicType.Product([
            new SpacetimeDB.BSATN.AggregateElement(nameof(Inserts), RowsRW.GetAlgebraicType(registrar)),
            new SpacetimeDB.BSATN.AggregateElement(nameof(Deletes), RowsRW.GetAlgebraicType(registrar))
        ]));

        SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<PersistentTableRows>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
    }
}
}
