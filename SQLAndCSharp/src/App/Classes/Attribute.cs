/*
 * Describes one table column: its name, SQL type, size text, and identity and primary-key flags,
 * which the procedure and code generators read.
 */
using System;

namespace SQLAndCSharp.Source.App.Classes
{
    public class Attribute
    {
        public String name;
        public String DataType;
        public String size;
        public bool identity;
        public bool primaryKey;

        public Attribute(String name,String datatype,String size,bool identity,bool primarykey)
        {
            this.name = name;
            DataType = datatype;
            this.size = size;
            this.identity = identity;
            this.primaryKey = primarykey;
        }

        /// <summary>
        /// Both flags are tested first, so a key identity column shows as id (Primary Key and
        /// AutoNumber) rather than only one label.
        /// </summary>
        public override string ToString()
        {
            if (primaryKey && identity)
                return name +" (Primary Key and AutoNumber)";
            if (primaryKey)
                return name + " (Primary Key)";
            if (identity)
                return name+ " (AutoNumber)";
            return name;
        }
    }
}
