/*
 * Wraps one value that is stored in PlayerPrefs under a key. Writing through value or Set saves at
 * once, while reads and the implicit conversion return the cached copy without touching the prefs.
 * Load must be called to fill that cache; until then it holds default(T). Each subclass maps its
 * type onto a PlayerPrefs call: bool is stored as 1 or 0 and an enum as its integer value. The
 * operators let a wrapper be compared directly with a plain T.
 */
using UnityEngine;

public abstract class CibaPerf<T>
{
    protected T _value;
    protected string _key;
    protected CibaPerf(string key)
    {
        this._key = key;
    }

    public T value
    {
        set
        {
            _value = value;
            Save();
        }
        get
        {
            return _value;
        }
    }

    /// <summary>
    /// Lets a wrapper stand wherever a T is expected, using the cached value only.
    /// </summary>
    public static implicit operator T(CibaPerf<T> ov)
    {
        return ov._value;
    }
    //不允许推式转换为perf
    public static explicit operator CibaPerf<T>(T v)
    {
        throw new System.FieldAccessException();
    }

    public void Set(T value)
    {
        _value = value;
        Save();
    }
    public T Get()
    {
        return _value;
    }

    //重载运算符，使之可以相互比较
    public static bool operator == (CibaPerf<T> c1, T c2)
    {
        return c1._value.Equals(c2);
    }
    public static bool operator ==(T c2,  CibaPerf<T> c1)
    {
        return c1._value.Equals(c2);
    }
    public static bool operator !=(CibaPerf<T> c1, T c2)
    {
        return !c1._value.Equals(c2);
    }
    public static bool operator !=(T c2, CibaPerf<T> c1)
    {
        return !c1._value.Equals(c2);
    }
    /// <summary>
    /// Compares the cached value with o, so a wrapper is equal to the raw value it holds and to a
    /// wrapper holding the same value.
    /// </summary>
    public override bool Equals(object o)
    {
        var other = o as CibaPerf<T>;
        return other != null ? this._value.Equals(other._value) : this._value.Equals(o);
    }
    public override int GetHashCode()
    {
        return this._value.GetHashCode();
    }
    public override string ToString()
    {
        return this._value.ToString();
    }
    public abstract void Save();
    public abstract void Load(T defaultValue);
}

public class CibaPerfInt : CibaPerf<int>
{
    public CibaPerfInt(string key) : base(key) { }

    public override void Save()
    {
        PlayerPrefs.SetInt(_key, _value);
    }
    public override void Load(int defaultValue)
    {
        _value = PlayerPrefs.GetInt(_key, defaultValue);
    }
}
public class CibaPerfBool : CibaPerf<bool>
{
    public CibaPerfBool(string key) : base(key) { }
    public override void Save()
    {
        // Load treats only a stored 1 as true, so any other stored int reads back as false.
        PlayerPrefs.SetInt(_key, _value ? 1 : 0);
    }
    public override void Load(bool defaultValue)
    {
        _value = PlayerPrefs.GetInt(_key, defaultValue ? 1 : 0) == 1;
    }
}
public class CibaPerfEnum<T> : CibaPerf<T>
{
    public CibaPerfEnum(string key) : base(key) { }
    public override void Save()
    {
        // Stores the enum's underlying number; for example, a value defined as 2 is saved as 2.
        int i = System.Convert.ToInt32(_value);
        PlayerPrefs.SetInt(_key, i);
    }
    public override void Load(T defaultValue)
    {
        int d = System.Convert.ToInt32(defaultValue);
        int i = PlayerPrefs.GetInt(_key, d);
        // Rebuilds the enum from the stored int. A number that the enum does not define still
        // comes back as that number.
        _value = (T)System.Enum.ToObject(typeof(T), i);
    }
}
public class CibaPerfString : CibaPerf<string>
{
    public CibaPerfString(string key) : base(key) { }
    public override void Save()
    {
        PlayerPrefs.SetString(_key, _value);
    }
    public override void Load(string defaultValue)
    {
        _value = PlayerPrefs.GetString(_key, defaultValue);
    }
}
public class CibaPerfFloat : CibaPerf<float>
{
    public CibaPerfFloat(string key) : base(key) { }
    public override void Save()
    {
        PlayerPrefs.SetFloat(_key, _value);
    }
    public override void Load(float defaultValue)
    {
        _value = PlayerPrefs.GetFloat(_key, defaultValue);
    }
}
