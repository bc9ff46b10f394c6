/*
 * Describes a cube and how to reach it (server, database, cube, connection details, credentials,
 * view identity, and the dimension and measure name lists), keeping each value as a named entry in
 * the keyed store inherited from GenericConfiguration. Each property passes straight through: the
 * getter calls GetValue<T> and the setter calls SetValue, both with a key equal to the property
 * name. ToString walks that store and writes every non-null entry as a 'key:value;' line. String
 * lists are written inline as comma-separated items.
 */
using System;
using System.Collections.Generic;

using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap;


namespace Calrivex.Meta.Document
{
    public class MetaCube : GenericConfiguration
    {
        /// <summary>
        /// Every property below follows one rule: the literal key given to GetValue and to SetValue
        /// must be identical. If only one side is renamed, the getter reads an entry the setter
        /// never writes.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual String ServerName
        {
            get { return base.GetValue<String>("ServerName"); }
            set { SetValue("ServerName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DataBaseName
        {
            get { return base.GetValue<String>("DataBaseName"); }
            set { SetValue("DataBaseName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String CubeName
        {
            get { return base.GetValue<String>("CubeName"); }
            set { SetValue("CubeName", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String ConnectionName
        {
            get { return base.GetValue<String>("ConnectionName"); }
            set { SetValue("ConnectionName", value); }
        }


        /// <summary>
        /// ConnectionType and ServerType store enum values, and ToString prints them through the
        /// enum's own ToString, which gives the member name for defined values.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual ConnectionTypeEnum ConnectionType
        {
            get { return base.GetValue<ConnectionTypeEnum>("ConnectionType"); }
            set { SetValue("ConnectionType", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual ServerTypeEnum ServerType
        {
            get { return base.GetValue<ServerTypeEnum>("ServerType"); }
            set { SetValue("ServerType", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String ConnectionString
        {
            get { return base.GetValue<String>("ConnectionString"); }
            set { SetValue("ConnectionString", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Uri
        {
            get { return base.GetValue<String>("Uri"); }
            set { SetValue("Uri", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Proxy
        {
            get { return base.GetValue<String>("Proxy"); }
            set { SetValue("Proxy", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Username
        {
            get { return base.GetValue<String>("Username"); }
            set { SetValue("Username", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String Password
        {
            get { return base.GetValue<String>("Password"); }
            set { SetValue("Password", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String DataSourceInfo
        {
            get { return base.GetValue<String>("DataSourceInfo"); }
            set { SetValue("DataSourceInfo", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String ViewKey
        {
            get { return base.GetValue<String>("ViewKey"); }
            set { SetValue("ViewKey", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual String CubeViewName
        {
            get { return base.GetValue<String>("CubeViewName"); }
            set { SetValue("CubeViewName", value); }
        }


        /// <summary>
        /// CubeViewID holds an IPID object, and ToString prints whatever that type's ToString
        /// returns.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual Calrivex.Lib.Core.IPID CubeViewID
        {
            get { return base.GetValue<Calrivex.Lib.Core.IPID>("CubeViewID"); }
            set { SetValue("CubeViewID", value); }
        }


        [CalrivexIgnoreProperty]
        public virtual Boolean UseDimensionMeasureCompatibility
        {
            get { return base.GetValue<Boolean>("UseDimensionMeasureCompatibility"); }
            set { SetValue("UseDimensionMeasureCompatibility", value); }
        }


        /// <summary>
        /// DimensionsNames and MeasuresUniqueNames are IList&lt;String&gt; entries, the one value
        /// type ToString formats item by item in this class; any other value goes through its own
        /// ToString.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<String> DimensionsNames
        {
            get { return base.GetValue<IList<String>>("DimensionsNames"); }
            set { SetValue("DimensionsNames", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual IList<String> MeasuresUniqueNames
        {
            get { return base.GetValue<IList<String>>("MeasuresUniqueNames"); }
            set { SetValue("MeasuresUniqueNames", value); }
        }

        // to string method

        public override String ToString()
        {
            // Builds the text by repeated concatenation over the entries of Values. Entries whose
            // value is null are left out entirely, so a store with no non-null entries yields an
            // empty string.
            String result = String.Empty;

            foreach (String key in Values.Keys)
            {
                if (Values[key] == null)
                {
                    continue;
                }

 else if (Values[key] is IList<String>)
{
    // A string list is written as 'key: ' (with a space, unlike scalars) followed by its items.
    // For example, DimensionsNames = [Time, Product, Region] gives 'DimensionsNames: Time,
    // Product, Region;' and CRLF.
    result += String.Format("{0}: ", key);

    Int32 c = ((IList<String>)Values[key]).Count;

    // Items 0 to c-2 get a trailing ', ' and the last item is written separately with ';', so no
    // separator dangles at the end. With c = 1 this loop runs zero times.
    for (Int32 i = 0; i < c - 1; i++)
    {
        result += String.Format("{0}, ", ((IList<String>)Values[key])[i].ToString());
    }

    // An empty list (c = 0) skips both the loop and the last-item lookup, so index c - 1 = -1 is
    // never read and the line ends as 'key: ;' plus CRLF.
    result += c > 0 ? String.Format("{0};\r\n", ((IList<String>)Values[key])[c - 1].ToString()) : ";\r\n";
}

else
{
    // Any other value is written as 'key:value;' with no space after the colon. For example,
    // CubeName = Sales gives 'CubeName:Sales;' and CRLF.
    result += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
}
            }

return result;
        }

    }
}
