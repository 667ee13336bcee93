using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ActionCommands;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 024's entity save merges a posted list into the entity's own list through DbObjectListConverter:
    /// an entry with Id and Data updates that object, one with only an Id removes it, one with Data and no
    /// known Id is added, and VPos moves an entry to that position.
    /// </summary>
    public class EntityListMergeTests
    {
        [Table]
        public class WebPart : DBObject
        {
            [PrimaryKey]
            public int Id { get; set; }

            [Column]
            public string Name { get; set; }
        }

        [Table]
        public class WebNote : DBObject
        {
            [PrimaryKey]
            public int Id { get; set; }

            [Column, DisplayName("Text")]
            public string Text { get; set; }

            public string Draft;
        }

        public class Holder
        {
            public List<WebPart> Parts { get; set; }
        }

        [Fact]
        public void PostedList_UpdatesRemovesAddsAndMoves()
        {
            var holder = new Holder
            {
                Parts = new List<WebPart>
                {
                    new WebPart { Id = 1, Name = "front" },
                    new WebPart { Id = 2, Name = "side" },
                    new WebPart { Id = 3, Name = "back" },
                },
            };
            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Reuse };
            settings.Converters.Add(new DbObjectListConverter());

            JsonConvert.PopulateObject(
                "{\"Parts\":[{\"Id\":1,\"Data\":{\"Name\":\"main\"}},{\"Id\":2},{\"Data\":{\"Id\":9,\"Name\":\"roof\"},\"VPos\":0}]}",
                holder, settings);

            Assert.Equal(new[] { "roof", "main", "back" }, holder.Parts.Select(p => p.Name).ToArray());
            Assert.Equal(new[] { 9, 1, 3 }, holder.Parts.Select(p => p.Id).ToArray());
        }

        [Fact]
        public void PostedMoves_EachEndAtItsOwnPosition()
        {
            var holder = new Holder
            {
                Parts = new List<WebPart>
                {
                    new WebPart { Id = 1, Name = "front" },
                    new WebPart { Id = 2, Name = "side" },
                    new WebPart { Id = 3, Name = "back" },
                },
            };
            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Reuse };
            settings.Converters.Add(new DbObjectListConverter());

            JsonConvert.PopulateObject("{\"Parts\":[{\"Id\":3,\"VPos\":1},{\"Id\":1,\"VPos\":2}]}", holder, settings);

            Assert.Equal(new[] { 2, 3, 1 }, holder.Parts.Select(p => p.Id).ToArray());
        }

        [Fact]
        public void PostedEntity_WithAMemberOutsideItsSchema_IsReadAsTheContractSays()
        {
            var note = new WebNote { Id = 4, Text = "old", Draft = "kept" };
            var settings = new JsonSerializerSettings { ContractResolver = new DbObjectContractResolver(true) };

            JsonConvert.PopulateObject("{\"Text\":\"new\",\"Draft\":\"posted\"}", note, settings);

            Assert.Equal("new", note.Text);
            Assert.Equal("kept", note.Draft);
        }
    }
}
