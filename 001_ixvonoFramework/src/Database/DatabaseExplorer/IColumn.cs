/*
 * Column contract over ISchemaBase: position, default, nullability, identity and computed flags,
 * SQL type with length, precision, scale and collation, a mapped .NET Type, and key and index
 * flags.
 */
using System;

namespace ixvono.Framework.Database.DatabaseExplorer
{
	public interface IColumn : ISchemaBase
	{
		bool IsIdentity{get;}
		int OrdinalPosition{get;}
		string ColumnDefault{get;}
		bool IsNullable{get;}
		bool IsComputed{get;}
		string DataType{get;}
		Type DotNetType{get;}
		int? CharacterMaximumLength{get;}
		int? NumericPrecision{get;}
		int? NumericScale{get;}
		int? DateTimePrecision{get;}
		string CollationName{get;}
		bool InUnquieIndex { get; }
		bool InPrimaryKey { get; }
		bool InForeignKey { get; }
		bool HasIndex { get; }

	}
}
