// Stand-in for the binary-format runtime package that src/ is written against: only the members
// that src/ calls, writing little-endian as System.IO.BinaryWriter does.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using SpacetimeDB.BSATN;

namespace SpacetimeDB
{
	public sealed class TypeAttribute : Attribute { }

	/// <summary>Base of sum types; DataContract so that data-contract serializers accept records derived from it.</summary>
	[DataContract]
	public abstract record TaggedEnum<Variants>
		where Variants : struct, ITuple;

	public record struct Timestamp(long MicrosecondsSinceUnixEpoch)
	{
		public readonly struct BSATN : IReadWrite<Timestamp>
		{
			public Timestamp Read(BinaryReader reader) => new(reader.ReadInt64());
			public void Write(BinaryWriter writer, Timestamp value) => writer.Write(value.MicrosecondsSinceUnixEpoch);
			public AlgebraicType GetAlgebraicType(ITypeRegistrar registrar) => new AlgebraicType.I64();
		}
	}

	public readonly record struct Unit
	{
		public readonly struct BSATN : IReadWrite<Unit>
		{
			public Unit Read(BinaryReader reader) => default;
			public void Write(BinaryWriter writer, Unit value) { }
			public AlgebraicType GetAlgebraicType(ITypeRegistrar registrar) => new AlgebraicType.Product([]);
		}
	}
}

namespace SpacetimeDB.BSATN
{
	public interface IStructuralReadWrite
	{
		void ReadFields(BinaryReader reader);
		void WriteFields(BinaryWriter writer);
		object GetSerializer();
	}

	public interface IReadWrite<T>
	{
		T Read(BinaryReader reader);
		void Write(BinaryWriter writer, T value);
		AlgebraicType GetAlgebraicType(ITypeRegistrar registrar);
	}

	public interface ITypeRegistrar
	{
		AlgebraicType.Ref RegisterType<T>(Func<AlgebraicType.Ref, AlgebraicType> makeType);
	}

	public sealed record AggregateElement(string Name, AlgebraicType AlgebraicType);

	public abstract record AlgebraicType
	{
		public sealed record Ref(int Id) : AlgebraicType;
		public sealed record Product(AggregateElement[] Elements) : AlgebraicType;
		public sealed record Sum(AggregateElement[] Variants) : AlgebraicType;
		public sealed record Array(AlgebraicType ElementType) : AlgebraicType;
		public sealed record U8 : AlgebraicType;
		public sealed record U32 : AlgebraicType;
		public sealed record I64 : AlgebraicType;
		public sealed record String : AlgebraicType;
	}

	public readonly struct U32 : IReadWrite<uint>
	{
		public uint Read(BinaryReader reader) => reader.ReadUInt32();
		public void Write(BinaryWriter writer, uint value) => writer.Write(value);
		public AlgebraicType GetAlgebraicType(ITypeRegistrar registrar) => new AlgebraicType.U32();
	}

	/// <summary>A u32 byte count, then the UTF-8 bytes.</summary>
	public readonly struct String : IReadWrite<string>
	{
		public string Read(BinaryReader reader) => Encoding.UTF8.GetString(reader.ReadBytes((int)reader.ReadUInt32()));

		public void Write(BinaryWriter writer, string value)
		{
			var bytes = Encoding.UTF8.GetBytes(value);
			writer.Write((uint)bytes.Length);
			writer.Write(bytes);
		}

		public AlgebraicType GetAlgebraicType(ITypeRegistrar registrar) => new AlgebraicType.String();
	}

	public static class StringUtil
	{
		public static string GenericToString(object? value) => value?.ToString() ?? "null";
	}
}
