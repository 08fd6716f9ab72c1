// 使用Xml保存基础的Model信息

using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("ModelBasic")]
public class InfoModelBasic
{
  [XmlAttribute]
  public string prefab = string.Empty;


  [XmlIgnore]
  private GameObject _prefabType = null;
  [XmlIgnore]
  public GameObject prefabType
  {
    get
    {
      // Loads on first access and caches the result. A failed load leaves the cache null, so every
      // later access retries and logs again. Unity's null check is also true for a destroyed
      // object.
      if(_prefabType == null)
      {
          _prefabType = InfoModel.LoadModelType(this.prefab);
          if(_prefabType == null)
          {
              UnityEngine.Debug.LogError("InfoModel.InfoModelBasic: model's prefab no found: " + this.prefab);
          }
      }
      return _prefabType;
    }
  }
}
