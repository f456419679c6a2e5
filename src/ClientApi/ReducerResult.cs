/*
 * Holds one reducer result (a request id, a timestamp and a reducer outcome), with value equality
 * and BSATN binary encoding. The nested BSATN struct reads by creating an empty instance and
 * filling its fields, and writes by handing the fields to their shared readers/writers. Reading,
 * writing and the registered product type all use the same field order: RequestId, Timestamp, then
 * Result. The same three fields drive equality, hashing and ToString.
 */
#nullable enable

using System;
using System.Runtime.Serialization;
using SpacetimeDB.BSATN;

namespace SpacetimeDB.ClientApi
{
	[SpacetimeDB.Type]
	[DataContract]
	public sealed partial class ReducerResult : SpacetimeDB.BSATN.IStructuralReadWrite, System.IEquatable<ReducerResult>
	{
		[DataMember(Name = "request_id")]
		public uint RequestId;
		[DataMember(Name = "timestamp")]
		public SpacetimeDB.Timestamp Timestamp;
		[DataMember(Name = "result")]
		public ReducerOutcome Result;

		public ReducerResult(
			uint RequestId,
			SpacetimeDB.Timestamp Timestamp,
			ReducerOutcome Result
		)
		{
			this.RequestId = RequestId;
			this.Timestamp = Timestamp;
			this.Result = Result;
		}

		public ReducerResult()
		{
			// Result stays null until ReadFields fills it; BSATN.Read relies on this empty
			// constructor.
			this.Result = null!;
		}

		object SpacetimeDB.BSATN.IStructuralReadWrite.GetSerializer() => new BSATN();

		public void ReadFields(System.IO.BinaryReader reader)
		{
			// The order here must match WriteFields and the element order in GetAlgebraicType, or
			// the bytes would be decoded into the wrong fields.
			RequestId = BSATN.RequestIdRW.Read(reader);
			Timestamp = BSATN.TimestampRW.Read(reader);
			Result = BSATN.ResultRW.Read(reader);
		}

		public void WriteFields(System.IO.BinaryWriter writer)
		{
			BSATN.RequestIdRW.Write(writer, RequestId);
			BSATN.TimestampRW.Write(writer, Timestamp);
			BSATN.ResultRW.Write(writer, Result);
		}

		public override string ToString() =>
			$"ReducerResult {{ RequestId = {SpacetimeDB.BSATN.StringUtil.GenericToString(RequestId)}, Timestamp = {SpacetimeDB.BSATN.StringUtil.GenericToString(Timestamp)}, Result = {SpacetimeDB.BSATN.StringUtil.GenericToString(Result)} }}";

		public override int GetHashCode()
		{
			var RequestIdHash = RequestId.GetHashCode();
			var TimestampHash = Timestamp.GetHashCode();
			// A null Result hashes as 0, so an instance that has not been read yet can still be
			// hashed.
			var ResultHash = Result == null ? 0 : Result.GetHashCode();
			// XOR of the three field hashes, so instances that Equals treats as equal also get
			// equal hashes.
			return RequestIdHash ^ TimestampHash ^ ResultHash;
		}

		public bool Equals(ReducerResult? that)
		{
			if (that is null)
			{
				return false;
			}
			var RequestIdEqual = RequestId.Equals(that.RequestId);
			var TimestampEqual = Timestamp.Equals(that.Timestamp);
			// Two null Results count as equal, while a null on only one side makes the instances
			// unequal.
			var ResultEqual = Result != null
				? Result.Equals(that.Result)
				: that.Result == null;
			return RequestIdEqual
				&& TimestampEqual
				&& ResultEqual;
		}

		public override bool Equals(object? that)
		{
			if (that == null)
			{
				return false;
			}
			// The as cast yields null for any other type, so such comparisons return false.
			var that_ = that as ReducerResult;
			if (that_ == null)
			{
				return false;
			}
			return Equals(that_);
		}

		public static bool operator ==(ReducerResult this_, ReducerResult that)
		{
			// The casts to object stop this check from calling the operator again; object.Equals
			// returns true only when both sides are null.
			if ((object)this_ == null || (object)that == null)
			{
				return object.Equals(this_, that);
			}
			return this_.Equals(that);
		}

		public static bool operator !=(ReducerResult this_, ReducerResult that)
		{
			if ((object)this_ == null || (object)that == null)
			{
				return !object.Equals(this_, that);
			}
			return !this_.Equals(that);
		}
		public readonly struct BSATN : IReadWrite<ReducerResult>
		{
			/// <summary>
			/// These static instances are shared by every read and write of this type.
			/// </summary>
			internal static readonly SpacetimeDB.BSATN.U32 RequestIdRW = new();
			internal static readonly SpacetimeDB.Timestamp.BSATN TimestampRW = new();
			internal static readonly ReducerOutcome.BSATN ResultRW = new();

			public ReducerResult Read(System.IO.BinaryReader reader)
			{
				ReducerResult result = new();
				result.ReadFields(reader);
				return result;
			}

			public void Write(System.IO.BinaryWriter writer, ReducerResult value)
			{
				value.WriteFields(writer);
			}

			public SpacetimeDB.BSATN.AlgebraicType.Ref GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar)
			{
				return registrar.RegisterType<ReducerResult>(_ => new SpacetimeDB.BSATN.AlgebraicType.Product(new SpacetimeDB.BSATN.AggregateElement[]
				{
					new SpacetimeDB.BSATN.AggregateElement(nameof(RequestId), RequestIdRW.GetAlgebraicType(registrar)),
					new SpacetimeDB.BSATN.AggregateElement(nameof(Timestamp), TimestampRW.GetAlgebraicType(registrar)),
					new SpacetimeDB.BSATN.AggregateElement(nameof(Result), ResultRW.GetAlgebraicType(registrar))
				}));
			}
			/// <summary>
			/// Forwards to the public overload, so calls through the interface get the same
			/// registered reference.
			/// </summary>
			SpacetimeDB.BSATN.AlgebraicType SpacetimeDB.BSATN.IReadWrite<ReducerResult>.GetAlgebraicType(SpacetimeDB.BSATN.ITypeRegistrar registrar) => GetAlgebraicType(registrar);
		}
	}
}
