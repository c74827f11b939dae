/*
 * Tests Naming. PluralName, SingularName and PluralName2 apply regular and irregular English noun
 * rules, and the Case methods convert casing. EvaluateNamingExpression fills $…$ placeholders from
 * one or more source objects, following property paths, numbered sources and #method transforms.
 * It also covers SplitBetween, which cuts text at delimiters, and TextList, which joins one filled
 * expression per item. Product is the sample source, its Category an Item.
 */
using System;
using ixvono.Framework.Scripting;
using Xunit;

namespace ixvono.Framework.Tests
{
    public class Product
    {
        public string Name { get; set; }
        public decimal Price { get; set; }
        public Item Category { get; set; }
    }

    public class NamingTests
    {
        [Fact]
        public void NamingRulesGiveSingularPluralAndCasedNames()
        {
            Assert.Equal("Categories", Naming.PluralName("Category"));
            // A word that is already plural comes back unchanged.
            Assert.Equal("Categories", Naming.PluralName("Categories"));
            Assert.Equal("Orders", Naming.PluralName("Order"));
            Assert.Equal("Addresses", Naming.PluralName("Address"));
            // Irregular forms also apply at the end of a compound word, as in SalesPerson, but
            // Mongoose takes the regular plural.
            Assert.Equal("Dormice", Naming.PluralName("Dormouse"));
            Assert.Equal("Series", Naming.PluralName("Series"));
            Assert.Equal("Children", Naming.PluralName("Child"));
            Assert.Equal("SalesPeople", Naming.PluralName("SalesPerson"));
            Assert.Equal("Mongooses", Naming.PluralName("Mongoose"));
            // The result keeps the casing of the input, so Salespeople gives Salesperson, not
            // SalesPerson.
            Assert.Equal("Salesperson", Naming.SingularName("Salespeople"));
            Assert.Equal("Person", Naming.SingularName("People"));
            Assert.Equal("Address", Naming.SingularName("Addresses"));
            Assert.Equal("Class", Naming.SingularName("Classes"));
            Assert.Equal("Category", Naming.SingularName("Categories"));
            Assert.Equal("Customer", Naming.SingularName("Customers"));
            // Status stays as it is, and Courses and Prices lose only the final s, while Taxes,
            // Classes and Addresses lose "es".
            Assert.Equal("Status", Naming.SingularName("Status"));
            Assert.Equal("Course", Naming.SingularName("Courses"));
            Assert.Equal("Price", Naming.SingularName("Prices"));
            Assert.Equal("Tax", Naming.SingularName("Taxes"));
            // PluralName2 is a separate rule set: an o after a consonant takes "es", y after a
            // vowel takes s, y after a consonant becomes "ies", and Boxes stays as is.
            Assert.Equal("Heroes", Naming.PluralName2("Hero"));
            Assert.Equal("Days", Naming.PluralName2("Day"));
            Assert.Equal("Cities", Naming.PluralName2("City"));
            Assert.Equal("Buses", Naming.PluralName2("Bus"));
            Assert.Equal("Boxes", Naming.PluralName2("Boxes"));
            Assert.Equal("OrderLine", Naming.PascalCase("orderLine"));
            Assert.Equal("orderLine", Naming.CamelCase("OrderLine"));
            // Every word is capitalised, single letters included.
            Assert.Equal("The Big A Team", Naming.ProperCase("the big a team"));
        }
    }

    public class NamingExpressionTests
    {
        /// <summary>
        /// Shared by all tests in the class, which only read it.
        /// </summary>
        static readonly Product Widget = new Product { Name = "Widget", Price = 2.5m, Category = new Item { Name = "Tools" } };

        [Fact]
        public void NamingExpressionsAreFilledFromTheirSources()
        {
            // A path walks properties from the source. A leading segment equal to the source's
            // type name, such as Product, is skipped.
            Assert.Equal("Widget in Tools", Naming.EvaluateNamingExpression("$Name$ in $Category.Name$", Widget));
            Assert.Equal("Widget/Tools", Naming.EvaluateNamingExpression("$Product.Name$/$Category.Name$", Widget));
            // A number before the colon picks a source counting from 1; $2:Name$ reads the second
            // object.
            Assert.Equal("Widget-Orders", Naming.EvaluateNamingExpression("$Name$-$2:Name$", Widget, new Item { Name = "Orders" }));
            // An empty placeholder stands for the source itself.
            Assert.Equal("<dbo>", Naming.EvaluateNamingExpression("<$$>", "dbo"));
            // A null expression yields an empty string.
            Assert.Equal("", Naming.EvaluateNamingExpression(null, Widget));
        }

        [Fact]
        public void TransformsCallTheMethodMatchingTheArgumentTypes()
        {
            // After # comes a method call on the value. The literals are parsed to match an
            // overload: integers, double-quoted strings, single-quoted chars and a decimal, where
            // 2.5 compared with 1.5 gives 1.
            Assert.Equal("Wid", Naming.EvaluateNamingExpression("$Name#Substring(0, 3)$", Widget));
            Assert.Equal("Wodget", Naming.EvaluateNamingExpression("$Name#Replace(\"i\",\"o\")$", Widget));
            Assert.Equal("**Widget", Naming.EvaluateNamingExpression("$Name#PadLeft(8,'*')$", Widget));
            Assert.Equal("1", Naming.EvaluateNamingExpression("$Price#CompareTo(1.5)$", Widget));
            Assert.Equal("WIDGET", Naming.EvaluateNamingExpression("$Name#ToUpper()$", Widget));
        }

        [Fact]
        public void BadExpressionsThrow()
        {
            // Source number 0, a number past the sources, an unknown property, an unknown method
            // and a char literal of more than one character all throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Naming.EvaluateNamingExpression("$0:Name$", Widget));
            Assert.Throws<ArgumentException>(() => Naming.EvaluateNamingExpression("$2:Name$", Widget));
            Assert.Throws<ArgumentException>(() => Naming.EvaluateNamingExpression("$Category.Missing$", Widget));
            Assert.Throws<ArgumentException>(() => Naming.EvaluateNamingExpression("$Name#Missing(1)$", Widget));
            Assert.Throws<ArgumentException>(() => Naming.EvaluateNamingExpression("$Name#PadLeft(8,'ab')$", Widget));
        }

        [Fact]
        public void SplitBetweenKeepsTheDelimitedParts()
        {
            // Delimited parts keep their delimiters, and an unclosed trailing part such as "$d" is
            // kept as it stands.
            Assert.Equal(new[] { "a", "$b$", "c", "$d" }, Naming.SplitBetween("$", "$", "a$b$c$d"));
        }

        [Fact]
        public void TextListJoinsAnExpressionPerItem()
        {
            // Fills the expression once per item and joins the results with the separator passed
            // to ToString.
            var list = new TextList(new[] { Widget, new Product { Name = "Bolt" } }, "[$Name$]");
            Assert.Equal("[Widget], [Bolt]", list.ToString(", "));
        }
    }
}
