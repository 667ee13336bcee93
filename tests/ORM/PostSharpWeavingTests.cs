using System;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The build step of the PostSharp stand-in routes the mapped properties of DBObject subclasses through
    /// ORMInterceptPropertyAspect (this project is woven like 005 and 019).
    /// </summary>
    public class PostSharpWeavingTests
    {
        [Table]
        public class WovenPart : DBObject
        {
            [PrimaryKey]
            public int Id { get; set; }

            [Column]
            public string Name { get; set; }
        }

        /// <summary>No [Table]: a string array has no column type, so the schema tests must not map it.</summary>
        public class TaggedPart : DBObject
        {
            [PrimaryKey]
            public int Id { get; set; }

            [Column]
            public string[] Tags { get; set; }
        }

        private sealed class RecordingContext : IPersistenceContext
        {
            public readonly List<object> LoadedStubs = new List<object>();

            public object LoadReference(Type entityType, string propertyName, object parentId) => null;

            public void LoadStub(object stub)
            {
                LoadedStubs.Add(stub);
                ((WovenPart)stub).Name = "loaded";
            }
        }

        [Fact]
        public void SettingAMappedPropertyIsTrackedAsAChange()
        {
            var part = new WovenPart { EnablePropertyChangeNotification = true };
            var changed = new List<string>();
            part.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            part.Name = "first";
            part.AcceptChanges();
            Assert.False(ORMUtilities.HasChanges(part));
            part.Name = "second";

            Assert.Equal(new[] { "Name", "Name" }, changed);
            Assert.True(ORMUtilities.HasChanges(part));
        }

        [Fact]
        public void ReadingAPropertyOfAStubLoadsItThroughItsPersistenceContext()
        {
            // A stub as the ORM makes it from a query row (App.Persistence.EntityStub is internal).
            Type stubType = typeof(DBObject).Assembly.GetType("App.Persistence.EntityStub", true);
            object stub = Activator.CreateInstance(stubType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { typeof(WovenPart), 7 }, null);
            var context = new RecordingContext();
            var part = (WovenPart)stubType.GetMethod("Materialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stub, new object[] { context });
            Assert.True(ORMUtilities.IsStub(part));

            Assert.Equal("loaded", part.Name);
            Assert.Same(part, Assert.Single(context.LoadedStubs));
            Assert.False(ORMUtilities.IsStub(part));
        }

        [Fact]
        public void AnEntityHoldingAStringArrayCanBeSnapshottedAndCloned()
        {
            var part = new TaggedPart { Tags = new[] { "a", "b" } };
            part.AcceptChanges();
            part.Tags = new[] { "c" };

            var copy = (TaggedPart)part.Clone();
            Assert.Equal(new[] { "c" }, copy.Tags);
            Assert.NotSame(part.Tags, copy.Tags);
        }
    }
}
