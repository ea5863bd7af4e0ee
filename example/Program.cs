/*
 * Runs each myXML operation in turn against one file and prints the file after every writing step,
 * then prints what the read-only calls return. Each step works on the file the earlier steps left
 * behind, so the printed output depends on this order.
 */
using System;
using System.IO;

// The first command-line argument is used as the file path if one is given; otherwise
// employees.xml in the temp folder is used.
string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "employees.xml");
myXML xml = new myXML();

// Reads the whole file from disk each time, so the printout shows what the previous call wrote.
void Show(string step)
{
    Console.WriteLine("== " + step);
    Console.WriteLine(File.ReadAllText(path));
}

xml.InitXML(path, new[] { "school" }, new[] { "No.1" });
Show("InitXML");
xml.AddNode(path, "Node", new[] { "time", "room" }, new[] { "8:00", "A1" }, "Maths");
xml.AddNode(path, "Node", new[] { "time", "room" }, new[] { "10:00", "B2" }, "Physics");
Show("AddNode twice");
xml.updateNodeValue(path, "Node", "teacher", "Li", "Node", "Lesson");
Show("updateNodeValue");
xml.updateNodeValueBySearch(path, "Node", "finish", "ok", "room", "A1");
Show("updateNodeValueBySearch room=A1");
// Names and values are split on '|' and paired by position, so finish gets ok and room gets B3.
xml.updateNodeValueBySearchMore(path, "Node", "finish|room", "ok|B3", "time", "10:00");
Show("updateNodeValueBySearchMore time=10:00");
Console.WriteLine("getNodeValue(Node, room): " + xml.getNodeValue(path, "Node", "room"));
Console.WriteLine("searchkebiao: " + xml.searchkebiao(path));
Console.WriteLine("RndString(0-9, 6): " + xml.RndString("0123456789", 6));
