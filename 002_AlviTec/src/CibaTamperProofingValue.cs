/*
 * Keeps gameplay values in memory twice: as a plain copy, and as a copy XORed with per-process
 * random keys, so a change to one copy and not the other can be detected. CibaTPProtector is a
 * singleton component whose Awake fills 16 key rows, each with one key int and four key bytes.
 * Each value picks its row from its own random magic number. Value constructors read these tables,
 * so a protector instance has to exist before any value is created. TP_Check decodes the hidden
 * copy and reports any difference to DataTamper, and CibaTPXmlParam fills such strings from XML
 * attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Float stored plainly and as its four bytes XORed with key bytes from the row picked by magic.
/// </summary>
public class CibaTPFloat : ICibaTPCheckable
{
	public CibaTPFloat()
	{
		// magic % 16 selects the key row, so a magic of 35 uses row 3.
		magic = CibaRandom.Range(0,65535);
		plain = 0;
		var bytes  = BitConverter.GetBytes(plain);
		for(int i=0;i<bytes.Length;i++)
		{
			// Byte i is XORed with the key byte in column i % 4 of that row, and a float has
			// exactly four bytes.
			bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
		}
		cipher = bytes;
		tpName = this.GetType().ToString();
	}

	public CibaTPFloat(string tpName)
	{
		magic = CibaRandom.Range(0,65535);
		plain = 0;
		var bytes  = BitConverter.GetBytes(plain);
		for(int i=0;i<bytes.Length;i++)
		{
			bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
		}
		cipher = bytes;

		// An empty name falls back to the type name, in every constructor that takes one.
		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	public CibaTPFloat(float value, string tpName = "")
	{
		magic = CibaRandom.Range(0,65535);
		plain = value;
		var bytes  = BitConverter.GetBytes(plain);
		for(int i=0;i<bytes.Length;i++)
		{
			bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
		}
		cipher = bytes;
		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	[XmlIgnore]
	public float plain { get; private set; }

	[XmlIgnore]
	private byte[] cipher;
	[XmlIgnore]
	private int magic;
	[XmlIgnore]
	private string tpName = string.Empty;
	public void TP_Check()
	{
		// With protection off only plain is kept up to date, so there is nothing to compare.
		if(!CibaTPProtector.tamperProofing) return;
		// value decodes the cipher for comparison with plain; float.Equals treats NaN as equal to
		// NaN, so a stored NaN is not reported.
		if(!this.value.Equals(this.plain))
		{
			CibaTPProtector.DataTamper(this.GetType().ToString(),"TamperProofingValue.TP_Check");
		}
	}

	[XmlAttribute("value")]
	public float value
	{
		get {
			if(!CibaTPProtector.tamperProofing)
				return plain;
			// Decoding repeats the same XOR, since x ^ k ^ k equals x.
			var bytes = new byte[cipher.Length];
			for(int i=0;i<cipher.Length;i++)
			{
				var factor = CibaTPProtector.GetXFactorByte(magic,i);
				bytes[i] = (byte)(cipher[i] ^ factor);
			}
			return BitConverter.ToSingle(bytes,0);
		}
		set {
			// With protection off only plain is updated, and cipher is left as it was.
			if(!CibaTPProtector.tamperProofing)
			{
				this.plain = value;
				return;
			}
			this.plain = value;
			var bytes = BitConverter.GetBytes(value);
			for(int i=0;i<bytes.Length;i++)
			{
				bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
			}
			cipher = bytes;
		}
	}

	/// <summary>
	/// Reads value, decoding when protection is on; a null wrapper throws.
	/// </summary>
	public static implicit operator float(CibaTPFloat v)
	{
		return v.value;
	}

	public override string ToString()
	{
		return this.value.ToString();
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		var other = obj as CibaTPFloat;
		// Compares decoded values with another wrapper, or the decoded value with a boxed float; a
		// boxed int or double gives false.
		return other != null ? this.value.Equals(other.value) : this.value.Equals(obj);
	}

}

/// <summary>
/// Same scheme for ints, XORing the whole value with the row's key int.
/// </summary>
public class CibaTPInt : ICibaTPCheckable
{
	public CibaTPInt()
	{
		magic = CibaRandom.Range(0,65535);
		plain = 0;
		// With key 0x1234 and value 5 the cipher is 0x1231, and XORing with the key again gives
		// back 5.
		cipher = CibaTPProtector.GetXFactorInt(magic) ^ plain;
		tpName = this.GetType().ToString();
	}

	public CibaTPInt(string tpName)
	{
		magic = CibaRandom.Range(0,65535);
		plain = 0;
		cipher = CibaTPProtector.GetXFactorInt(magic) ^ plain;

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	public CibaTPInt(int value, string tpName = "")
	{
		magic = CibaRandom.Range(0,65535);
		plain = value;
		cipher = CibaTPProtector.GetXFactorInt(magic) ^ value;

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	[XmlIgnore]
	public int plain { get; private set; }

	[XmlIgnore]
	private int cipher;
	[XmlIgnore]
	private int magic;
	[XmlIgnore]
	private string tpName = string.Empty;
	public void TP_Check()
	{
		if(!CibaTPProtector.tamperProofing) return;
		if(!this.value.Equals(this.plain))
		{
			CibaTPProtector.DataTamper(this.GetType().ToString(),"TamperProofingValue.TP_Check");
		}
	}

	[XmlAttribute("value")]
	public int value
	{
		get {
			if(!CibaTPProtector.tamperProofing)
				return plain;
			return CibaTPProtector.GetXFactorInt(magic) ^ cipher;
		}
		set {
			if(!CibaTPProtector.tamperProofing)
			{
				this.plain = value;
				return;
			}
			this.plain = value;
			cipher = CibaTPProtector.GetXFactorInt(magic) ^ value;
		}
	}
	
	public static implicit operator int(CibaTPInt v)
	{
		return v.value;
	}

	public override string ToString()
	{
		return this.value.ToString();
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		var other = obj as CibaTPInt;
		return other != null ? this.value.Equals(other.value) : this.value.Equals(obj);
	}
}

/// <summary>
/// Coroutine wait that stays pending until something sets isDone to true.
/// </summary>
public class CibaTPWait:CustomYieldInstruction
{
	public CibaTPWait()
	{
		
	}
	public bool isDone = false;
	public override bool keepWaiting
	{
		get
		{
			return !isDone;
		}
	}
}

/// <summary>
/// Abstract singleton that holds the XOR key tables and the tamper hooks; subclasses supply the
/// verify loop and the config reload.
/// </summary>
public abstract class CibaTPProtector : MonoBehaviour
{
	public static bool tamperProofing = true;

	/// <summary>
	/// Used by all the static methods, which dereference it and so throw if no protector has been
	/// created.
	/// </summary>
	protected static CibaTPProtector _instance;

	/// <summary>
	/// Set by StartVerifyLoop; until then ReloadBasicConfig and the resume handler do not reload
	/// anything.
	/// </summary>
	protected bool resLoadOKAndStartTamperProofingLoop = false;
	/// <summary>
	/// Number of key rows; magic values are reduced modulo this count.
	/// </summary>
	private const int xFactorLen = 16;
	private int[] xFactorIntArray;

	/// <summary>
	/// Key bytes per row; byte positions wrap every four, so byte 5 of a string uses column 1.
	/// </summary>
	private const int xFactorByteLen = 4;
	private byte[,] xFactorByteArray;

	public static int GetXFactorInt(int magic)
	{
		return _instance.xFactorIntArray[magic%xFactorLen];
	}
	public static byte GetXFactorByte(int magic,int l)
	{
		return _instance.xFactorByteArray[magic%xFactorLen,l%xFactorByteLen];
	}

	/// <summary>
	/// Does nothing if protection is off or a protector already exists; AddComponent runs the new
	/// component's Awake at once, which registers it and builds the keys.
	/// </summary>
	public static void Init<T>() where T : CibaTPProtector
	{
		if(!tamperProofing) return;
		if (_instance == null)
		{    
			var obj = new GameObject("TamperProofingProtector");
			_instance = obj.AddComponent<T>();
		}
	}

	/// <summary>
	/// Sends a mismatch to the subclass handler, and drops reports while protection is off.
	/// </summary>
	public static void DataTamper(string dataType,string msg)
	{
		if(tamperProofing)
			_instance.OnDataTamper(dataType,msg);
	}

	/// <summary>
	/// Returns a wait a coroutine can yield: when reloading is active the subclass receives it to
	/// complete, otherwise it comes back already done.
	/// </summary>
	public static CibaTPWait ReloadBasicConfig()
	{
		CibaTPWait wait = new CibaTPWait();
		if(tamperProofing && _instance.resLoadOKAndStartTamperProofingLoop)
		{
			_instance.OnReloadBasicConfig(wait);
		}
		else wait.isDone = true;
		return wait;
	}

	/// <summary>
	/// Marks resources as loaded, which allows later reloads, and then starts the subclass's verify
	/// loop.
	/// </summary>
	public static void StartVerifyLoop()
	{
		if(!tamperProofing) return;
		_instance.resLoadOKAndStartTamperProofingLoop = true;
		_instance.OnStartVerifyLoop();
	}

	protected abstract void OnStartVerifyLoop();
	protected abstract void OnReloadBasicConfig(CibaTPWait wait);

	/// <summary>
	/// Registers this component as the singleton and fills both key tables with new random values.
	/// Values must be encoded after this runs, because their encoding and decoding read these
	/// tables.
	/// </summary>
	protected void Awake()
	{
		_instance = this;
		xFactorIntArray = new int[xFactorLen];
		for(int i=0;i<xFactorLen;i++)
		{
			// Unity's int Random.Range excludes its upper bound, so each key int lies from 0xFF to
			// 0xFFFFE and each key byte below from 0x04 to 0xEE.
			xFactorIntArray[i] = UnityEngine.Random.Range(0xFF,0xFFFFF);
		}

		xFactorByteArray = new byte[xFactorLen,xFactorByteLen];
		for(int i=0;i<xFactorLen;i++)
		{
			xFactorByteArray[i,0] = (byte)UnityEngine.Random.Range(0x04,0xEF);
			xFactorByteArray[i,1] = (byte)UnityEngine.Random.Range(0x04,0xEF);
			xFactorByteArray[i,2] = (byte)UnityEngine.Random.Range(0x04,0xEF);
			xFactorByteArray[i,3] = (byte)UnityEngine.Random.Range(0x04,0xEF);
		}

		// Keeps the protector and its keys alive across scene loads, because live values depend on
		// them.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// The default handling only logs an error; subclasses can override it.
	/// </summary>
	protected virtual void OnDataTamper(string dataType,string msg)
	{
		CibaLog.Error("OnDataTamper:"+dataType+":"+msg);
	}

	/// <summary>
	/// On resuming from a pause, reloads the basic config once verification has started; the wait
	/// it creates is not kept.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			if(tamperProofing && resLoadOKAndStartTamperProofingLoop)
				this.OnReloadBasicConfig(new CibaTPWait());
		}
	}

	/// <summary>
	/// Collects, depth first, every file ending in ".abb" under path and its subfolders into files.
	/// </summary>
	void _RecursiveFind(string path,List<string> files)
	{
		string[] files2 = Directory.GetFiles(path);
		string[] dirs = Directory.GetDirectories(path);

		foreach(string s in files2)
		{
			string ext = Path.GetExtension(s);
			if(s.EndsWith(".abb"))
			{
				files.Add(s);
			}
		}

		foreach(string dir in dirs)
		{
			_RecursiveFind(dir,files);
		}
	}

	/// <summary>
	/// Endless coroutine that rechecks bundle files in the given subfolders of the updatable
	/// resource path. It waits 0.1 s of real time between folders and between files, spreading the
	/// work over frames. For each .abb file it reads a record file stored next to it, of the form
	/// "hash|encrypted md5", hashes the file, encrypts that MD5 with the configured key and
	/// compares the results. Missing, malformed or mismatched records are reported through
	/// OnDataTamper.
	/// </summary>
	protected IEnumerator URDataFileVerifyAsync(string[] urSubPath)
	{	
		var dataPath = CibaURConfig.updatableResourcePath;
		List<string> files = new List<string>();
		// The key is stored as hex and converted to bytes once, before the loop starts.
		var key = CibaSecurity.HexStringToBytes(CibaURConfig.localFileMd5Key);
		while(true)
		{
			// WaitForSecondsRealtime ignores Time.timeScale, so the checks keep running even when
			// the game's time scale is 0.
			yield return new WaitForSecondsRealtime(0.1f);
			for(int j=0;j<urSubPath.Length;j++)
			{
				yield return new WaitForSecondsRealtime(0.1f);
				files.Clear();
				var subPath = dataPath+"/"+urSubPath[j];
				_RecursiveFind(subPath,files);

				var filePath = string.Empty;
				for(int i=0;i<files.Count;i++)
				{
					filePath = files[i];
					var localMd5FilePath = filePath+CibaURConfig.assetBundleMD5FilePostfix;

					if(!File.Exists(localMd5FilePath))
					{
						OnDataTamper(filePath,"URFileVerify - md5 file missing");
						continue;
					}
					var text = File.ReadAllText(localMd5FilePath);
					var s = text.Split('|');
					// A record without a '|' splits into one part and is reported as invalid.
					if(s.Length <= 1)
					{
						OnDataTamper(filePath,"URFileVerify - md5 file invalid");
						continue;
					}

					var localFileMd5 = CibaSecurity.MD5File(filePath,false);
					// The MD5 text is lowercase hex, and Encrypt returns uppercase hex, which has
					// to match the stored text exactly.
					var md5EncReal = CibaSecurity.Encrypt(key,localFileMd5);
					var localABHash = s[0];
					var localMD5Enc = s[1];
					if(!localMD5Enc.Equals(md5EncReal))
					{
						OnDataTamper(filePath,"URFileVerify - enc md5 unmatch");
					}
					yield return new WaitForSecondsRealtime(0.1f);
				}
			}
		}
	}
	
}

/// <summary>
/// Dictionary from attribute name to protected string, filled by XmlSerializer from the attributes
/// of one element and read through typed getters.
/// </summary>
[Serializable]
[XmlRootAttribute("Param")]
public class CibaTPXmlParam : Dictionary<string,CibaTPString>,IXmlSerializable,ICibaTPCheckable
{
	public CibaTPXmlParam()
	{
		// One magic per parameter set; every attribute string shares it, and so shares one key
		// row.
		magic = CibaRandom.Range(0,65535);
	}

	private int magic;

	/// <summary>
	/// Also taken from a "name" attribute, which is kept in the dictionary as well.
	/// </summary>
	public string name = string.Empty;

	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	/// <summary>
	/// Checks every attribute string, and each one reports its own mismatch.
	/// </summary>
	public void TP_Check()
	{
		if(!CibaTPProtector.tamperProofing) return;
		foreach(var tp in base.Values)
		{
			((ICibaTPCheckable)tp).TP_Check();
		}
	}
	
	/// <summary>
	/// Each attribute becomes an entry under its name, so &lt;Param name="x" hp="5"/&gt; gives the
	/// keys "name" and "hp"; Read then moves the reader on from the element.
	/// </summary>
	public void ReadXml(System.Xml.XmlReader reader)
	{
		if(reader.MoveToFirstAttribute()) 
		{  
			while(true)
			{
				var key = reader.Name;
				var val = reader.Value;
				if(key == "name")
					name = val;
				base.Add(key,new CibaTPString(magic,val,"TamperProofingXmlParam."+key));
				if(!reader.MoveToNextAttribute()) break;
			}
		}  
		reader.Read();
	}
	
	public virtual void WriteXml(System.Xml.XmlWriter writer)
	{
	}

	/// <summary>
	/// Missing keys give the default, while text that does not parse, including an empty value,
	/// throws from Parse.
	/// </summary>
	public T GetEnum<T>(string name,T defaultValue)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			return (T)Enum.Parse(typeof(T),str);
		}
		return defaultValue;
	}

	/// <summary>
	/// Values joined by "|" are ORed together, so with A=2 and B=8 "A|B" gives 10; an empty value
	/// gives the default.
	/// </summary>
	public T GetEnumCombin<T>(string name,T defaultValue = default(T))
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			string val = str;
			if(val == string.Empty)
				return defaultValue;
			string[] vals = val.Split('|');
			int res = 0;
			for(int i=0;i<vals.Length;i++)
			{
				var oneT = (T)Enum.Parse(typeof(T),vals[i]);
				int val2 = Convert.ToInt32(oneT);
				res = res | val2;
			}
			return (T)Enum.ToObject(typeof(T),res);
		}
		return defaultValue;
	}

	public int GetInt(string name,int defaultValue = 0)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			return int.Parse(str);
		}
		return defaultValue;
	}

	/// <summary>
	/// Any text other than the five true spellings gives false, so "2" reads as false here.
	/// </summary>
	public bool GetBool(string name,bool defaultValue = false)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			if(str == "true" || str == "True" || str == "yes" || str == "on" || str == "1")
				return true;
			return false;
		}
		return defaultValue;
	}

	public float GetFloat(string name,float defaultValue = 0)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		}
		return defaultValue;
	}
	public string GetStr(string name,string defaultValue = "")
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			return str;
		}
		return defaultValue;
	}

	public string[] GetStrList(string name,char split = ',',string[] defaultValue = null)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			// An empty value gives the default rather than an array holding one empty string.
			if(str != string.Empty)
				return str.value.Split(split);
			return defaultValue;
		}
		return defaultValue;
	}

	public DateTime GetDateTime(string name,DateTime defaultValue)
	{
		CibaTPString str;
		if(TryGetValue(name,out str))
		{
			DateTime dt;
			// Text that does not parse falls back to the default.
			if(!DateTime.TryParse(str,out dt))
				return defaultValue;
			return dt;
		}
		return defaultValue;
	}
}

/// <summary>
/// Probability held in a protected float, so it is XOR-encoded while in memory.
/// </summary>
public class CibaTPXmlProb<T> :CibaXmlProb<T>
{
	CibaTPFloat _prob = new CibaTPFloat();
	[XmlAttribute]
	public override float prob
	{
		get{return _prob.value;}
		set{_prob.value = value;}
	}
}
/// <summary>
/// String stored plainly and as its Encoding.Default bytes XORed with key bytes; byte i uses column
/// i % 4 of the row.
/// </summary>
public class CibaTPString : ICibaTPCheckable
{
	public CibaTPString()
	{
		magic = CibaRandom.Range(0,65535);
		plain = string.Empty;
		cipher = new byte[]{};
		tpName = this.GetType().ToString();
	}

	public CibaTPString(string tpName)
	{
		magic = CibaRandom.Range(0,65535);
		plain = string.Empty;
		cipher = new byte[]{};

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	/// <summary>
	/// Takes magic from the caller so several strings can share one key row, as CibaTPXmlParam
	/// does.
	/// </summary>
	public CibaTPString(int magic,string tpName = "")
	{
		this.magic = magic;
		plain = string.Empty;
		cipher = new byte[]{};

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	public CibaTPString(string value, string tpName)
	{
		magic = CibaRandom.Range(0,65535);
		plain = value;
		// A null value makes GetBytes throw.
		byte[] bytes  = System.Text.Encoding.Default.GetBytes(value);
		cipher = new byte[bytes.Length];
		for(int i=0;i<bytes.Length;i++)
		{
			cipher[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
		}

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	public CibaTPString(int magic,string value, string tpName)
	{
		this.magic = magic;
		plain = value;
		byte[] bytes  = System.Text.Encoding.Default.GetBytes(value);
		cipher = new byte[bytes.Length];
		for(int i=0;i<bytes.Length;i++)
		{
			cipher[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
		}

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	[XmlIgnore]
	public string plain { get; private set; }

	[XmlIgnore]
	private byte[] cipher;
	[XmlIgnore]
	private int magic;
	[XmlIgnore]
	private string tpName = string.Empty;
	public void TP_Check()
	{
		if(!CibaTPProtector.tamperProofing) return;
		if(!this.value.Equals(this.plain))
		{
			CibaTPProtector.DataTamper(this.GetType().ToString(),"TamperProofingValue.TP_Check");
		}
	}

	[XmlAttribute("value")]
	public string value
	{
		get {
			if(!CibaTPProtector.tamperProofing)
				return plain;
			// cipher starts empty, so a string that was never set decodes to an empty string,
			// which matches plain.
			var bytes = new byte[cipher.Length];
			for(int i=0;i<cipher.Length;i++)
			{
				var factor = CibaTPProtector.GetXFactorByte(magic,i);
				bytes[i] = (byte)(cipher[i] ^ factor);
			}
			return System.Text.Encoding.Default.GetString(bytes);
		}
		set {
			if(!CibaTPProtector.tamperProofing)
			{
				this.plain = value;
				return;
			}
			this.plain = value;
			var bytes = System.Text.Encoding.Default.GetBytes(value);
			cipher = new byte[bytes.Length];
			for(int i=0;i<bytes.Length;i++)
			{
				cipher[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
			}
		}
	}
	
	public static implicit operator string(CibaTPString v)
	{
		return v.value;
	}

	public override string ToString()
	{
		return this.value.ToString();
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		var other = obj as CibaTPString;
		return other != null ? this.value.Equals(other.value) : this.value.Equals(obj);
	}
}

/// <summary>
/// Generic version: int, float, string, bool and enum values are stored as XORed bytes, class and
/// pointer values as an unencoded object, and other types are logged as unsupported.
/// </summary>
public class CibaTPValue<T> : ICibaTPCheckable
{
	public CibaTPValue()
	{
		magic = CibaRandom.Range(0,65535);
		// The constructors assign through value, so the encoded copy is built at once.
		value = default(T);
		tpName = this.GetType().ToString();
	}

	public CibaTPValue(string tpName)
	{
		magic = CibaRandom.Range(0,65535);
		value = default(T);

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	public CibaTPValue(T v, string tpName = "")
	{
		magic = CibaRandom.Range(0,65535);
		value = v;

		if(tpName == string.Empty)
			this.tpName = this.GetType().ToString();
		else
			this.tpName = tpName;
	}

	[XmlIgnore]
	public T plain { get; private set; }

	[XmlIgnore]
	private byte[] cipher;
	[XmlIgnore]
	private object obj;
	[XmlIgnore]
	private int magic;
	[XmlIgnore]
	private string tpName = string.Empty;
	public void TP_Check()
	{
		if(!CibaTPProtector.tamperProofing) return;
		if(!this.value.Equals(this.plain))
		{
			CibaTPProtector.DataTamper(this.GetType().ToString(),"TamperProofingValue.TP_Check");
		}
	}

	[XmlAttribute("value")]
	public T value
	{
		get {
			if(!CibaTPProtector.tamperProofing)
				return plain;
			// cipher is null for a null string, which decodes to null, and for class types, which
			// return obj before the bytes are used.
			byte[] bytes = null;
			if(cipher != null)
			{
				bytes = new byte[cipher.Length];
				for(int i=0;i<cipher.Length;i++)
				{
					var factor = CibaTPProtector.GetXFactorByte(magic,i);
					bytes[i] = (byte)(cipher[i] ^ factor);
				}
			}
			if(typeof(T) == typeof(int))
				return (T)((object)BitConverter.ToInt32(bytes,0));
			if(typeof(T) == typeof(float))
				return (T)((object)BitConverter.ToSingle(bytes,0));
			if(typeof(T) == typeof(string))
				return (T)((object)(bytes == null ? null : System.Text.Encoding.Default.GetString(bytes)));
			if(typeof(T) == typeof(bool))
				return (T)((object)BitConverter.ToBoolean(bytes,0));
			// Enums are rebuilt from four bytes to match the setter, which stores GetHashCode; for
			// int-based enums that is the numeric value, so a member equal to 3 stores 3.
			if(typeof(T).IsEnum)
			{
				int i = BitConverter.ToInt32(bytes,0);
				return (T)Enum.ToObject(typeof(T),i);
			}
			if(typeof(T).IsPointer)
			{
				return (T)obj;
			}
			if(typeof(T).IsClass)
			{
				return (T)obj;
			}
			// Structs other than the listed types end up here and return default(T).
			CibaLog.Error("CibaTamperProofingValue: no supported type: "+typeof(T));
			return default(T);
		}
		set {
			if(!CibaTPProtector.tamperProofing)
			{
				this.plain = value;
				return;
			}
			this.plain = value;
			byte[] bytes = null;
			if(typeof(T) == typeof(int))
				bytes = BitConverter.GetBytes((int)((object)value));
			else if(typeof(T) == typeof(float))
				bytes = BitConverter.GetBytes((float)((object)value));
			else if(typeof(T) == typeof(string))
				bytes = value == null ? null : System.Text.Encoding.Default.GetBytes((string)((object)value));
			else if(typeof(T) == typeof(bool))
				bytes = BitConverter.GetBytes((bool)((object)value));
			else if(typeof(T).IsEnum)
				bytes = BitConverter.GetBytes(value.GetHashCode());
			else if(typeof(T).IsPointer)
			{
				obj = value;
				return;
			}
			else if(typeof(T).IsClass)
			{
				// Reference values are kept in obj without encoding.
				obj = value;
				return;
			}
			else
			{
				CibaLog.Error("CibaTamperProofingValue: no supported type: "+typeof(T));
				// Unsupported types get an empty cipher, and the getter returns default(T) for
				// them.
				cipher = new byte[0];
				return;
			}
			// The null check lets a null string through, leaving cipher null.
			for(int i=0;bytes != null && i<bytes.Length;i++)
			{
				bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic,i));
			}
			cipher = bytes;
		}
	}
	
	public static implicit operator T(CibaTPValue<T> v)
	{
		return v.value;
	}

	public override string ToString()
	{
		return this.value.ToString();
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		var other = obj as CibaTPValue<T>;
		return other != null ? this.value.Equals(other.value) : this.value.Equals(obj);
	}
}
