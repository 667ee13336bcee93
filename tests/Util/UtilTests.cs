using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Util.CompactSerializer;
using IXLAVO.Util.Encoders;
using Xunit;
using U = global::Utilities;

namespace Security.Tests
{
    public class UtilTests
    {
        [Fact]
        public void CsvFileIsReadIntoFields()
        {
            var file = Path.Combine(Path.GetTempPath(), "ixlavo-csv-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[]
            {
                "Name,Card,Area",
                CSVEncoding.EncodeCSV(new[] { "Smith, Anna", "1234", "Lobby" }),
                "Jones,5678,\"Car park, level 2\"",
            });
            try
            {
                var rows = File.ReadAllLines(file).Select(CSVEncoding.ParseCSV).ToList();

                Assert.Equal(new[] { "Name", "Card", "Area" }, rows[0]);
                Assert.Equal(new[] { "Smith, Anna", "1234", "Lobby" }, rows[1]);
                Assert.Equal(new[] { "Jones", "5678", "Car park, level 2" }, rows[2]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FormatStringFillsTokensFromTheObject()
        {
            // The SNMP receiver and review sender build their texts this way.
            var value = new { Name = "Door 1", Count = 3 };
            var text = new IXLAVO.Util.FormatString.FormatStringConverter(value, "{Name} opened {Count} times").GetValue();
            Assert.Equal("Door 1 opened 3 times", text);
        }

        [Fact]
        public void CsvFieldsWithQuotesAndLineEndsParseBackUnchanged()
        {
            var fields = new[] { "Door \"A\"", "line 1\rline 2", "Lobby" };
            Assert.Equal(fields, CSVEncoding.ParseCSV(CSVEncoding.EncodeCSV(fields)));
        }

        [Fact]
        public void FormatStringFillsAdjacentAndDefaultedTokens()
        {
            var value = new { Name = "Door 1", Count = 3, Area = "" };
            Assert.Equal("Door 13", new IXLAVO.Util.FormatString.FormatStringConverter(value, "{Name}{Count}").GetValue());
            Assert.Equal("Door 1 in Lobby", new IXLAVO.Util.FormatString.FormatStringConverter(value, "{Name|none} in {Area|Lobby}").GetValue());
        }

        [Fact]
        public void TimecodedEasyCryptoMessagesDecrypt()
        {
            // The client's saved connection and the update service's arguments use this header.
            var crypto = new EasyCrypto { UseTimecodedHeader = true, MaximumAge = TimeSpan.FromMinutes(5) };
            Assert.Equal("door settings", crypto.Decrypt(crypto.Encrypt("door settings", "key"), "key"));

            var file = Path.Combine(Path.GetTempPath(), "ixlavo-crypto-" + Guid.NewGuid().ToString("N"));
            try
            {
                var data = System.Text.Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("badge 7 in lobby; ", 50)));
                var compressing = new EasyCrypto { UseTimecodedHeader = true, Compress = true };
                var encrypted = new MemoryStream();
                compressing.EncryptStream(new MemoryStream(data), encrypted, "key");
                compressing.DecryptStreamToFile(new MemoryStream(encrypted.ToArray()), file, "key");
                Assert.Equal(data, File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Base32TextDecodesToTheEncodedBytes()
        {
            var bytes = Guid.NewGuid().ToByteArray().Concat(new byte[] { 0, 1, 8, 9, 255 }).ToArray();
            Assert.Equal(bytes, bytes.ToBase32String().FromBase32String());
        }

        [Fact]
        public void FileLogTargetWritesWhatLogWriteIsGiven()
        {
            // The log folder comes from the program's config (SystemLogFolder), so the logging
            // runs in a domain that reads a config file made here.
            var folder = Path.Combine(Path.GetTempPath(), "ixlavo-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var config = Path.Combine(folder, "app.config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"SystemLogFolder\" value=\"" + folder + "\"/></appSettings></configuration>");
            var marker = Guid.NewGuid().ToString("N");
            var started = DateTime.Now.AddSeconds(-1);

            var domain = AppDomain.CreateDomain("log", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            string appFolder;
            try
            {
                domain.SetData("marker", marker);
                domain.DoCallBack(WriteThroughLog);
                appFolder = (string)domain.GetData("appFolder");
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            var files = Directory.GetFiles(appFolder, "Logs_*.log").Concat(Directory.GetFiles(folder, "*.log"))
                .Where(f => File.GetLastWriteTime(f) >= started).ToList();
            var text = string.Concat(files.Select(File.ReadAllText));
            files.ForEach(File.Delete);
            Directory.Delete(folder, true);
            // Level|date|time|app|category|filter|message, the level as its number.
            Assert.Matches(@"2\|\d{4}/\d\d/\d\d\|[^|]*\|[^|]*\|\|\d+\|door " + marker + " forced", text);
        }

        static void WriteThroughLog()
        {
            AppDomain.CurrentDomain.SetData("appFolder", Misc.GetAssemblyDirectory());
            Log.Write(LogLevel.Error, "door {0} forced", (string)AppDomain.CurrentDomain.GetData("marker"));
            Log.Shutdown();
        }

        [Fact]
        public void LogLevelNamesByValueAndShowsItsDescription()
        {
            // The callers' other names (ERROR, Info, ...) are the same values, and the level still
            // shows and parses by its own description.
            var converter = TypeDescriptor.GetConverter(typeof(LogLevel));
            Assert.Equal(LogLevel.Error, LogLevel.ERROR);
            Assert.Equal(LogLevel.Message, LogLevel.Info);
            Assert.Equal("Error", converter.ConvertToString(LogLevel.ERROR));
            Assert.Equal(LogLevel.Warning, converter.ConvertFromString("Warning"));
        }

        [Serializable]
        public class Badge
        {
            public string Holder;
            public int Number;
            public string[] Areas;
        }

        [Fact]
        public void CompactFormatterRoundTripsRepeatedTypes()
        {
            var formatter = new Formatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, new[] { new Badge { Holder = "Anna", Number = 7, Areas = new[] { "Lobby" } }, new Badge { Holder = "Ben", Number = 8 } });
            stream.Position = 0;

            var badges = (Badge[])new Formatter().Deserialize(stream);

            Assert.Equal(new[] { "Anna", "Ben" }, badges.Select(b => b.Holder));
            Assert.Equal(8, badges[1].Number);
            Assert.Equal("Lobby", badges[0].Areas[0]);
        }

        [Fact]
        public void CsvRecordWithQuotesReadsBackAsWritten()
        {
            var fields = new[] { "Door \"A\", east", "7" };
            Assert.Equal(fields, U.CsvHelper.ParseLine(U.CsvHelper.FormatRecord(fields)));
        }

        [Fact]
        public void NaturalSortOrdersLongDigitRuns()
        {
            var names = new[] { "log20240101120000", "log9", "log20240101115959" }.ToList();
            names.Sort(new U.NaturalStringComparer());
            Assert.Equal(new[] { "log9", "log20240101115959", "log20240101120000" }, names);
        }

        public class Tag
        {
            public string Name;
            public override bool Equals(object obj) => obj is Tag t && t.Name == Name;
            public override int GetHashCode() => Name.GetHashCode();
        }

        [Fact]
        public void ObjectClonerCopiesIntoTargetAndKeepsTheGraph()
        {
            var source = new Tag { Name = "Lobby" };
            var target = new Tag { Name = "Car park" };
            U.ObjectCloner.CopyFields(source, target);
            Assert.Equal("Lobby", target.Name);

            var areas = new System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { ["Lobby"] = 1 };
            Assert.True(U.ObjectCloner.Clone(areas).ContainsKey("LOBBY"));

            var tags = U.ObjectCloner.Clone(new[] { new Tag { Name = "x" }, new Tag { Name = "x" } });
            Assert.NotSame(tags[0], tags[1]);
        }

        public class CardSource
        {
            public string Holder { get; set; }
            public int Number { get; set; }
            public string Area { get; set; }
        }

        public class CardView
        {
            public string Holder { get; set; }
            public int? Number { get; set; }
            public string Area { get; private set; }
        }

        public class CardRecord
        {
            public CardRecord(string holder) { Holder = holder; }
            public string Holder { get; set; }
        }

        [Fact]
        public void MapperCopiesMatchingProperties()
        {
            var source = new CardSource { Holder = "Anna", Number = 7, Area = "Lobby" };
            var view = (CardView)U.Mapper<CardView>.MapObject(source);
            Assert.Equal("Anna", view.Holder);
            Assert.Equal(7, view.Number);
            Assert.Null(view.Area);

            var record = new CardRecord("Ben");
            U.ObjectCopier.CopyProperties(source, record);
            Assert.Equal("Anna", record.Holder);
        }

        [Fact]
        public void KeyedBindingListForgetsTheKeyOfAReplacedItem()
        {
            var list = new U.KeyedBindingList<string, Tag>(t => t.Name) { new Tag { Name = "Lobby" } };
            list[0] = new Tag { Name = "Car park" };
            Assert.Null(list.GetByKey("Lobby"));
            Assert.Same(list[0], list.GetByKey("Car park"));
        }

        [Fact]
        public void CommandLineParserSkipsPositionalArguments()
        {
            var parser = new U.CommandLineParser(new[] { "reports/daily-summary", "-port=5" });
            Assert.Equal(1, parser.Count);
            Assert.Equal(5, parser.GetOption("port", 0));
        }

        [Fact]
        public void SyncListCanChangeWhileItIsEnumerated()
        {
            var list = new U.SyncList<string>();
            list.Add("a");
            list.Add("b");
            foreach (var item in list)
                list.Remove(item);
            Assert.True(list.IsEmpty);
        }

        [Fact]
        public void BroadcastAddressHasAllHostBitsSet()
        {
            var entry = new U.IpAddressEntry(System.Net.IPAddress.Parse("192.168.1.10"), 24);
            Assert.Equal("192.168.1.255", entry.BroadcastAddress.ToString());
        }

        [Serializable]
        public class Gate
        {
            public Badge In;
            public Badge Out;
        }

        class GateSurrogate : System.Runtime.Serialization.ISerializationSurrogate
        {
            public void GetObjectData(object obj, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                info.AddValue("In", ((Gate)obj).In);
                info.AddValue("Out", ((Gate)obj).Out);
            }

            public object SetObjectData(object obj, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, System.Runtime.Serialization.ISurrogateSelector selector)
            {
                ((Gate)obj).In = (Badge)info.GetValue("In", typeof(Badge));
                ((Gate)obj).Out = (Badge)info.GetValue("Out", typeof(Badge));
                return obj;
            }
        }

        [Fact]
        public void CompactFormatterKeepsSharedValuesOfASurrogateObject()
        {
            // The RPC serializers hand some types to surrogates; a value that such an object holds
            // twice is written once and referred back to.
            var selector = new System.Runtime.Serialization.SurrogateSelector();
            selector.AddSurrogate(typeof(Gate), new System.Runtime.Serialization.StreamingContext(), new GateSurrogate());
            var anna = new Badge { Holder = "Anna", Number = 7 };
            var stream = new MemoryStream();
            new Formatter { SurrogateSelector = selector }.Serialize(stream, new Gate { In = anna, Out = anna });
            stream.Position = 0;

            var gate = (Gate)new Formatter { SurrogateSelector = selector }.Deserialize(stream);

            Assert.Same(gate.In, gate.Out);
            Assert.Equal("Anna", gate.Out.Holder);
        }

        public class Reader { public Type Kind; public int Number; }

        // SerializationCore writes and reads the compact format directly; its constructors are internal.
        static object CoreRoundTrip(object graph, System.Runtime.Serialization.ISurrogateSelector selector = null)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object Context(SerializationMode mode) => Activator.CreateInstance(typeof(Formatter).Assembly.GetType("IXLAVO.Util.CompactSerializer.SerializationContext"),
                new object[] { mode, new System.Runtime.Serialization.StreamingContext(), new FieldAccessorCache(), new TypeNameCache(), selector });
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            ((SerializationCore)Activator.CreateInstance(typeof(SerializationCore), flags, null, new object[] { writer, Context(SerializationMode.Serialize) }, null)).SerializeObject(graph);
            stream.Position = 0;
            return ((SerializationCore)Activator.CreateInstance(typeof(SerializationCore), flags, null, new object[] { new BinaryReader(stream), Context(SerializationMode.Deserialize) }, null)).DeserializeObject();
        }

        [Fact]
        public void CompactSerializationCoreReadsANullTypeField()
        {
            var reader = (Reader)CoreRoundTrip(new Reader { Kind = null, Number = 7 });
            Assert.Null(reader.Kind);
            Assert.Equal(7, reader.Number);
        }

        [Fact]
        public void CompactSerializationCoreKeepsSharedValuesAfterSurrogatesAndDates()
        {
            var selector = new System.Runtime.Serialization.SurrogateSelector();
            selector.AddSurrogate(typeof(Gate), new System.Runtime.Serialization.StreamingContext(), new GateSurrogate());
            var anna = new Badge { Holder = "Anna", Number = 7 };

            var gate = (Gate)CoreRoundTrip(new Gate { In = anna, Out = anna }, selector);
            var row = (object[])CoreRoundTrip(new object[] { DateTime.Today, anna, anna });

            Assert.Same(gate.In, gate.Out);
            Assert.Same(row[1], row[2]);
            Assert.Equal(DateTime.Today, row[0]);
        }

        [Fact]
        public void NullableTargetsAndNullTypesConvert()
        {
            Assert.Equal(5, Misc.ConvertFromString("5", typeof(int?)));
            Assert.Equal(LogLevel.Warning, Misc.ConvertFromString("Warning", typeof(LogLevel?)));
            SerializableType noType = (Type)null;
            Assert.True(noType is null);
        }

        [Fact]
        public void MultipartParserReturnsTheFileAfterAnAccentedFileName()
        {
            var file = Encoding.ASCII.GetBytes("Door 1 opened 08:15");
            var head = Encoding.UTF8.GetBytes("--b0undary\r\nContent-Disposition: form-data; name=\"file\"; filename=\"Entrée café.txt\"\r\nContent-Type: text/plain\r\n\r\n");
            var tail = Encoding.UTF8.GetBytes("\r\n--b0undary--\r\n");

            var parser = new MultipartParser(new MemoryStream(head.Concat(file).Concat(tail).ToArray()));

            Assert.True(parser.Success);
            Assert.Equal("Entrée café.txt", parser.Filename);
            Assert.Equal(file, parser.FileContents);
        }

        public class NorthGate { public class Door { public string Name { get; set; } } }
        public class SouthGate { public class Door { public int Name { get; set; } } }
        public struct Reading { public int Level { get; set; } }

        [Fact]
        public void PropertyDescriptorFactoryServesEachDeclaringType()
        {
            var factory = new PropertyDescriptorFactory();
            var north = factory.Create(typeof(NorthGate.Door).GetProperty("Name"));
            var south = factory.Create(typeof(SouthGate.Door).GetProperty("Name"));
            Assert.Equal("Main", north.GetValue(new NorthGate.Door { Name = "Main" }));
            Assert.Equal(3, south.GetValue(new SouthGate.Door { Name = 3 }));

            // A boxed struct is set in place.
            object reading = new Reading();
            factory.Create(typeof(Reading).GetProperty("Level")).SetValue(reading, 5);
            Assert.Equal(5, ((Reading)reading).Level);
        }

        [Fact]
        public void PropertyValuesOfDataRowViewsComeFromTheirOwnTable()
        {
            var doors = new DataTable();
            doors.Columns.Add("Name");
            doors.Rows.Add("Front door");
            var areas = new DataTable();
            areas.Columns.Add("Id", typeof(int));
            areas.Columns.Add("Name");
            areas.Rows.Add(1, "Lobby");

            Assert.True(ReflectionHelper.TryGetPropertyValue(doors.DefaultView[0], "Name", out var door));
            Assert.True(ReflectionHelper.TryGetPropertyValue(areas.DefaultView[0], "Name", out var area));
            Assert.Equal("Front door", door);
            Assert.Equal("Lobby", area);
        }

        [Fact]
        public void SynchronousRequestHelperDoesNotReturnAnEarlierReply()
        {
            var helper = new SynchronousRequestHelper<string>();
            Assert.Equal("first", helper.WaitForResult(() => ThreadPool.QueueUserWorkItem(_ => helper.OnAsynchronousResult("first")), 5000));

            // The second request gets no reply and times out.
            Assert.Null(helper.WaitForResult(() => { }, 100));
        }

        [Fact]
        public void Uint16NumberExtenderPlacesALatePacketBeforeTheWrap()
        {
            var extender = new Uint16NumberExtender();
            var extended = new ushort[] { 65530, 3, 65532, 4 }.Select(extender.ExtendRxSequence).ToArray();
            Assert.Equal(new long[] { 65530, 65539, 65532, 65540 }, extended);
        }

        [Fact]
        public void TranslationsLoadLooseFilesNewestFirstAndKeepHtmlTags()
        {
            Assert.Equal("Doors &amp; gates <b>open</b>", TS.TranslateHtml(CultureInfo.InvariantCulture, "Doors & gates <b>open</b>"));

            var folder = Path.Combine(Path.GetTempPath(), "ixlavo-ts-" + Guid.NewGuid().ToString("N"));
            var french = Directory.CreateDirectory(Path.Combine(folder, "fr-FR")).FullName;
            var text = "Gate " + Guid.NewGuid().ToString("N") + " left open";
            var key = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            string Pack(string translation) => "<Translation><Entry original=\"" + key + "\" translated=\"True\">" + translation + "</Entry></Translation>";
            File.WriteAllText(Path.Combine(french, "IntegritiTranslations_Old.xml"), Pack("Ancienne traduction"));
            File.SetLastWriteTime(Path.Combine(french, "IntegritiTranslations_Old.xml"), DateTime.Now.AddDays(-1));
            File.WriteAllText(Path.Combine(french, "IntegritiTranslations_New.xml"), Pack("Portail laissé ouvert"));
            try
            {
                TS.SpecifiedTranslationDirectory = folder;
                TS.UpdateDictionary();
                Assert.Equal("Portail laissé ouvert", TS.Translate(CultureInfo.GetCultureInfo("fr-FR"), text));
            }
            finally
            {
                TS.SpecifiedTranslationDirectory = null;
                Directory.Delete(folder, true);
            }
        }
    }
}
