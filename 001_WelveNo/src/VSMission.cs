using UnityEngine;
using System.Xml.Serialization;
