using System.Xml.Serialization;

using ixvono.Framework.Database.DatabaseExplorer;


namespace ixvono.Framework.Database.DatabaseExplorer
{
	/// <summary>
	/// A System Field Entity
	/// </summary>
	public class SystemField
	{
        #region Constructor(s)
        /// <summary>
        /// Constructor
        /// </summary>
        public SystemField() { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fieldName"></param>
        public SystemField(string fieldName)
        {
            // FieldName is what Database.IsSystemField is expected to compare against.
            this._fieldName = fieldName;
        }
        #endregion

		#region private variables
		private string _fieldName = "";
		#endregion

		#region public attributes
		/// <summary>
		/// Name of the System field
		/// </summary>
		public string FieldName
		{
			get	{return _fieldName;}
			set	{_fieldName = value;}
		}

		#endregion
	}

}
