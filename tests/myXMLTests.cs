/*
 * xUnit tests that run myXML against files in a random temp folder, then reload each file with
 * XmlDocument and check the XML it holds. xUnit makes a new instance for each test, so the
 * constructor gives every test its own folder and Dispose removes it. TwoLessons builds the shared
 * starting file: an Employees root whose first child comes from InitXML, followed by two Node
 * entries. Root reads the file again on every call, so the assertions see what is on disk.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace lanbeRix.Tests
{
    public class myXMLTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly myXML _xml = new myXML();

        public myXMLTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The recursive flag is needed because the folder still holds the test files.
            Directory.Delete(_dir, true);
        }

        // A file with an Employees root and two Node entries: 8:00 in A1 and 10:00 in B2.
        private string TwoLessons()
        {
            string path = Path.Combine(_dir, "employees.xml");
            // The a="1" attribute written here is checked later to show that updates leave this
            // element alone.
            _xml.InitXML(path, new[] { "a" }, new[] { "1" });
            _xml.AddNode(path, "Node", new[] { "time", "room" }, new[] { "8:00", "A1" }, "Maths");
            _xml.AddNode(path, "Node", new[] { "time", "room" }, new[] { "10:00", "B2" }, "Physics");
            return path;
        }

        private static XmlElement Root(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc.DocumentElement;
        }

        [Fact]
        public void InitXML_WritesEmployeesRootWithOneElementOfAttributes()
        {
            string path = Path.Combine(_dir, "init.xml");
            _xml.InitXML(path, new[] { "a", "b" }, new[] { "1", "2" });
            XmlElement root = Root(path);
            Assert.Equal("Employees", root.Name);
            // InnerXml is compared as exact text, so attributes must appear in array order.
            Assert.Equal("<Infos a=\"1\" b=\"2\" />", root.InnerXml);

            // A single child is expected, so each init call replaces the file's contents instead
            // of adding to them.
            _xml.InitXML2(path, new[] { "c" }, new[] { "3" });
            Assert.Equal("<Infos c=\"3\" />", Root(path).InnerXml);

            // The last argument names the child element in place of Infos.
            _xml.InitXML3(path, new[] { "d" }, new[] { "4" }, "Room");
            Assert.Equal("<Room d=\"4\" />", Root(path).InnerXml);

            // A short array throws, and the file must not stay open behind it.
            Assert.Throws<IndexOutOfRangeException>(() => _xml.InitXML(path, new[] { "a", "b" }, new[] { "1" }));
            // Opening with FileShare.None fails while any handle to the file is still open, so
            // this checks that the call that threw had released it.
            new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.Throws<IndexOutOfRangeException>(() => _xml.InitXML2(path, new[] { "c" }, new[] { "3", "4" }));
            new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.Throws<IndexOutOfRangeException>(() => _xml.InitXML3(path, new[] { "d" }, new[] { "4", "5" }, "Room"));
            new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void AddNode_AppendsEntryWithInnerElementOfSameName()
        {
            string path = TwoLessons();
            XmlElement root = Root(path);
            // Three children: the Infos element plus the two Node entries.
            Assert.Equal(3, root.ChildNodes.Count);
            // AddNode's last argument becomes the text of an inner element with the same name as
            // the entry.
            Assert.Equal("<Node time=\"10:00\" room=\"B2\"><Node>Physics</Node></Node>", root.LastChild.OuterXml);
        }

        [Fact]
        public void updateNodeValue_ChangesEveryEntryOfTheName()
        {
            string path = TwoLessons();
            _xml.updateNodeValue(path, "Node", "room", "C3", "Node", "Free");
            XmlNodeList nodes = Root(path).SelectNodes("Node");
            Assert.Equal(2, nodes.Count);
            foreach (XmlElement ele in nodes)
            {
                Assert.Equal("C3", ele.GetAttribute("room"));
                Assert.Equal("Free", ele.InnerText);
            }
            // The Infos element keeps its attribute, so only elements with the given name are
            // changed.
            Assert.Equal("1", ((XmlElement)Root(path).FirstChild).GetAttribute("a"));
        }

        [Fact]
        public void updateNodeValueBySearch_ChangesOnlyTheEntriesFound()
        {
            string path = TwoLessons();
            _xml.updateNodeValueBySearch(path, "Node", "finish", "ok", "room", "A1");
            // Only the entry whose room is B2 matches; time becomes 11:00 and room becomes B3,
            // paired by position.
            _xml.updateNodeValueBySearchMore(path, "Node", "time|room", "11:00|B3", "room", "B2");
            XmlNodeList nodes = Root(path).SelectNodes("Node");
            // The new finish attribute is added after the existing ones, and only on the A1 entry.
            Assert.Equal("<Node time=\"8:00\" room=\"A1\" finish=\"ok\"><Node>Maths</Node></Node>", nodes[0].OuterXml);
            Assert.Equal("<Node time=\"11:00\" room=\"B3\"><Node>Physics</Node></Node>", nodes[1].OuterXml);
        }

        [Fact]
        public void getNodeValue_GivesTheLastEntrysAttributeOrEmpty()
        {
            string path = TwoLessons();
            // Of the two entries, the value comes from the last one, B2.
            Assert.Equal("B2", _xml.getNodeValue(path, "Node", "room"));
            // No Lesson entries exist, so the result is an empty string, not null.
            Assert.Equal("", _xml.getNodeValue(path, "Lesson", "room"));
        }

        [Fact]
        public void searchkebiao_ListsTimeAndRoomOfFinishedEntries()
        {
            string path = TwoLessons();
            // No entry has a finish attribute yet, so the result is empty.
            Assert.Equal("", _xml.searchkebiao(path));
            _xml.updateNodeValue(path, "Node", "finish", "ok", "Node", "Done");
            // Time and room of each finished entry are joined with commas, in document order.
            Assert.Equal("8:00,A1,10:00,B2", _xml.searchkebiao(path));
        }

        [Fact]
        public void RndString_DrawsTheGivenNumberOfCharactersFromS()
        {
            string str = _xml.RndString("ab", 50);
            Assert.Equal(50, str.Length);
            Assert.Matches("^[ab]+$", str);
            // A length of zero gives an empty string.
            Assert.Equal("", _xml.RndString("ab", 0));
        }
    }
}
