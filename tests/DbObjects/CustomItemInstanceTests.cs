using System.Globalization;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    public class CustomItemInstanceTests
    {
        static CustomItemDefinition Definition(params CustomItemField[] fields)
        {
            var definition = new CustomItemDefinition();
            definition.Fields.AddRange(fields);
            return definition;
        }

        [Fact]
        public void DecimalSavedUnderACommaCultureReadsBackTheSame()
        {
            var definition = Definition(new CustomItemField("Weight", CustomItemFieldType.Decimal));
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var item = new CustomItemInstance(definition, "crate");
                item["Weight"] = 1.5;

                var loaded = new CustomItemInstance(definition, "crate") { XmlData = item.XmlData };

                Assert.Equal(1.5, loaded["Weight"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FieldClearedToNullStillSavesAndReadsBackEmpty()
        {
            var definition = Definition(new CustomItemField("Notes", CustomItemFieldType.Text), new CustomItemField("Count", CustomItemFieldType.Integer));
            var item = new CustomItemInstance(definition, "crate");
            item["Notes"] = "fragile";
            item["Count"] = 3;
            item["Notes"] = null;

            var loaded = new CustomItemInstance(definition, "crate") { XmlData = item.XmlData };

            Assert.Null(loaded["Notes"]);
            Assert.Equal(3, loaded["Count"]);
        }

        [Fact]
        public void FieldNamedWithALeadingDigitSavesAndReadsBack()
        {
            var field = new CustomItemField("2nd Phone", CustomItemFieldType.Text);
            var definition = Definition(field);
            var item = new CustomItemInstance(definition, "visitor");
            item[field.KeyName] = "555 0100";

            var loaded = new CustomItemInstance(definition, "visitor") { XmlData = item.XmlData };

            Assert.Equal("555 0100", loaded[field.KeyName]);
        }
    }
}
