/*
 * Keeps idle objects for reuse instead of destroying and recreating them. CibaGameObjectPool
 * is a single scene component reached through static methods and keyed by object name.
 * CibaGameObjectPool_PSAutoFree hands a particle-effect object back to that pool once its
 * longest particle system has run. The generic pools keep idle objects in linked lists, taking
 * from the front on Get and appending on Free, so the earliest freed object is reused first.
 * Subclasses supply creation, reuse and release through New, Reuse and Unuse, and the pools differ
 * only in keying by nothing, by integer type id, or by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CibaGameObjectPool : MonoBehaviour
{//这是一个被弃用的类，try to use CibaRecyclableObjectPool or its families
    /// <summary>
    /// The pool that all static methods forward to; until Init or Awake sets it, Get returns null
    /// and Free does nothing.
    /// </summary>
    static CibaGameObjectPool _instance;//设置成静态的，则方法也有Static
    public bool moveWhenFree = true;
    private Dictionary<string, LinkedList<GameObject>> _recycle = new Dictionary<string, LinkedList<GameObject>>();
    /// <summary>
    /// A pool object passed in must already carry this component, since only a newly created one
    /// gets it added.
    /// </summary>
    public static void Init(GameObject pool = null) {
        if (_instance == null) {
            if (pool == null) {
                pool = new GameObject("CibaGameObjectPool");
                pool.AddComponent<CibaGameObjectPool>();
            }
            _instance = pool.GetComponent<CibaGameObjectPool>();
            _instance._Init();
        }
    }
    public static GameObject Get(GameObject protoType) {
        if (_instance != null) {
            return _instance._Get(protoType);
        }
        return null;
    }
    public static void Free(GameObject go) {
        if (_instance != null) {
            _instance._Free(go);
        }
    }
    private void _Init() {
        _recycle.Clear();
    }
    private GameObject _Get(GameObject protoType) {
        LinkedList<GameObject> list;
        // Lists are keyed by prototype name, and every created object is renamed to that name in
        // place of the "(Clone)" suffix Instantiate adds, so Free can find the list from go.name.
        if (_recycle.TryGetValue(protoType.name, out list)) {
            if (list.Count > 0) {
                // Reused objects come from the front and are reactivated; newly instantiated ones
                // keep the prototype's active state.
                GameObject go = list.First.Value;
                list.RemoveFirst();
                go.SetActive(true);
                return go;
            } else {
                GameObject go = Instantiate(protoType);
                go.name = protoType.name;
                return go;
            }
        }
        // The first request for a name registers an empty list and returns a new object.
        list = new LinkedList<GameObject>();
        GameObject goo = Instantiate(protoType);
        goo.name = protoType.name;
        _recycle.Add(protoType.name, list);
        return goo;
    }
    private void _Free(GameObject go) {
        go.SetActive(false);
        if (moveWhenFree) {
            // When moveWhenFree is set, a freed object is parented under the pool and moved to
            // CibaMath.faraway2D.
            go.transform.SetParent(transform);
            //move to faraway
            go.transform.position = CibaMath.faraway2D;
        }
        LinkedList<GameObject> list;
        // An object freed under a name that was never requested still gets a list, so a later Get
        // for any prototype with that name can hand it out.
        if (!_recycle.TryGetValue(go.name, out list)) {
            list = new LinkedList<GameObject>();
            _recycle.Add(go.name, list);
        }
        list.AddLast(go);
    }
    /// <summary>
    /// A pool placed in the scene becomes the instance on Awake; if another pool already holds the
    /// role, it stays in place.
    /// </summary>
    void Awake() {
        if (_instance == null) {
            _instance = this;
            this._Init();
        }
    }
    private void OnDestroy() {

    }
}
public class CibaGameObjectPool_PSAutoFree : MonoBehaviour
{
    ParticleSystem[] _ps;
    float maxDuration;
    float timer;
    private void Awake() {
        // Collected once; the longest main duration decides when the whole effect is returned.
        _ps = GetComponentsInChildren<ParticleSystem>();
        maxDuration = 0;
        for (int i = 0; i < _ps.Length; i++) {
            if (_ps[i].main.duration > maxDuration) {
                maxDuration = _ps[i].main.duration;
            }
        }

    }
    /// <summary>
    /// Runs each time the pool reactivates the object, restarting every system and the timer.
    /// </summary>
    private void OnEnable() {
        //将所有的PS timer = 0开始播放
        for (int i = 0; i < _ps.Length; i++) {
            _ps[i].Play();
        }
        timer = 0;
    }
    // Update is called once per frame
    void Update() {
        // Past the longest duration the object is freed, which deactivates it and stops further
        // Update calls; without a pool instance Free does nothing and this repeats every frame.
        timer += Time.deltaTime;
        if (timer > maxDuration) {
            //回收
            CibaGameObjectPool.Free(this.gameObject);
        }
    }
}
/// <summary>
/// Single-list pool: Reuse runs only on recycled objects, never on ones made by New, while Unuse
/// runs on every Free.
/// </summary>
public abstract class CibaRecyclableObjectPool_MB<RO> : MonoBehaviour
{
    protected abstract RO New();
    protected abstract void Reuse(RO obj);
    protected abstract void Unuse(RO obj);

    LinkedList<RO> _recycle = new LinkedList<RO>();
    public void Init() {
        _recycle.Clear();
    }
    public RO Get() {
        var ro = _recycle;
        if (ro.Count > 0) {
            RO go = ro.First.Value;
            ro.RemoveFirst();
            Reuse(go);
            return go;
        } else {
            RO go = New();
            return go;
        }
    }
    /// <summary>
    /// Repeats are not detected, so each object must be freed once per Get or it will be handed out
    /// twice.
    /// </summary>
    public void Free(RO go) {
        Unuse(go);
        var ro = _recycle;
        ro.AddLast(go);
    }
}
public abstract class CibaRecyclableObjectPool_MB_MultiId<RO> : MonoBehaviour where RO : ICibaRecyclableObject_Id
{
    LinkedList<RO>[] _recycle;
    protected abstract RO New(string name);
    protected abstract void Reuse(RO obj);
    protected abstract void Unuse(RO obj);

    /// <summary>
    /// Must run before Get or Free, since the array is null until then; valid ids run from 0 to
    /// typeCount - 1.
    /// </summary>
    public virtual void Init(int typeCount) {
        _recycle = new LinkedList<RO>[typeCount];
    }
    public RO Get(int typeId) {

        // Out-of-range ids return default(RO), and each id's list is created on first use.
        if (typeId < 0 || typeId >= _recycle.Length) {
            return default(RO);
        }
        var ro = _recycle[typeId];
        if (ro == null) {
            ro = new LinkedList<RO>();
            _recycle[typeId] = ro;
        }
        if (ro.Count > 0) {
            RO go = ro.First.Value;
            ro.RemoveFirst();
            Reuse(go);
            return go;
        } else {
            RO go = New(typeId.ToString());
            return go;
        }
    }
    public void Free(RO go) {
        Unuse(go);
        // Indexes by GetTypeId with no range check, so the object's id must lie within typeCount.
        var ro = _recycle[go.GetTypeId()];
        if (ro == null) {
            ro = new LinkedList<RO>();
            _recycle[go.GetTypeId()] = ro;
        }
        ro.AddLast(go);
    }
}
public abstract class CibaRecyclableObjectPool_MB_MultiName<RO, T> : MonoBehaviour where RO : ICibaRecyclableObject_Named<T>
{
    protected abstract RO New(T name);
    protected abstract void Reuse(RO obj);
    protected abstract void Unuse(RO obj);

    /// <summary>
    /// One list per name; the first Get for a name registers it, and Free adds one for a name never
    /// requested.
    /// </summary>
    Dictionary<T, LinkedList<RO>> _recycle = new Dictionary<T, LinkedList<RO>>();
    public void Init() {
        _recycle.Clear();
    }
    public RO Get(T name) {
        LinkedList<RO> ro;
        if (_recycle.TryGetValue(name, out ro)) {
            if (ro.Count > 0) {
                RO go = ro.First.Value;
                ro.RemoveFirst();
                Reuse(go);
                return go;
            } else {
                RO go = New(name);
                return go;
            }
        } else {
            ro = new LinkedList<RO>();
            RO go = New(name);
            _recycle.Add(name, ro);
            return go;
        }
    }
    public void Free(RO go) {
        Unuse(go);
        LinkedList<RO> ro;
        if (!_recycle.TryGetValue(go.GetName(), out ro)) {
            ro = new LinkedList<RO>();
            _recycle.Add(go.GetName(), ro);
        }
        ro.AddLast(go);
    }
}
/// <summary>
/// Behaves like CibaRecyclableObjectPool_MB_MultiName.
/// </summary>
public abstract class CibaRecyclableObjectPool_MultiName<RO, T> : MonoBehaviour where RO : ICibaRecyclableObject_Named<T>
{
    protected abstract RO New(T name);
    protected abstract void Reuse(RO obj);
    protected abstract void Unuse(RO obj);

    Dictionary<T, LinkedList<RO>> _recycle = new Dictionary<T, LinkedList<RO>>();
    public void Init() {
        _recycle.Clear();
    }
    public RO Get(T name) {
        LinkedList<RO> ro;
        if (_recycle.TryGetValue(name, out ro)) {
            if (ro.Count > 0) {
                RO go = ro.First.Value;
                ro.RemoveFirst();
                Reuse(go);
                return go;
            } else {
                RO go = New(name);
                return go;
            }
        } else {
            ro = new LinkedList<RO>();
            RO go = New(name);
            _recycle.Add(name, ro);
            return go;
        }
    }
    public void Free(RO go) {
        Unuse(go);
        LinkedList<RO> ro;
        if (!_recycle.TryGetValue(go.GetName(), out ro)) {
            ro = new LinkedList<RO>();
            _recycle.Add(go.GetName(), ro);
        }
        ro.AddLast(go);
    }
}
