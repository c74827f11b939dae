/*
 * Checks how the framework's collections behave: MultiKeyedCollection is keyed on named item
 * properties, NameValueCollection on each entry's key, and ObjectListEx filters by type and joins
 * items through a $ pattern. Items() builds a new two-item fixture for every caller. Both items
 * have the Name Orders, so each lookup also needs the Schema part. The failure test fixes which
 * exception each bad key gives. A wrong key count, a null or empty key value, or a duplicate gives
 * ArgumentException. An unknown property or an absent key gives KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using ixvono.Framework.Collections;
using Xunit;

namespace ixvono.Framework.Tests
{
    public class Item
    {
        public string Schema { get; set; }
        public string Name { get; set; }
        public int Size { get; set; }
    }

    public interface INamed { string Name { get; } }
    public interface ISized : INamed { int Size { get; } }
    public class Sized : ISized { public string Name { get; set; } public int Size { get; set; } }

    public class CollectionsTests
    {
        static MultiKeyedCollection<Item> Items()
        {
            var items = new MultiKeyedCollection<Item>("Schema", "Name");
            items.AddRange(new[] {
                new Item { Schema = "dbo", Name = "Orders", Size = 1 },
                new Item { Schema = "sales", Name = "Orders", Size = 2 } });
            return items;
        }

        [Fact]
        public void MultiKeyedCollectionKeysItemsByTheNamedProperties()
        {
            var items = Items();

            Assert.Equal(2, items["sales", "Orders"].Size);
            Assert.True(items.Contains("dbo", "Orders"));
            Assert.False(items.Contains("dbo", "Customers"));
            items.Remove("dbo", "Orders");
            Assert.Single(items);
            // Only sales.Orders is left after the removal, so the pattern fills $Schema$, $Name$
            // and $Size$ once and the separator never appears.
            Assert.Equal("sales.Orders(2)", items.ToString("$Schema$.$Name$($Size$)", ", "));
        }

        [Fact]
        public void MultiKeyedCollectionRejectsBadKeys()
        {
            Assert.Throws<ArgumentException>(() => new MultiKeyedCollection<Item>());
            Assert.Throws<KeyNotFoundException>(() => new MultiKeyedCollection<Item>("Missing"));

            var items = Items();
            // A single key part against a collection keyed on two properties counts as the wrong
            // number of keys.
            Assert.Throws<ArgumentException>(() => items["Orders"]);
            Assert.Throws<KeyNotFoundException>(() => items["dbo", "Customers"]);
            Assert.Throws<ArgumentException>(() => items.Add(new Item { Schema = "dbo", Name = null }));
            Assert.Throws<ArgumentException>(() => items.Add(new Item { Schema = "", Name = "x" }));
            Assert.Throws<ArgumentException>(() => items.Add(new Item { Schema = "dbo", Name = "Orders" }));
        }

        [Fact]
        public void MultiKeyedCollectionOfAnInterfaceFindsPropertiesOfItsBaseInterface()
        {
            var items = new MultiKeyedCollection<ISized>("Name", "Size");
            items.Add(new Sized { Name = "a", Size = 5 });

            // Name is declared on INamed, the base of ISized, and the int Size key is matched by
            // its text "5".
            Assert.Equal("a", items["a", "5"].Name);
        }

        [Fact]
        public void NameValueCollectionIsKeyedOnTheEntryKey()
        {
            var values = new NameValueCollection();
            values.Add("colour", "red");

            Assert.Equal("red", values["colour"].Value);
            Assert.Throws<ArgumentException>(() => values.Add("colour", "blue"));
        }

        [Fact]
        public void ObjectListExFiltersAddsAndJoins()
        {
            var list = new ObjectListEx();
            list.AddRange(new object[] { "a", 1, "b", 2.5 });

            var strings = list.FilterByType(typeof(string));
            Assert.Equal(new object[] { "a", "b" }, strings.ToArray());
            Assert.Empty(list.FilterByType(null));
            // $$ stands for each item itself, so "[$$]" wraps "a" and "b" and "-" joins them.
            Assert.Equal("[a]-[b]", strings.ToString("[$$]", "-"));
        }
    }
}
