/*
 * Helpers that move values between .NET code and database readers or commands.
 */
using System.Data;
using System.Text;
using ixvono.Framework.Reflection;

namespace ixvono.Framework.Database
{

    public static class DataAccessExtension
	{

        /// <summary>
        /// Appends the first column of every row into one string and passes it to
        /// Serializer.Deserialize, so a value split across rows is rejoined. The reader is
        /// disposed, and no text gives default(T).
        /// </summary>
        public static T DeserializeObject<T>(this IDataReader dr)
        {

            using ( dr )
            {

                StringBuilder data = new StringBuilder();

                while (dr.Read())
                {
                    data.Append(dr[0]);
                }

                if ( data.Length > 0 ) return Serializer.Deserialize<T>(data.ToString());

                return default(T);

            }

        }

        /// <summary>
        /// Strips down NULL's to DBNull's
        /// </summary>
        public static object DatabaseValue(object value)
        {
            return value==null ? System.DBNull.Value : value;
        }

	}

}
