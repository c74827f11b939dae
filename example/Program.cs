// Prints the model of the sample database that App.config names, then does CodeSmith's part for
// the template helper: compiles a master template and gets a sub-template through it.
using System;
using System.IO;
using CodeSmith.Engine;
using ixvono.Framework.Database.DatabaseExplorer;
using ixvono.Framework.Scripting;

namespace Example
{
    static class Program
    {
        static void Main()
        {
            var systemFields = new SystemFieldCollection();
            systemFields.Add(new SystemField("ModifiedOn"));
            var database = new Database("Sample", systemFields);

            Console.WriteLine("Database " + database.Name);
            foreach (Table table in database.Tables)
            {
                Console.WriteLine("Table " + table.FullName);
                foreach (TableColumn column in table.Columns)
                {
                    // Each column prints as its name and SQL type, followed by " PK" and " FK"
                    // when they apply. A key column that also references another table shows as,
                    // for example, "  Id int PK FK".
                    Console.WriteLine("  {0} {1}{2}{3}", column.Name, column.SqlType, column.InPrimaryKey ? " PK" : "", column.InForeignKey ? " FK" : "");
                }
                foreach (Relationship relationship in table.Relationships)
                {
                    Console.WriteLine("  {0}: {1} {2}", relationship.Name, relationship.RelationshipType, Naming.RelationshipName(relationship));
                }
            }
            // Each ordered table is formatted through the $Name$ pattern and the results are
            // joined with ", ".
            Console.WriteLine("Insert order: " + database.OrderedTables(TableOrderEnum.InsertOrder).ToString("$Name$", ", "));

            // The master template is looked up under Templates beside the executable, not in the
            // working directory, so Master.cst has to be deployed with the program.
            var compiler = new CodeTemplateCompiler(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "Master.cst"));
            compiler.Compile();
            CodeTemplate entity = Template.GetTemplate("Entities", "Entity.cst", compiler.CreateInstance());
            // DirectoryName is the folder of the file that the sub-template instance was created
            // from, so this shows where GetTemplate found Entity.cst.
            Console.WriteLine("Sub-template from " + entity.CodeTemplateInfo.DirectoryName);
        }
    }
}
