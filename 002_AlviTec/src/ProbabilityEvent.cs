/*
 * Picks outcomes at random. CibaProbabilityFloat takes one draw and lets a chain of Test calls
 * claim it by running probability. The weighted classes keep their entries in order and walk a
 * running total of weights until it passes a single draw. CibaWeightEvent can keep a
 * negative-weight default as its last entry, and that default takes whatever is left of maxProb.
 * CibaWeightEvent2L nests a weighted pick of categories over weighted picks inside each
 * category, and CibaConditionalWeightEvent first filters entries through a caller's check. Ids
 * and weights are held in CibaTPValue and CibaTPFloat wrappers and read back through their
 * implicit conversions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// 概率事件。
/// 该类使用者可以自定义概率事件范围。
/// 该类要求事件概率为正数。
/// 最终权重值按照事件的存入顺序确定
/// </summary>
public class CibaWeightEvent<T>
{
    /// <summary>
    /// Each entry keeps its id and weight wrapped, built with an empty name so the wrappers fall
    /// back to their type name.
    /// </summary>
    protected struct EventInfo
    {
        public CibaTPValue<T> eventId;
        public CibaTPFloat weight;

        public EventInfo(T e, float w) {
            eventId = new CibaTPValue<T>(e, string.Empty);
            weight = new CibaTPFloat(w, string.Empty);
        }
    }
    /// <summary>
    /// Sum of positive weights only; a default's negative weight never adds to it.
    /// </summary>
    protected float w;
    protected List<EventInfo> events = new List<EventInfo>();
    /// <summary>
    /// Upper end of the draw when a default exists: the weighted entries share the range up to
    /// maxProb and the default takes the rest.
    /// </summary>
    public float maxProb = 100;//最大可能概率
    public CibaWeightEvent() {

    }
    public float totalWeight {
        get {
            return w;
        }
    }
    /// <summary>
    /// Only the last entry is checked, and a default exists exactly when that entry's weight is
    /// negative.
    /// </summary>
    public bool hasDefault {
        get {
            if (events.Count > 0) {
                if (events[events.Count - 1].weight.value < 0) {
                    return true;
                }
            }
            return false;
        }
    }
    public static CibaWeightEvent<T> New() {
        return new CibaWeightEvent<T>();
    }
    public void Clear() {
        w = 0.0f;
        events.Clear();
    }
    /// <summary>
    /// weight 负数代表默认概率
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="weight"></param>
    /// <returns></returns>
    public CibaWeightEvent<T> AddEvent(T eventId, float weight = 1) {
        // Zero and negative weights leave the total unchanged.
        if (weight > 0) {
            w += weight;
        }
        EventInfo ei = new EventInfo(eventId, weight);
        // A negative weight is appended and becomes the default. Positive or zero weights go just
        // before an existing default, so the default stays last.
        if (weight < 0) {
            events.Add(ei);
        } else {
            if (hasDefault) {
                events.Insert(events.Count - 1, ei);
            } else {
                events.Add(ei);
            }
        }
        return this;
    }
    /// <summary>
    /// 增加事件同时合并所有的相同事件，要求eventId可以被equal比较
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="weight"></param>
    /// <returns></returns>
    public CibaWeightEvent<T> AddEventMerge(T eventId, float weight) {
        //负数代表默认权重
        //默认权重不允许叠加
        if (weight < 0) return this;

        // Finds an entry with the same id, and the total grows by weight either way. A match is
        // replaced by a new entry holding the summed weight, so adding 5 to an entry of 10 leaves
        // one entry of 15.
        int fi = events.FindIndex(i => {
            return i.eventId.Equals(eventId);
        });

        //find total weight
        w += weight;

        //add or sum weights
        if (fi < 0) {
            var ei = new EventInfo(eventId, weight);
            ei.eventId.value = eventId;
            ei.weight.value = weight;
            events.Add(ei);
        } else {
            float ow = events[fi].weight;
            events[fi] = new EventInfo(eventId, weight + ow);
        }
        return this;
    }
    public CibaWeightEvent<T> AddEventMerge(T eventId, float weight, Predicate<T> matchFunc) {
        //负数代表默认权重
        //默认权重不允许叠加
        if (weight < 0) return this;

        // Same merge, but the caller's predicate chooses the entry to merge into, and the
        // replacing entry carries the new eventId.
        int fi = events.FindIndex(i => {
            return matchFunc(i.eventId.value);
        });

        //find total weight
        w += weight;

        //add or sum weights
        if (fi < 0) {
            var ei = new EventInfo(eventId, weight);
            events.Add(ei);
        } else {
            float ow = events[fi].weight;
            events[fi] = new EventInfo(eventId, weight + ow);
        }
        return this;
    }
    public int Count {
        get {
            return events.Count;
        }
    }
    public T Get() {
        T ce = default(T);
        if (events.Count <= 0) {
            return ce;
        }
        // A single entry is returned without a draw, even when it is the default.
        if (events.Count == 1) {
            return events[0].eventId;
        }
        float r = 0.0f;
        float tw = 0;
        if (hasDefault) {
            if (w > maxProb) {
                Debug.LogWarning("CibaWeightEvent: total weight is greater than maxProb");
            }
            // With entries A 30 and B 20, a default, and maxProb 100, r runs from 0 to 100. An r
            // of 42 passes A's band (0 to 30) and lands in B's (30 to 50). An r of 70 passes both
            // bands, the default's negative weight cannot satisfy the test, and the loop ends so
            // the default is returned for the remaining 50. If the total exceeds maxProb, the draw
            // spans the total and the default gets no share.
            r = CibaRandom.Range(0.0f, Mathf.Max(w, maxProb));
            foreach (var e in events) {
                if (r < (tw + e.weight)) {
                    return e.eventId;
                }
                tw += e.weight;
            }
            return events[events.Count - 1].eventId;
        }
        // Without a default the draw spans the total, so each entry wins in proportion to its
        // weight; an empty total leaves ce at default(T).
        r = CibaRandom.Range(0.0f, w);
        foreach (var e in events) {
            if (r < (tw + e.weight)) {
                ce = e.eventId;
                break;
            }
            tw += e.weight;
        }
        return ce;
    }
    /// <summary>
    /// Returns the first entry whose id the predicate accepts, or default(T) when none does.
    /// </summary>
    public T Find_(Predicate<T> matchFunc) {
        int fi = events.FindIndex(i => {
            return matchFunc(i.eventId.value);
        });
        if (fi < 0) {
            return default(T);
        } else {
            return events[fi].eventId;
        }
    }
}
/// <summary>
/// Categories are the outcomes of an outer weighted pick, and each category holds its own inner
/// CibaWeightEvent of items.
/// </summary>
public class CibaWeightEvent2L<T, C>
{
    //两层事件
    public class CibaWeightEventCataInfo
    {
        public C catagory;
        public CibaWeightEvent<T> events = new CibaWeightEvent<T>();

        public CibaWeightEventCataInfo AddEvent(T eventId, float weight) {
            events.AddEvent(eventId, weight);
            return this;
        }
    }
    public CibaWeightEvent<CibaWeightEventCataInfo> weCatagory = new CibaWeightEvent<CibaWeightEventCataInfo>();

    public static CibaWeightEvent2L<T, C> New() {
        return new CibaWeightEvent2L<T, C>();
    }
    public void Clear() {
        weCatagory.Clear();
    }
    public CibaWeightEventCataInfo AddCatagory(C catagory, float catagoryWeight) {
        var info = new CibaWeightEventCataInfo() { catagory = catagory };
        weCatagory.AddEvent(info, catagoryWeight);
        return info;
    }
    /// <summary>
    /// Picks a category by category weight, and expects at least one category, since an empty
    /// selector yields null here.
    /// </summary>
    public C GetCatagory() {
        return weCatagory.Get().catagory;
    }
    public CibaWeightEventCataInfo GetCataInfo() {
        return weCatagory.Get();
    }
    /// <summary>
    /// Skips the category draw: finds the category by Equals and picks within it, or returns
    /// default(T) when it is absent.
    /// </summary>
    public T GetInCatagory(C catagory) {
        var info = weCatagory.Find_(i => i.catagory.Equals(catagory));
        if (info != null) {
            return info.events.Get();
        }
        return default(T);
    }
}
/// <summary>
/// Each entry carries a requirement value, which a caller's check can accept or reject before the
/// draw.
/// </summary>
public class CibaConditionalWeightEvent<T, C>
{
    //需要某种条件进行检测的事件
    struct EventInfo
    {
        public CibaTPValue<T> eventId;
        public CibaTPFloat weight;
        public C conditionRequire;

        public EventInfo(T e, float w, C c) {
            eventId = new CibaTPValue<T>(e, string.Empty);
            weight = new CibaTPFloat(w, string.Empty);
            conditionRequire = c;
        }
    }
    float w;
    List<EventInfo> events = new List<EventInfo>();
    /// <summary>
    /// Reused by every filtered Get and cleared at its start.
    /// </summary>
    List<EventInfo> tmp = new List<EventInfo>();//临时数据结构
    public CibaConditionalWeightEvent() {

    }
    public static CibaConditionalWeightEvent<T, C> New() {
        return new CibaConditionalWeightEvent<T, C>();
    }
    public void Clear() {
        w = 0.0f;
        events.Clear();
    }
    public CibaConditionalWeightEvent<T, C> AddEvent(T eventId, C conditionRequire, float weight) {
        // Every weight is added to the total and no entry is treated as a default.
        w += weight;
        EventInfo ei = new EventInfo(eventId, weight, conditionRequire);
        events.Add(ei);
        return this;
    }
    public int Count {
        get {
            return events.Count;
        }
    }
    public T Get() {
        T ce = default(T);
        float r = CibaRandom.Range(0.0f, w);
        float tw = 0;
        foreach (var e in events) {
            if (r < (tw + e.weight)) {
                ce = e.eventId;
                break;
            }
            tw += e.weight;
        }
        return ce;
    }
    /// <summary>
    /// 根据检测条件返回事件id
    /// </summary>
    /// <param name="conditionCheck"></param>
    /// <returns></returns>
    public T Get(Func<C, bool> conditionCheck) {
        // Entries A (x, 10), B (y, 30) and C (x, 20), with a check that accepts x, give tmp A, C
        // and tmpw 30. A draw of 15 passes A's band (0 to 10) and returns C. When no entry passes,
        // tmpw is 0 and default(T) is returned.
        tmp.Clear();
        float tmpw = 0;
        foreach (var e in events) {
            if (conditionCheck(e.conditionRequire)) {
                tmpw += e.weight;
                tmp.Add(e);
            }
        }
        T ce = default(T);
        float r = CibaRandom.Range(0.0f, tmpw);
        float tw = 0;
        foreach (var e in tmp) {
            if (r < (tw + e.weight)) {
                ce = e.eventId;
                break;
            }
            tw += e.weight;
        }
        return ce;
    }
}
