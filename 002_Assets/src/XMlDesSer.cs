/*
 * Converts objects of a given type to and from XML strings with XmlSerializer, using UTF-8 in both
 * directions through a MemoryStream.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;


public  class XMlDesSer
{
    public XMlDesSer() { }

    public static string XmlSerialize<T>(T obj)
     {
         string xmlStr = string.Empty;
         XmlSerializer xs = new XmlSerializer(typeof(T));
         using (MemoryStream mem = new MemoryStream())
         {
             xs.Serialize(mem, obj);
             xmlStr = System.Text.Encoding.UTF8.GetString(mem.ToArray(),0,mem.ToArray().Length);
         }
         return xmlStr;
     }
     /// <summary>
     /// Errors in the XML come out as exceptions from Deserialize, not as a default(T) result.
     /// </summary>
     public static T XmlDeserialize<T>(string xmlString)
     {
         T obj = default(T);
         XmlSerializer xs = new XmlSerializer(typeof(T));
         //xmlString为要反序列化的字符串  
         using (Stream xmlStrStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
         {
             using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xmlStrStream))
             {
                 obj = (T)xs.Deserialize(reader);
             }
         }
         return obj;
     }
}
