/*
 * Shared base for the explored schema objects, holding a name, a parent, the owning database and a
 * collection of extended properties. Description and Alias are read on first use from the extended
 * properties "MS_Description" and "DE_Alias" and then kept in their fields. FullName defaults to
 * Name; subclasses override it where a schema prefix applies.
 */
using System;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public abstract class SchemaBase : ISchemaBase
    {
        private string _name;
        /// <summary>
        /// Typed as object so tables, routines and columns can share this base; each subclass casts
        /// it back in its own Parent property.
        /// </summary>
        private object _parent;
        private string _description = null;
        private string _alias = null;
        private ExtendedPropertyCollection _extendedProperties = new ExtendedPropertyCollection();
        private Database _database;

        public SchemaBase() { }

        public SchemaBase(string name, object parent, Database database)
        {
            _name = name;
            _parent = parent;
            _database = database;
        }

        #region Public Methods

        public Database Database
        {
            get
            {
                return _database;
            }
            protected set
            {
                _database = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Description
        {
            get
            {
                // An empty string counts as not yet loaded, so when there is no description the
                // lookup runs again on every read.
                if (string.IsNullOrEmpty(_description))
                {
                    if (ExtendedProperties.Contains("MS_Description"))
                    {
                        _description = ExtendedProperties["MS_Description"].Value;
                    }
                    else
                    {
                        _description = "";
                    }

                }
                return _description;
            }
            protected set
            {
                _description = value;
            }
        }

        //Place the alias in the extended properties with the key of "DE_Alias".
        public string Alias
        {
            get
            {
                if (string.IsNullOrEmpty(_alias))
                {
                    if (ExtendedProperties.Contains("DE_Alias"))
                    {
                        _alias = ExtendedProperties["DE_Alias"].Value;
                    }
                    else
                    {
                        // Without a "DE_Alias" property the alias is the name with spaces removed,
                        // e.g. "Order Details" gives "OrderDetails"; the result is cached, so a
                        // later change of Name doesn't change it.
                        _alias = Name.Replace(" ", "");
                    }

                }
                return _alias;
            }
            // Setting null or "" makes the next read work the alias out again.
            set
            {
                _alias = value;
            }
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                return _extendedProperties;
            }
        }

        public virtual string FullName
        {
            get
            {
                return Name;
            }
        }

        #endregion

        #region Protected Methods

        public object Parent
        {
            get
            {
                return _parent;
            }
            protected set
            {
                _parent = value;
            }
        }
        #endregion
    }
}
