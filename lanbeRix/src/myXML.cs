/*
 * Reads and writes small XML files whose root element is Employees. The InitXML methods create a
 * new file holding one child element with attributes, and AddNode appends further children. The
 * update methods rewrite attributes or inner text of matching children, and getNodeValue and
 * searchkebiao read attributes back. Every method except the initializers loads the whole file
 * into an XmlDocument and, for writes, saves it back to the same path, so the file must already
 * have an Employees root. RndString, with its seed helper, stands apart and builds random strings
 * from a character set.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography;

    /// <summary>
    /// No fields are kept: each method takes the file path and does its own load and save, so calls
    /// can be made in any order once the file exists.
    /// </summary>
    public class myXML
    {
        //1.（初始化）已知节点名、属性名，创建XML文件  （节点:父节点）
        public myXML()
        {
            
        }

        /// <summary>
        /// Names and values are paired by index, so Attribute1_Value must be at least as long as
        /// Attribute1 or the loop throws IndexOutOfRangeException; names {"id","name"} with values
        /// {"1","Tom"} give &lt;Employees&gt;&lt;Infos id="1" name="Tom" /&gt;&lt;/Employees&gt;.
        /// </summary>
        public void InitXML(string xmlpath, string[] Attribute1, string[] Attribute1_Value)//Attribute1属性数组,Attribute1_Value属性值数组
        {
            using XmlTextWriter writer = new XmlTextWriter(xmlpath, Encoding.Default);//实例化一个XML供编写的文档
            writer.Formatting = Formatting.Indented;//格式化XML文件
            
            writer.WriteStartDocument();
            writer.WriteStartElement("Employees");//开始父节点
            writer.WriteStartElement("Infos");//开始子节点

            for (int i = 0; i < Attribute1.Length; i++)
            {
                writer.WriteAttributeString(Attribute1[i], Attribute1_Value[i]);
            }

            writer.WriteEndElement();//结束子节点
            
            writer.WriteEndElement();//结束父节点
            writer.WriteEndDocument();//完成
            writer.Close();
        }

        //2.（初始化）已知节点名，创建XML文件  （节点:父节点）
        public void InitXML2(string xmlpath, string[] Attribute1_field, string[] Attribute1_Value)//Attribute1_field属性字段数组,Attribute1_Value属性值数组
        {
            using XmlTextWriter writer = new XmlTextWriter(xmlpath, Encoding.Default);//实例化一个XML供编写的文档
            writer.Formatting = Formatting.Indented;//格式化XML文件
            
            writer.WriteStartDocument();
            writer.WriteStartElement("Employees");//开始父节点
            writer.WriteStartElement("Infos");//开始子节点

            // Unlike InitXML, the loop follows the value array, so here Attribute1_field must be
            // at least as long as Attribute1_Value.
            for (int i = 0; i < Attribute1_Value.Length; i++)
            {
                writer.WriteAttributeString(Attribute1_field[i], Attribute1_Value[i]);
            }

            writer.WriteEndElement();//结束子节点
            
            writer.WriteEndElement();//结束父节点
            writer.WriteEndDocument();//完成
            writer.Close();
        }

        //3.（初始化）已知节点名，创建XML文件  （节点:子节点）
        public void InitXML3(string xmlpath, string[] Attribute1_field, string[] Attribute1_Value,string nodename)//Attribute1_field属性字段数组,Attribute1_Value属性值数组
        {
            using XmlTextWriter writer = new XmlTextWriter(xmlpath, Encoding.Default);//实例化一个XML供编写的文档
            writer.Formatting = Formatting.Indented;//格式化XML文件
            
            writer.WriteStartDocument();
            writer.WriteStartElement("Employees");//开始父节点
            // The child is named by nodename instead of the fixed Infos, so later lookups by
            // NodeName can target it.
            writer.WriteStartElement(nodename);//开始子节点

            for (int i = 0; i < Attribute1_Value.Length; i++)
            {
                writer.WriteAttributeString(Attribute1_field[i], Attribute1_Value[i]);
            }

            writer.WriteEndElement();//结束子节点
            
            writer.WriteEndElement();//结束父节点
            writer.WriteEndDocument();//完成
            writer.Close();
        }



        //(1）.增加XML节点,方法  
        public void AddNode(string xmlpath, string NodeName, string[] NodeName_Attribute1, string[] NodeName_Attribute1_Value, string NodeValue) 
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // The file must exist with an Employees root; otherwise SelectSingleNode returns null
            // and AppendChild below throws NullReferenceException.
            xmldoc.Load(xmlpath);
            XmlNode employees = xmldoc.SelectSingleNode("Employees");//寻找父节点

            XmlElement entry = xmldoc.CreateElement(NodeName);//节点

            for (int i = 0; i < NodeName_Attribute1.Length; i++)
            {
                entry.SetAttribute(NodeName_Attribute1[i], NodeName_Attribute1_Value[i]);//节点属性
            }


            // The inner element reuses NodeName, giving <NodeName
            // attrs><NodeName>NodeValue</NodeName></NodeName>, the nested shape updateNodeValue
            // edits by Elementname.
            XmlElement entryValue = xmldoc.CreateElement(NodeName);//节点1
            entryValue.InnerText = NodeValue;//节点1值  
            entry.AppendChild(entryValue);//节点1插入到节点下  


            // The entry is appended last, and nothing checks for an existing element of the same
            // name, so duplicates accumulate.
            employees.AppendChild(entry);//节点插入到父节点下  

            xmldoc.Save(xmlpath); 
        }

        //（2.1）获取随机数种子
        private static Int32 GetRandomSeed()
        {
            byte[] bytes = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            // Four bytes from the cryptographic generator become any Int32, negatives included,
            // used only to seed System.Random.
            return BitConverter.ToInt32(bytes, 0);
        }

        //（2.2）从传入字符中随机生成指定长度的字符串
        public string   RndString(string  s,int i)
        {   
            // A zero or negative length returns an empty string at once.
            if (i <= 0)
            { return ""; }
            string str="";//返回结果
            string current;//分离的单个字符
            int position;//产生随机数
            int len=s.Length;//传入的字符长度
            //用取得的整数文参数初始化随机数发生器
            System.Random rd = new System.Random(GetRandomSeed());
            // Characters are drawn with replacement; with s = "abc" and i = 2 each pass picks an
            // index from 0 to 2 (Next's upper bound is exclusive), giving results such as "ca" or
            // "bb". An empty s makes Substring throw, since Next(0, 0) returns 0.
            for (int j = 1; j <= i; j++)
            { 
                //产生一个介于0-len的随机数
                position = rd.Next(0, len);
                //用随机的位置分离出相应的单个字符
                current = s.Substring(position, 1);                
                //拼凑结果字符            
                str += current;            
            }
            // Trim drops leading and trailing whitespace drawn from s, so the result can be
            // shorter than i.
            return str.Trim();
        }



        //3.修改XML中数据,便于无限次使用  
        public void updateNodeValue(string FileName, string NodeName, string FieldValue, string newvalue, string Elementname, string elementvalue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            // Each child of Employees must be an element; a comment or other non-element node
            // makes the cast below throw InvalidCastException.
            XmlNodeList nodes = doc.SelectSingleNode("Employees").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                XmlElement ele = (XmlElement)node;
                if (ele.Name == NodeName)
                {
                    // Every element named NodeName is changed, not only the first, and
                    // SetAttribute adds the attribute if it is absent.
                    ele.SetAttribute(FieldValue, newvalue);
                    XmlNodeList list = ele.ChildNodes;
                    foreach (XmlNode node2 in list)
                    {
                        XmlElement ele2 = (XmlElement)node2;
                        // Only direct children named Elementname get the new text, matching the
                        // shape AddNode builds; the children of each match must also be elements
                        // for the cast above.
                        if (ele2.Name == Elementname)
                        {
                            ele2.InnerText = elementvalue;
                        }
                    }
                }
            }
            doc.Save(FileName);
        }



        //3.修改XML中数据,便于无限次使用  
        public void updateNodeValueBySearch(string FileName, string NodeName, string FieldValue, string newvalue, string Elementname, string elementvalue)
        {
           
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            XmlNodeList nodes = doc.SelectSingleNode("Employees").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                XmlElement ele = (XmlElement)node;
                if (ele.Name == NodeName)
                {
                    // Here Elementname names an attribute used as a filter: only NodeName elements
                    // whose Elementname attribute equals elementvalue get FieldValue set.
                    if (ele.GetAttribute(Elementname) == elementvalue)
                    {
                        ele.SetAttribute(FieldValue, newvalue);
                    }
                }
            }
            doc.Save(FileName);
        }

        //4.修改XML中数据,便于无限次使用(传入 主字段，子字段)  
        public void updateNodeValueBySearchMore(string FileName, string NodeName, string FieldValue_arr, string newvalue_arr, string Elementname, string elementvalue)
        {

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            XmlNodeList nodes = doc.SelectSingleNode("Employees").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                XmlElement ele = (XmlElement)node;
                if (ele.Name == NodeName)
                {
                    if (ele.GetAttribute(Elementname) == elementvalue)
                    {
                        // Names and values arrive as '|'-separated lists paired by position, so
                        // "name|age" with "Tom|20" sets name="Tom" and age="20"; the loop follows
                        // the value count, so fieldNames needs at least as many parts.
                        string[] fieldNames = FieldValue_arr.Split('|');
                        string[] newValues = newvalue_arr.Split('|');

                        for (int i = 0; i < newValues.Length; i++)
                        {
                            ele.SetAttribute(fieldNames[i], newValues[i]);
                        }

                    }
                }
            }
            // The file is saved even when nothing matched, rewriting it with the same content.
            doc.Save(FileName);
        }

        //4.查询XML中数据,便于无限次使用  
        public string getNodeValue(string FileName, string NodeName, string FieldValue)
        {
            string getnodeValue="";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            XmlNodeList nodes = doc.SelectSingleNode("Employees").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                XmlElement ele = (XmlElement)node;
                if (ele.Name == NodeName)
                {
                    // Later matches overwrite earlier ones, so the attribute of the last NodeName
                    // element wins; with no match, or with the attribute missing, the result is an
                    // empty string.
                    getnodeValue=ele.GetAttribute(FieldValue);
                }
            }
            return getnodeValue;
        }

        //4.查询XML中数据,便于无限次使用  
        public string searchkebiao(string FileName)
        {
            string newtime = "";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            XmlNodeList nodes = doc.SelectSingleNode("Employees").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                XmlElement ele = (XmlElement)node;
                if (ele.Name == "Node")
                {
                    string finish=ele.GetAttribute("finish");
                    // Only Node elements with finish="ok" contribute, each as a time,room pair
                    // joined by commas: two such nodes with time 8, room A and time 10, room B
                    // give "8,A,10,B".
                    if (finish == "ok")
                    {
                        if(newtime=="")
                        {
                          newtime=ele.GetAttribute("time")+","+ele.GetAttribute("room");
                        }else
                        {
                         newtime = newtime + "," + ele.GetAttribute("time") + "," + ele.GetAttribute("room");
                        }
                    }                   
                }
            }
            // An empty string means no finished Node was found.
            return newtime;
        }     

 } 
