/*
 * Option sets for the database explorer; RelationshipTypeEnum is a Flags enum whose values are
 * distinct powers of two, so they can be combined.
 */
using System;

namespace ixvono.Framework.Database.DatabaseExplorer
{
	public enum RoutineParameterDirection
	{
		In,
		Out,
		InOut
	}

	public enum TableOrderEnum
	{
		InsertOrder,
		DeleteOrder
	}


	public enum ConstraintTypeEnum
	{
		Unknown,
		None,
		PrimaryKey,
		ForeignKey,
		Unique,
		Check
	}

	[Flags]
	public enum RelationshipTypeEnum
	{
		Unknown =1,
		OneToOne =2,
		OneToMany=4,
		ManyToOne=8,
		ManyToMany=16,
		Recursive=32,
		Derived=64
	}
}
