/*
 * Wraps an enum value so XmlSerializer stores it as its Int32 number inside an EnumValue element,
 * instead of by name.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
// 可序列化枚举对象


[XmlRoot("SerizlizableMultipleValueEnum")]
[Serializable]
public class SerizlizableMultipleValueEnum<TEnum> : IXmlSerializable where TEnum : IConvertible
{

  private TEnum mEnumValue;

  public SerizlizableMultipleValueEnum() { }
   public SerizlizableMultipleValueEnum(TEnum enumValue) { mEnumValue = enumValue; }
  public TEnum EnumValue { get { return mEnumValue; } }

  public XmlSchema GetSchema() { return null; }

  public void ReadXml(System.Xml.XmlReader reader)
  {
     XmlSerializer valueSerializer = new XmlSerializer(typeof(Int32));
     
      bool wasEmpty = reader.IsEmptyElement;
      reader.Read();
      // An empty wrapper element leaves the value at default(TEnum).
      if (wasEmpty)
          return;

      // Every EnumValue child overwrites the value, so the last one wins;
      // <EnumValue><int>2</int></EnumValue> gives 2.
      while (reader.NodeType != XmlNodeType.EndElement)
      {
          reader.ReadStartElement("EnumValue");
          mEnumValue = (TEnum)valueSerializer.Deserialize(reader);
          reader.ReadEndElement();
          reader.MoveToContent();
      }
      // Consumes the wrapper's end tag so the outer reader continues after this element.
      reader.ReadEndElement();  
  }

  public void WriteXml(XmlWriter writer) {
      var valueSerilalizaer = new XmlSerializer(typeof(Int32));
      writer.WriteStartElement("EnumValue");
      valueSerilalizaer.Serialize(writer, Convert.ToInt32(mEnumValue));
      writer.WriteEndElement();
  }
} 
