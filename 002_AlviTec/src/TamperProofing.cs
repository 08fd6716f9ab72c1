/*
 * Holds values twice, once plain and once XORed with a pad derived from a random per-instance
 * magic, so that a change to one copy without the other can be noticed. CibaTPBool and
 * CibaTPEnum decode the cipher on read while CibaTPProtector.tamperProofing is on, and
 * TP_Check reports any mismatch through DataTamper. CibaTPCheckField guards a whole object
 * instead: the target's OnPushCheckField pushes its fields as masked bytes, TP_Set snapshots them,
 * and TP_Check compares a fresh push against that snapshot. Only value is serialized, as an XML
 * attribute, while magic and cipher are ignored, so a loaded value is re-encoded with the new
 * instance's magic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

#region BASIC TAMPER PROOF CLASS DEFINITION
public class CibaTPBool : ICibaTPCheckable
{
    /// <summary>
    /// Holds pad ^ 1 or pad ^ 0, and is only meaningful together with magic.
    /// </summary>
    [XmlIgnore] byte cipher;   //随magic而变化
    [XmlIgnore] int magic;//魔法数字
    [XmlIgnore] string tpName = string.Empty;

    //默认初始化
    public CibaTPBool() {
        // Starts as false with a matching cipher, so TP_Check passes on a new instance.
        magic = CibaRandom.Range(0, ushort.MaxValue);
        plain = false;
        cipher = (byte)(CibaTPProtector.GetXFactorByte(magic, 0) ^ 0);
        tpName = this.GetType().ToString();
    }
    public CibaTPBool(string tpName) {
        magic = CibaRandom.Range(0, ushort.MaxValue);
        plain = false;
        cipher = (byte)(CibaTPProtector.GetXFactorByte(magic, 0) ^ 0);
        // An empty name falls back to the type name used in reports.
        if (tpName == string.Empty) {
            this.tpName = this.GetType().ToString();
        } else {
            this.tpName = tpName;
        }
    }
    public CibaTPBool(bool value, string tpName = "")
    {
        magic = CibaRandom.Range(0, ushort.MaxValue);
        plain = value;
        cipher = (byte)(CibaTPProtector.GetXFactorByte(magic, 0) ^ (plain ? 1 : 0));
        if (tpName == string.Empty) {
            this.tpName = this.GetType().ToString();
        } else {
            this.tpName = tpName;
        }
    }

    [XmlIgnore]
    public bool plain { get; private set; }//明文
    //校验明文与密文是否一致
    public void TP_Check() {
        // Decodes the cipher through value and compares it with plain; with protection off nothing
        // is reported.
        if (!CibaTPProtector.tamperProofing) return;
        if (!this.value.Equals(plain)) {
            CibaTPProtector.DataTamper(this.GetType().ToString(), "TamperProofingValue.TP_Check");
        }
    }
    [XmlAttribute("value")]
    public bool value {
        get {
            // With protection off, reads return plain and the cipher is not consulted.
            if (!CibaTPProtector.tamperProofing) {
                return plain;
            }
            // XOR with the same pad restores the stored bit; any other result, such as a byte
            // altered in memory, reads as false.
            return (CibaTPProtector.GetXFactorByte(magic, 0) ^ cipher) == 1;
        }
        set {
            if (!CibaTPProtector.tamperProofing) {
                plain = value; return;
            }
            // Writes both copies together so they agree.
            plain = value;
            cipher = (byte)(CibaTPProtector.GetXFactorByte(magic, 0) ^ (plain ? 1 : 0));
        }
    }
    public static implicit operator bool(CibaTPBool v)
    {
        return v.value;
    }
    public override string ToString() {
        return value.ToString();
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
    public override bool Equals(object obj) {
        var other = obj as CibaTPBool;
        return other != null ? value.Equals(other.value) : value.Equals(obj);
    }


}
/// <summary>
/// Subclasses push their fields in OnPushCheckField, and must call TP_Set after every legitimate
/// change, or the next TP_Check reports one.
/// </summary>
public abstract class CibaTPCheckTarget : ICibaTPCheckTarget
{
    [XmlIgnore] public CibaTPCheckField tpck;
    public abstract void OnPushCheckField();
    public CibaTPCheckTarget() {
        tpck = new CibaTPCheckField(this);
    }

    public virtual void TP_Set() {
        tpck.TP_Set();
    }
    public virtual void TP_Check() {
        if (CibaTPProtector.tamperProofing) {
            tpck.TP_Check();
        }
    }
}
public class CibaTPCheckField : ICibaTPCheckable
{
    ICibaTPCheckTarget target;
    string tpName;
    /// <summary>
    /// Holds the snapshot from TP_Set, while temp collects the bytes of the current push round.
    /// </summary>
    List<byte> cipher = new List<byte>();
    List<byte> temp = new List<byte>();
    public CibaTPCheckField(ICibaTPCheckTarget target, string tpName = "") {
        this.target = target;
        if (tpName == string.Empty) {
            this.tpName = this.GetType().ToString();
        } else {
            this.tpName = tpName;
        }
    }
    public void TP_Set() {
        if (!CibaTPProtector.tamperProofing) return;
        temp.Clear();
        // The target must call Push on tpck for each field, in the same order and with the same
        // magic every time, because the check compares bytes by position.
        target.OnPushCheckField();
        cipher.Clear();
        cipher.AddRange(temp);
    }
    public void TP_Check() {
        if (!CibaTPProtector.tamperProofing) return;
        temp.Clear();
        target.OnPushCheckField();
        // A change in length, such as a pushed string growing, is reported before any bytes are
        // compared, and only the first mismatch is reported.
        if (temp.Count != cipher.Count) {
            CibaTPProtector.DataTamper(tpName, "TamperProofingCheckField.TP_Check");
            return;
        }
        for (int i = 0; i < temp.Count; i++) {
            if (temp[i] != cipher[i]) {
                CibaTPProtector.DataTamper(tpName, "TamperProofingCheckField.TP_Check");
                return;
            }
        }
    }
    public void Push(float value, int magic) {
        // Each of the float's four bytes is XORed with the pad byte for its position.
        byte[] bytes = BitConverter.GetBytes(value);
        for (int i = 0; i < bytes.Length; i++) {
            bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic, i));
        }
        temp.AddRange(bytes);
    }
    public void Push(bool value, int magic) {
        // A bool yields one byte.
        byte[] bytes = BitConverter.GetBytes(value);
        for (int i = 0; i < bytes.Length; i++) {
            bytes[i] = (byte)(bytes[i] ^ CibaTPProtector.GetXFactorByte(magic, i));
        }
        temp.AddRange(bytes);
    }
    public void Push(string value, int magic) {
        // Bytes come from Encoding.Default, so their count depends on the text and the platform's
        // encoding.
        byte[] plain = Encoding.Default.GetBytes(value);
        for (int i = 0; i < plain.Length; i++) {
            plain[i] = (byte)(plain[i] ^ CibaTPProtector.GetXFactorByte(magic, i));
        }
        temp.AddRange(plain);
    }
    public void Push(int value, int magic) {
        // Ints and enums are masked as whole values before being turned into four bytes; enums use
        // GetHashCode as their number.
        var r = value ^ CibaTPProtector.GetXFactorInt(magic);
        byte[] d = BitConverter.GetBytes(r);
        temp.AddRange(d);
    }
    public void Push(Enum value, int magic) {
        var r = value.GetHashCode() ^ CibaTPProtector.GetXFactorInt(magic);
        byte[] d = BitConverter.GetBytes(r);
        temp.AddRange(d);
    }
}
public class CibaTPEnum<T> : ICibaTPCheckable
{
    /// <summary>
    /// Holds the pad XORed with GetHashCode of the value.
    /// </summary>
    [XmlIgnore] int cipher;
    [XmlIgnore] int magic; //密码key，当构造该对象时产生，随key作用产生变化。配置文件序列化要求，该类不可以为只读
    /// <summary>
    /// Starts at default(T) with a matching cipher.
    /// </summary>
    public CibaTPEnum() {
        tpName = string.Empty;
        magic = CibaRandom.Range(0, ushort.MaxValue);
        T i = default(T);
        plain = i;
        var pad = CibaTPProtector.GetXFactorInt(magic);
        i = plain;
        cipher = pad ^ i.GetHashCode();
        tpName = this.GetType().ToString();
    }
    public CibaTPEnum(string tpName) {
        this.tpName = string.Empty;
        magic = CibaRandom.Range(0, ushort.MaxValue);
        T i = default(T);
        plain = i;
        var pad = CibaTPProtector.GetXFactorInt(magic);
        i = plain;
        cipher = pad ^ i.GetHashCode();
        if (tpName == string.Empty) {
            this.tpName = this.GetType().ToString();
        } else {
            this.tpName = tpName;
        }
    }
    [XmlIgnore]
    string tpName = string.Empty;

    public CibaTPEnum(T value, string tpName = "") {
        magic = CibaRandom.Range(0, ushort.MaxValue);
        plain = value;
        cipher = CibaTPProtector.GetXFactorInt(magic) ^ plain.GetHashCode();
        if (tpName == string.Empty) {
            this.tpName = this.GetType().ToString();
        } else {
            this.tpName = tpName;
        }
    }
    [XmlIgnore]
    public T plain { get; private set; }//明文
    //校验明文与密文是否一致
    public void TP_Check() {
        if (!CibaTPProtector.tamperProofing) return;
        // The decoded value is compared with plain by Equals.
        if (!this.value.Equals(plain)) {
            CibaTPProtector.DataTamper(this.GetType().ToString(), "TamperProofingValue.TP_Check");
        }
    }
    [XmlAttribute("value")]
    public T value {
        get {
            if (!CibaTPProtector.tamperProofing) {
                return plain;
            }
            var r = (CibaTPProtector.GetXFactorInt(magic) ^ cipher);
            // Enum.ToObject requires T to be an enum type and throws otherwise.
            return (T)Enum.ToObject(typeof(T), r);
        }
        set {
            if (!CibaTPProtector.tamperProofing) {
                plain = value; return;
            }
            plain = value;
            // Re-encodes with the same magic, keeping cipher and plain in step.
            cipher = CibaTPProtector.GetXFactorInt(magic) ^ plain.GetHashCode();
        }
    }
    public static implicit operator T(CibaTPEnum<T> v)
    {
        return v.value;
    }
    public override string ToString() {
        return value.ToString();
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
    public override bool Equals(object obj) {
        var other = obj as CibaTPEnum<T>;
        return other != null ? value.Equals(other.value) : value.Equals(obj);
    }
}
#endregion
