/*
 * Parses a stored procedure's text to get its name, parameters and kind, and writes SQL
 * create-procedure scripts and C# source text from the columns checked in a ListView. getInfo
 * fills procedureName, procedureType and ParameterCollection from procedureText, and
 * generateParameterCollection can fill ParameterCollection from the checked columns instead.
 * generateCode and generateCodeCall then read those shared fields to write a data-access method
 * into code and a button handler into codeCall. Each generate*Procedure method builds one script
 * from clb's checked items into its own text field, naming the procedure sp_<table>_<kind>.
 */
using System;
using System.Windows.Forms;

namespace SQLAndCSharp.Source.App.Classes
{
    public class ProcedureManager
    {
        /// <summary>
        /// Input to getInfo, which overwrites it with the result of Utility.addSpaces before
        /// reading words from it.
        /// </summary>
        public String procedureText;
        /// <summary>
        /// getInfo sets this to select, update, insert, delete, create or unknown. generateCode
        /// turns select into search when there are parameters, and the value becomes part of the
        /// generated method and procedure names.
        /// </summary>
        public String procedureType="select";
        public String procedureName = "";
        /// <summary>
        /// Holds Parameter objects in order, and every reader casts the items back to Parameter.
        /// The collection is owned by a ComboBox created only for this purpose.
        /// </summary>
        public ComboBox.ObjectCollection ParameterCollection = new ComboBox.ObjectCollection(new ComboBox());
        public String code="";
        public String codeCall="";
        public String classCode = "";
        /// <summary>
        /// Must be set before any generate* method or generateParameterCollection runs. Each checked
        /// item carries an Attribute in its Tag.
        /// </summary>
        public ListView clb;
        /// <summary>
        /// Each field holds the script from the matching generate*Procedure method, and every
        /// script ends with GO.
        /// </summary>
        public String selectProcedureText = "";
        public String searchProcedureText = "";
        public String updateProcedureText = "";
        public String deleteProcedureText = "";
        public String insertProcedureText = "";
        

        public ProcedureManager()
        {
        }
        /// <summary>
        /// Reads procedureText one word at a time through Utility.getWord, which starts at offset
        /// st and reports the word's end in en. Setting st = en before each call moves to the next
        /// word, and a null word ends the scan. ParameterCollection is cleared first, but
        /// procedureName and procedureType keep their earlier values unless the text sets them
        /// again.
        /// </summary>
        public void getInfo()
        {
            String parameterName = "";
            String size = "";
            String type="";
            ParameterCollection.Clear();
            int st = 0;
            int en = 0;
            procedureText=Utility.addSpaces(procedureText);
            String word = Utility.getWord(procedureText, st, ref en);

            while ( word!= null)
            {
                parameterName = "";
                size = "";
                type = "";
                // CREATE followed by PROCEDURE or PROC takes the next word as procedureName. Any
                // other word after CREATE is passed over by the advance at the end of the loop.
                if (word.ToLower() == "create")
                {
                    st = en;
                    word = Utility.getWord(procedureText, st, ref en);
                    if (word == null)
                        return;
                    if (word.ToLower() == "procedure"||word.ToLower()=="proc")
                    {
                        st = en;
                        word = Utility.getWord(procedureText, st, ref en);
                        if (word == null)
                            return;
                        procedureName = word;
                    }
                }
                else
                {
                    // A word starting with @ begins a parameter: the next word is its type, and an
                    // optional third word is its size. Example: the words @name, varchar, 50 give
                    // Parameter(@name, varchar, 50), while @id, int, @name give Parameter(@id,
                    // int, "") and @name is handled on the next pass.
                    if (word.Substring(0, 1)=="@")
                    {
                        parameterName = word;
                        st = en;
                        word = Utility.getWord(procedureText, st, ref en);
                        // If the text ends right after the name, the parameter is still recorded,
                        // with an empty type and size.
                        if (word == null)
                        {
                            ParameterCollection.Add(new Parameter(parameterName, type, size));
                            return;
                        }
                        // A type with its default joined on, such as int=0, keeps only the part
                        // before the =, giving int.
                        int position=word.IndexOf("=");
                        if (position != -1)
                        {
                            type = word.Substring(0, position);
                            
                        }
                        else
                            type = word;
                        st = en;
                        word = Utility.getWord(procedureText, st, ref en);
                        if (word == null)
                        {
                            ParameterCollection.Add(new Parameter(parameterName, type, size));
                            return; 
                        }
                        // A word containing = marks a default value. The parameter is added
                        // without a size, and the word after it is loaded so that the next pass
                        // examines it; a plain value then falls through to the end-of-loop
                        // advance.
                        if (word.IndexOf("=") != -1)
                        {
                            st = en;
                            word = Utility.getWord(procedureText, st, ref en);
                            ParameterCollection.Add(new Parameter(parameterName, type, size));
                            if (word == null)
                                return;
                            // continue skips the advance at the end of the loop because word
                            // already holds a word that has not been examined yet.
                            continue;
                        }
                        // A following @ word is the next parameter, so this one is added without a
                        // size and the loop resumes on that word.
                        if (word.IndexOf("@", 0) != -1)
                        {
                            ParameterCollection.Add(new Parameter(parameterName, type, size));
                            continue;
                        }
                        // A word that does not start with a digit, such as AS, ends the parameter
                        // without a size. That word is processed on the next pass, so AS can still
                        // set the type.
                        if (!char.IsNumber(word, 0))
                        {
                            ParameterCollection.Add(new Parameter(parameterName, type, size));
                            continue;
                        }
                        size = word;
                        ParameterCollection.Add(new Parameter(parameterName, type, size));                        
                    }
                    else
                    {
                        // AS ends the parse: the first word of the body sets procedureType, and @
                        // names inside the body are never read.
                        if (word.ToLower() == "as")
                        {
                            st = en;
                            word = Utility.getWord(procedureText, st, ref en);
                            if (word == null)
                                return;
                            procedureType = word.ToLower();
                            if (procedureType == "select" || procedureType == "update" ||
                                procedureType == "insert" || procedureType == "delete" ||
                                procedureType == "create")
                            { }
                            else
                                procedureType = "unknown";
                            return;
                        }
                    }
                }
                st = en;
                word = Utility.getWord(procedureText, st, ref en);
            }

        }
        /// <summary>
        /// Writes into code a C# method that runs the stored procedure through a SqlCommand on a
        /// connection named con. select with no parameters gives selectData, select with parameters
        /// gives searchData, and any other type gives &lt;type&gt;Data, e.g. updateData. Run this
        /// after getInfo or generateParameterCollection, because both the parameter list and the
        /// type come from the fields they set.
        /// </summary>
        public void generateCode(String tableName,bool ParameterFlag)
        {
            
            int count;
            if (procedureType == "select" && ParameterCollection.Count == 0)
                code = "\t\tpublic DataTable selectData()\n";
            else
            {
                if (procedureType == "select" && ParameterCollection.Count > 0)
                {
                    code = "\t\tpublic DataTable searchData()\n";
                    // This change persists, so a later generateCode or generateCodeCall sees
                    // search instead of select.
                    procedureType = "search";
                }
                else
                code = "\t\tpublic void "+procedureType+"Data()\n";
            }
            code += "\t\t{\n";
            // When ParameterFlag is set, tableName is used as the procedure name as given.
            // Otherwise the name is built as sp_<table>_<type>, so table "emp" with type "search"
            // gives "sp_emp_search", the same name generateSearchProcedure writes.
            if (ParameterFlag)
                code += "\t\t\tSqlCommand cmd=new SqlCommand(\"" + tableName  +"\",con);\n";
            else
                code+="\t\t\tSqlCommand cmd=new SqlCommand(\"sp_" + tableName + "_" + procedureType + "\",con);\n";
            code += "\t\t\tcmd.CommandType=CommandType.StoredProcedure;\n";
            // Each parameter becomes one SqlParameter in the array, with its type mapped by
            // Utility.getSqlName. An empty Size selects the constructor without a size. Entries
            // are joined by a comma and newline, and the last one has no comma.
            if (ParameterCollection.Count > 0)
            {
                code += "\t\t\tSystem.Data.SqlClient.SqlParameter [] pt=\n";
                code += "\t\t\t\t\t{\n";
                for (count = 0; count < ParameterCollection.Count; count++)
                {
                    if (((Parameter)ParameterCollection[count]).Size == "")
                        this.code+="\t\t\t\t\tnew SqlParameter(\""+((Parameter)ParameterCollection[count]).Name+"\",SqlDbType."+Utility.getSqlName(((Parameter)ParameterCollection[count]).Type.ToLower())+")";
                    else
                        this.code+="\t\t\t\t\tnew SqlParameter(\""+((Parameter)ParameterCollection[count]).Name+"\",SqlDbType."+Utility.getSqlName(((Parameter)ParameterCollection[count]).Type.ToLower())+","+((Parameter)ParameterCollection[count]).Size+")";
                    if(count < ParameterCollection.Count - 1)
                        code += ",\n";
                    else
                        code += "\n";
                }
                code += "\t\t\t\t\t};\n";
                code += "\n";
                // Values are read from fields of the generated class named after the parameter
                // without its @, in lower case. For example, a first parameter @EmpName gives
                // pt[0].Value=this.empname;.
                for (count = 0; count < ParameterCollection.Count; count++)
                    this.code+="\t\t\tpt["+count.ToString()+"].Value=this."+((Parameter)ParameterCollection[count]).Name.Substring(1).ToLower()+";\n";
                code += "\n";
                code += "\t\t\tfor(int i=0;i<" + ParameterCollection.Count.ToString() + ";i++)\n";
                code += "\t\t\t\tcmd.Parameters.Add(pt[i]);\n";
            }
            code += "\n";
            // select and search fill the generated class's dt through a SqlDataAdapter and return
            // it; every other type runs ExecuteNonQuery. In both cases the emitted code closes the
            // connection in finally, so it is closed even when the command throws.
            if ((procedureType == "select" || procedureType == "search"))
            {

                code += "\t\t\tSqlDataAdapter da=new SqlDataAdapter();\n";
                code += "\t\t\tda.SelectCommand=cmd;\n";
                code += "\t\t\tcon.Open();\n";
                code += "\t\t\ttry\n\t\t\t{\n\t\t\t\tda.Fill(this.dt);\n\t\t\t}\n";
                code += "\t\t\tfinally\n\t\t\t{\n\t\t\t\tcon.Close();\n\t\t\t}\n";
                code += "\t\t\treturn dt;\n";
            }
            else
            {

                code += "\t\t\tcon.Open();\n";
                code += "\t\t\ttry\n\t\t\t{\n\t\t\t\tcmd.ExecuteNonQuery();\n\t\t\t}\n";
                code += "\t\t\tfinally\n\t\t\t{\n\t\t\t\tcon.Close();\n\t\t\t}\n";               
            }
            code += "\t\t}";

        }
        /// <summary>
        /// Writes into codeCall a button Click handler that copies values into the table's object,
        /// calls the matching data method, and shows any exception message in a MessageBox. The
        /// names depend on procedureType, so the output differs depending on whether generateCode
        /// has already turned select into search.
        /// </summary>
        public void generateCodeCall(String tablename)
        {
            int count;
            int count1;
            if (procedureType == "select" && ParameterCollection.Count > 0)
                codeCall = "\t\tprivate void btnSearch_Click(object sender,System.EventArgs e)\n";
            else
                codeCall = "\t\tprivate void btn" + Utility.makeFirstLetterCapital(procedureType) + "_Click(object sender,System.EventArgs e)\n";
            codeCall += "\t\t{\n";
            codeCall += "\t\t\ttry\n";
            codeCall += "\t\t\t{\n";

            // Each parameter is compared, ignoring case and the leading @, with the names of the
            // checked columns in the explorer's clstAttributes list. Each match writes one
            // assignment whose property is the upper-cased parameter name and whose value comes
            // from Utility.getConversionType, which is told whether the column is a primary key. A
            // parameter with no matching checked column produces no line.
            for (count = 0; count < this.ParameterCollection.Count; count++)
            {
                for (count1 = 0; count1 < MainClass.DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems.Count; count1++)
                {
                    if (((Parameter)ParameterCollection[count]).Name.Substring(1).ToLower() == ((Attribute)MainClass.DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[count1].Tag).name.ToLower())
                    {
                        codeCall += "\t\t\tobj" + Utility.makeFirstLetterCapital(tablename) + "." + ((Parameter)ParameterCollection[count]).Name.Substring(1).ToUpper() + "=" + Utility.getConversionType(((Parameter)ParameterCollection[count]).Type.ToLower(), ((Parameter)ParameterCollection[count]).Name.Substring(1), ((Attribute)MainClass.DBExplorer.DATABaseExplorer.clstAttributes.CheckedItems[count1].Tag).primaryKey) + ";\n";
                    }
                }
            }
            if (procedureType == "select" && ParameterCollection.Count > 0)
                codeCall += "\t\t\tobj" + Utility.makeFirstLetterCapital(tablename) + ".searchData();\n";
            else
                codeCall += "\t\t\tobj" + Utility.makeFirstLetterCapital(tablename) + "." + procedureType + "Data();\n";
            // These two refresh lines are written as C# comment lines, so the generated handler
            // does not run them.
            codeCall += "//\t\t\tthis.dt" + Utility.makeFirstLetterCapital(tablename) + ".Clear();\n";
            codeCall += "//\t\t\tthis.dt" + Utility.makeFirstLetterCapital(tablename) + "=obj" + Utility.makeFirstLetterCapital(tablename) + ".selectData();\n";
            codeCall += "\t\t\t}\n";
            codeCall += "\t\t\tcatch(Exception d)\n";
            codeCall += "\t\t\t\t{MessageBox.Show(\"Error: \"+d.Message);}\n";
            codeCall += "\t\t}";


        }
        public void generateClassCode(String tablename)
        {
        }

        /// <summary>
        /// Appends one Parameter per checked column in clb, named @ plus the column name. The size
        /// is kept only when Utility.isSizeAble accepts the lower-cased type; otherwise it is left
        /// empty, so generateCode writes no size. The collection is not cleared here, so a second
        /// call, or a call after getInfo, adds to the entries already present.
        /// </summary>
        public void generateParameterCollection()
        {
            for (int count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (Utility.isSizeAble(((Attribute)clb.CheckedItems[count].Tag).DataType.ToLower()))
                    ParameterCollection.Add(new Parameter("@" + ((Attribute)clb.CheckedItems[count].Tag).name, ((Attribute)clb.CheckedItems[count].Tag).DataType, ((Attribute)clb.CheckedItems[count].Tag).size));
                else
                    ParameterCollection.Add(new Parameter("@" + ((Attribute)clb.CheckedItems[count].Tag).name, ((Attribute)clb.CheckedItems[count].Tag).DataType, ""));
            }


        }


        /// <summary>
        /// count1 counts the names already written, so commas go only between names. Example:
        /// checked columns id and name in table emp give the lines create procedure sp_emp_select,
        /// AS, select id,name from emp, GO.
        /// </summary>
        public void generateSelectProcedure(String tablename)
        {        
            selectProcedureText = "create procedure sp_" + tablename + "_select\n";
            selectProcedureText += "AS\n";
            selectProcedureText += "select ";
            int count = 0;
            int count1=0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if(count1>0)
                    selectProcedureText += ",";
                count1++;
                    selectProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name;
                

            }
            selectProcedureText += " from " + tablename + "\n";
            selectProcedureText += "GO";
        
        }
        public void generateSearchProcedure(String tablename)
        {
            int count = 0;
            // count1 counts only the primary keys already written, so separators fall between keys
            // even when non-key columns are checked between them.
            int count1 = 0;

            searchProcedureText = "create procedure sp_" + tablename + "_search\n";
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (((Attribute)clb.CheckedItems[count].Tag).primaryKey)
                {
                    if(count1>0)
                        searchProcedureText += ",\n";
                    count1++;
                    if (Utility.isSizeAble(((Attribute)clb.CheckedItems[count].Tag).DataType.ToLower()))
                        searchProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t"+ ((Attribute)clb.CheckedItems[count].Tag).DataType + "(" + ((Attribute)clb.CheckedItems[count].Tag).size + ")";
                    else
                        searchProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t" + ((Attribute)clb.CheckedItems[count].Tag).DataType;
                }
            }
            searchProcedureText += "\nAS\n";
            searchProcedureText += "select * from " + tablename + "\n";
            searchProcedureText += "where\n";
            count=0;
            count1=0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (((Attribute)clb.CheckedItems[count].Tag).primaryKey)
                {
                    if (count1 > 0)
                        searchProcedureText += " and ";
                    count1++;
                    searchProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name + "=@" + ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            
            searchProcedureText += "\nGO";
        
        }
        public void generateUpdateProcedure(String tablename)
        {
            int count=0;
            
            updateProcedureText = "create procedure sp_" + tablename + "_update\n";
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if(count>0)
                    updateProcedureText += ",\n";
                if (Utility.isSizeAble(((Attribute)clb.CheckedItems[count].Tag).DataType.ToLower()))
                    updateProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t"+ ((Attribute)clb.CheckedItems[count].Tag).DataType + "(" + ((Attribute)clb.CheckedItems[count].Tag).size + ")";
                else
                    updateProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t" + ((Attribute)clb.CheckedItems[count].Tag).DataType;
            }
            updateProcedureText += "\nAS\n";
            updateProcedureText += "update " + tablename + "\n";
            updateProcedureText += "set\n";
            count = 0;
            int count1 = 0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (!((Attribute)clb.CheckedItems[count].Tag).identity)
                {
                    if (count1 > 0)
                        updateProcedureText += ",";
                    count1++;
                    updateProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name + "=@" + ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            updateProcedureText += "\nwhere\n";
            count = 0;

            count1 = 0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (((Attribute)clb.CheckedItems[count].Tag).primaryKey)
                {
                    if (count1 > 0)
                        updateProcedureText += " and ";
                    count1++;

                    updateProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name + "=@" + ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            updateProcedureText += "\nGO";
        }
        /// <summary>
        /// Uses the same parameter and where rules as generateSearchProcedure, taking only checked
        /// primary-key columns, but the body deletes from the table.
        /// </summary>
        public void generateDeleteProcedure(String tablename)
        {
            int count = 0;
            int count1 = 0;

            deleteProcedureText = "create procedure sp_" + tablename + "_delete\n";
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (((Attribute)clb.CheckedItems[count].Tag).primaryKey)
                {
                    if (count1 > 0)
                        deleteProcedureText += ",\n";
                    count1++;
                    if (Utility.isSizeAble(((Attribute)clb.CheckedItems[count].Tag).DataType.ToLower()))
                        deleteProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t"+ ((Attribute)clb.CheckedItems[count].Tag).DataType + "(" + ((Attribute)clb.CheckedItems[count].Tag).size + ")";
                    else
                        deleteProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t" + ((Attribute)clb.CheckedItems[count].Tag).DataType;
                }
            }
            deleteProcedureText += "\nAS\n";
            deleteProcedureText += "delete from " + tablename + "\n";
            deleteProcedureText += "where\n";
            count=0;
            
            count1=0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (((Attribute)clb.CheckedItems[count].Tag).primaryKey)
                {
                    if (count1 > 0)
                        deleteProcedureText += " and ";
                    count1++;
                    deleteProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name + "=@" + ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            
            deleteProcedureText += "\nGO";
        }
        public void generateInsertProcedure(String tablename)
        {
            int count=0;
            int count1=0;
            
            insertProcedureText = "create procedure sp_" + tablename + "_insert\n";
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (!((Attribute)clb.CheckedItems[count].Tag).identity)
                {
                    if (count1 > 0)
                        insertProcedureText += ",\n";
                    count1++;
                    if (Utility.isSizeAble(((Attribute)clb.CheckedItems[count].Tag).DataType.ToLower()))
                        insertProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name +"\t\t"+ ((Attribute)clb.CheckedItems[count].Tag).DataType + "(" + ((Attribute)clb.CheckedItems[count].Tag).size + ")";
                    else
                        insertProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name + "\t\t" + ((Attribute)clb.CheckedItems[count].Tag).DataType;
                }
            }
            insertProcedureText += "\nAS\n";
            insertProcedureText += "insert into\n";
            insertProcedureText += tablename + "(";
            count=0;

            count1=0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (!((Attribute)clb.CheckedItems[count].Tag).identity)
                {
                    if (count1 > 0)
                        insertProcedureText += ",";
                    count1++;
                    insertProcedureText += ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            insertProcedureText += ")\n";
            insertProcedureText += "values(";
            count = 0;
            
            count1=0;
            for (count = 0; count < clb.CheckedItems.Count; count++)
            {
                if (!((Attribute)clb.CheckedItems[count].Tag).identity)
                {
                    if (count1 > 0)
                        insertProcedureText += ",";
                    count1++;
                    insertProcedureText += "@" + ((Attribute)clb.CheckedItems[count].Tag).name;
                }
            }
            insertProcedureText += ")\n";
            insertProcedureText += "GO";
        }
        


    }
}
