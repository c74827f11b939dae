/*
 * Describes one column of a table or routine for schema exploration and exposes the values of its
 * ColumnSchema record read-only: nullability, identity, type name, lengths, precision and
 * collation. DotNetType, Size and SqlType are not derived here; code inside the assembly has to
 * set them after construction. Subclasses answer the four abstract flags that say whether the
 * column sits in a unique index, a primary key, a foreign key or any index.
 */
using System;
using ixvono.Framework.Database.InformationSchema;
using System.Data.Common;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public abstract class Column : SchemaBase, IColumn
    {
        private ColumnSchema _columnSchema;
        private string _sqlType = "";
        private Type _dotNetType;
        private int _size;

        /// <summary>
        /// The column name comes from columnSchema.ColumnName, so columnSchema must not be null.
        /// </summary>
        public Column(object parent, Database database, ColumnSchema columnSchema)
            : base(columnSchema.ColumnName, parent, database)
        {
            _columnSchema = columnSchema;
        }

        #region Public Methods

        /// <summary>
        /// Internal so that subclasses in this assembly, such as RoutineParameterColumn, can cast
        /// it to their own schema type.
        /// </summary>
        internal ColumnSchema ColumnSchema
        {
            get
            {
                return _columnSchema;
            }
        }

        public bool IsIdentity
        {
            get
            {
                return _columnSchema.IsIdentity;
            }
        }

        public int OrdinalPosition
        {
            get
            {
                return _columnSchema.OrdinalPosition;
            }
        }

        public string ColumnDefault
        {
            get
            {
                return _columnSchema.ColumnDefault;
            }
        }

        public bool IsNullable
        {
            get
            {
                return _columnSchema.IsNullable;
            }
        }

        public bool IsComputed
        {
            get
            {
                return _columnSchema.IsComputed;
            }
        }

        public string DataType
        {
            get
            {
                return _columnSchema.DataType;
            }
        }

        /// <summary>
        /// Null until set from inside the assembly; DateTimePrecision depends on it.
        /// </summary>
        public Type DotNetType
        {
            get
            {
                return _dotNetType;
            }
            internal set
            {
                _dotNetType = value;
            }
        }

        /// <summary>
        /// Stays 0 until set from inside the assembly.
        /// </summary>
        public int Size
        {
            get
            {
                return _size;
            }
            internal set
            {
                _size = value;
            }
        }

        public string SqlType
        {
            get
            {
                return _sqlType;
            }
            internal set
            {
                _sqlType = value;
            }
        }

        public int? CharacterMaximumLength
        {
            get
            {
                return _columnSchema.CharacterMaximumLength;
            }
        }

        public int? NumericPrecision
        {
            get
            {
                return _columnSchema.NumericPrecision;
            }
        }

        public int? NumericScale
        {
            get
            {
                return _columnSchema.NumericScale;
            }
        }

        public int? DateTimePrecision
        {
            get
            {
                // The check is exact type equality, so a column whose DotNetType is still null or
                // is any other type, such as DateTimeOffset, throws instead of returning null.
                if (DotNetType != typeof(DateTime))
                {
                    throw new NotSupportedException("Only the DateTime datatype supports DateTimePrecision");
                }

                return _columnSchema.DateTimePrecision;
            }
        }

        public string CollationName
        {
            get
            {
                return _columnSchema.CollationName;
            }
        }

        public string SafeFullName
        {
            get
            {
                // Wraps the bare name in brackets, e.g. "Order Date" becomes "[Order Date]".
                return string.Format("[{0}]", Name);
            }
        }

        #endregion

        #region Protected Methods

        public abstract bool InUnquieIndex
        {
            get;
        }

        public abstract bool InPrimaryKey
        {
            get;
        }

        public abstract bool InForeignKey
        {
            get;
        }

        public abstract bool HasIndex
        {
            get;
        }
        #endregion
    }
}
