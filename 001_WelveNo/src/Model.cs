/*
 * Drives the visuals of one spawned model: faction colour, scale, named attach points, particle
 * effects and animations. Awake gathers animators and the renderer and adds a child "EffectNode".
 * New must run next, because it sets colour and scale, merges effect lists and pre-builds effects.
 * After that, UseEffect and UseAnim play things by name and may run a callback after the
 * configured execTimePoint through DOTween delayed calls tagged with this component. Free kills
 * those calls, frees the effects under the default node and stops looping animations.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Model : MonoBehaviour
{
    [HideInInspector]
    public Collider2D mainCollider;
    [HideInInspector]
    public Renderer mainRenderer;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Animator[] animators;
    [HideInInspector]
    public Transform effectDefaultNode;
    [HideInInspector]
    public InfoEffectList infoEffectList;
    [HideInInspector]
    public InfoModel infoModel;

    /// <summary>
    /// Name-to-transform caches. Entries are never removed, so a child added or renamed after its
    /// first lookup is not seen. _points falls back to the root transform, _effectPoints to
    /// effectDefaultNode, and _pointLists may cache an empty list.
    /// </summary>
    private Dictionary<string, Transform> _points = new Dictionary<string, Transform>();
    private Dictionary<string, List<Transform>> _pointLists = new Dictionary<string, List<Transform>>();
    private Dictionary<string, Transform> _effectPoints = new Dictionary<string, Transform>();

    private SpriteAnim[] spriteAnims;
    /// <summary>
    /// PlayLoop and PlayOneTime effects built once in New, keyed by InfoEffect.name, so PlayEffect
    /// and StopEffect can reuse them. Dictionary.Add throws if two merged entries share a name.
    /// </summary>
    protected Dictionary<string, Effect> effectPlays = new Dictionary<string, Effect>();
    [HideInInspector]
    public Color color;
    [HideInInspector]
    public float scale;
    [HideInInspector]
    public int faction;

    protected void Awake()
    {
        // The search includes this object. The first Animator found is the default used when an
        // InfoAnim names no animator; it stays null when there is none.
        animators = GetComponentsInChildren<Animator>();
        if (animators.Length > 0)
        {
            animator = animators[0];
        }

        // Sits at the model's local origin. It parents effects with no pointOn, serves as the
        // fallback for FindPoint_Effect, and its children are what Free walks.
        GameObject defaultEffectNode = new GameObject("EffectNode");
        defaultEffectNode.transform.parent = transform;
        defaultEffectNode.transform.localPosition = Vector3.zero;
        effectDefaultNode = defaultEffectNode.transform;

        // A renderer on this object wins over one on a child; the result is handed to
        // EffectManager for every effect.
        mainRenderer = GetComponent<Renderer>();
        if (mainRenderer == null)
        {
            mainRenderer = GetComponentInChildren<Renderer>();
        }
    }

    /// <summary>
    /// Needs Awake to have run, since effects are placed on effectDefaultNode. A scale of 2 doubles
    /// localScale and records 2 for effects. A scale of 0 or less leaves localScale alone and
    /// records 1.
    /// </summary>
    public void New(InfoModel infoModel, InfoEffectList effectList, Color color, int faction, float scale, string skinName)
    {
        this.faction = faction;
        this.color = color;
        this.infoModel = infoModel;

        if(scale>0)
        {
            this.scale = scale;
            transform.localScale *= scale;
        }
        else
        {
            this.scale = 1f;
        }

        var setColors = GetComponentsInChildren<ISetColor>();
        foreach (ISetColor colorSet in setColors)
        {
            colorSet.SetColor(color);
        }

        infoEffectList = new InfoEffectList();

        if (infoModel != null)
        {
            infoEffectList.Merge(infoModel.infoEffectList);

            // Merge order is model effects, then skin effects, then the caller's effectList. The
            // skin slot is also broadcast to every child as an MC_ChangeSkin message.
            if (skinName != string.Empty)
            {
                InfoSkin infoSkin = infoModel.infoSkinList.Get(skinName);
                if (infoSkin != null)
                {
                    infoEffectList.Merge(infoSkin.infoEffectList);
                    gameObject.BroadcastMessage("MC_ChangeSkin", infoSkin.slot, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            infoEffectList = new InfoEffectList();
        }
        infoEffectList.Merge(effectList);
       
        // Always effects are created now and not kept. Loop and one-shot effects are created now
        // and stored for later PlayEffect calls. Any other play mode is skipped here.
        foreach (InfoEffect info in infoEffectList.Values) {
            if (info.playMode == EffectPlayMode.Always) {
                CreateEffect(info);
            } else if (info.playMode == EffectPlayMode.PlayLoop || info.playMode == EffectPlayMode.PlayOneTime) {
                effectPlays.Add(info.name, CreateEffect(info));
            }
        }

        // Gathered only in New, so the sprite-animation methods below expect New to have run.
        spriteAnims = GetComponentsInChildren<SpriteAnim>();

        // factions is indexed directly by faction, so the value must be a valid index.
        InfoFaction infoFaction = Common.factions[faction];
        EffectManager.CreateChildrenEffect(gameObject, mainRenderer, faction, color, this.scale, infoFaction.style);
    }

    public void PlaySpriteAnim()
    {
        // Plays the first SpriteAnim with a count of 1, the same value PlayAnim uses for
        // AnimType.Once.
        if (spriteAnims.Length > 0)
        {
            spriteAnims[0].PlayAnim(1);
        }
    }

    public bool IsSpriteAnimPlaying()
    {
        return (spriteAnims.Length > 0 && spriteAnims[0].IsPlay());
    }

    public void Free()
    {
        // Walks backwards so the remaining indices stay valid if freeing an effect takes it off
        // the node.
        for (int i = effectDefaultNode.childCount - 1; i >= 0; i--)
        {
            var e = effectDefaultNode.GetChild(i).GetComponent<Effect>();
            if (e != null)
            {
                effectDefaultNode.GetChild(i).GetComponent<Effect>().Free();
            }
        }
        
        // Cancels every delayed callback scheduled with SetId(this) in UseEffect and UseAnim, so
        // none fires after Free.
        DOTween.Kill(this);

        if (infoModel != null)
        {
            // StopAnim only acts on Loop animations, so this resets held bools and looping sprite
            // animations.
            foreach (InfoAnim info in infoModel.infoAnimList.Values)
            {
                StopAnim(info);
            }
        }
    }

    /// <summary>
    /// Returns every descendant with the name, computed once. The returned list is the cached
    /// instance, so changing it changes later results.
    /// </summary>
    public List<Transform> FindPoints(string name)
    {
        List<Transform> transList;
        if (_pointLists.TryGetValue(name, out transList))
        {
            return transList;
        }
        else
        {
            transList = new List<Transform>();
            CibaTransformFind.FindChildren(transform, name, transList);

            _pointLists.Add(name, transList);

            return transList;
        }
    }

    /// <summary>
    /// Never returns null: a missing name resolves to, and is cached as, the model's root
    /// transform.
    /// </summary>
    public Transform FindPoint(string name)
    {
        Transform trans;
        if (_points.TryGetValue(name, out trans))
        {
            return trans;
        }
        else
        {
            trans = CibaTransformFind.FindChild(transform, name);
            if (trans == null)
            {
                trans = transform;
            }

            _points.Add(name, trans);

            return trans;
        }
    }

    /// <summary>
    /// Cached separately from _points because the fallback here is effectDefaultNode rather than
    /// the root.
    /// </summary>
    public Transform FindPoint_Effect(string name)
    {
        Transform trans;
        if (_effectPoints.TryGetValue(name, out trans))
        {
            return trans;
        }
        else
        {
            trans = CibaTransformFind.FindChild(transform, name);
            if (trans == null)
            {
                trans = effectDefaultNode;
            }

            _effectPoints.Add(name, trans);

            return trans;
        }
    }
    
    /// <summary>
    /// Builds an effect by type and sub-name without consulting infoEffectList, attached to the
    /// named point or to the root when pointOn is null or empty.
    /// </summary>
    public Effect CreateEffect(string effectType, string effectSubName, string pointOn)
    {
        InfoFaction infoFaction = Common.factions[faction];
        if (pointOn != null && pointOn != string.Empty)
        {
            Transform effectNode = FindPoint( pointOn);
            if (effectNode == null)
            {
                effectNode = transform;
            }
            return EffectManager.CreateEffectOnModelPoint(effectType, effectSubName, effectNode, faction, color, scale, infoFaction.style, mainRenderer);
        }
        else
        {
            return EffectManager.CreateEffectOnModelPoint(effectType, effectSubName, transform, faction, color, scale, infoFaction.style, mainRenderer);
        }
    }

    /// <summary>
    /// Empty or unknown names give null. Loop and one-shot names replay the stored instance, while
    /// Always names build a fresh effect on every call.
    /// </summary>
    public Effect UseEffect(string effectName)
    {
        if (effectName == string.Empty)
        {
            return null;
        }
        InfoEffect info = infoEffectList.Get(effectName);
        if (info == null)
        {
            return null;
        }
        if (info.playMode == EffectPlayMode.PlayLoop || info.playMode == EffectPlayMode.PlayOneTime)
        {
            return PlayEffect(effectName);
        }
        else if (info.playMode == EffectPlayMode.Always)
        {
            return CreateEffect(info);
        }
        return null;
    }

    /// <summary>
    /// onExec runs immediately when the name is empty, unknown or has execTimePoint 0 or less. With
    /// execTimePoint 0.3 it runs 0.3 seconds after this call, through a DOTween call that Free can
    /// cancel.
    /// </summary>
    public Effect UseEffect(string effectName, System.Action onExec)
    {
        if (effectName == string.Empty)
        {
            if (onExec != null)
            {
                onExec();
            }
            return null;
        }
        InfoEffect info = infoEffectList.Get(effectName);
        if (info == null)
        {
            if (onExec != null)
            {
                onExec();
            }
            return null;
        }

        if (onExec != null)
        {
            if (info.execTimePoint > 0)
            {
                DOVirtual.DelayedCall(info.execTimePoint, () => {
                    if (onExec != null)
                    {
                        onExec();
                    }
                }).SetId(this);
            }
            else
            {
                if (onExec != null)
                {
                    onExec();
                }
            }
        }
        
        if (info.playMode == EffectPlayMode.PlayLoop || info.playMode == EffectPlayMode.PlayOneTime)
        {
            return PlayEffect(effectName);
        }
        else if (info.playMode == EffectPlayMode.Always)
        {
            return CreateEffect(info);
        }
        return null;
    }

    /// <summary>
    /// Only PlayLoop effects are stopped; one-shot and Always effects are left to finish on their
    /// own.
    /// </summary>
    public void UseEffectStop(string effectName)
    {
        if (effectName == string.Empty)
        {
            return;
        }
        InfoEffect info = infoEffectList.Get(effectName);
        if (info != null && info.playMode == EffectPlayMode.PlayLoop)
        {
            StopEffect(effectName);
        }
    }

    /// <summary>
    /// Also fires infoUseEffect.onExecEffect alongside onExec, even when the main effect is empty
    /// or unknown. The chained effect goes through the single-argument overload, so it chains no
    /// further.
    /// </summary>
    public Effect UseEffect(InfoUseEffect infoUseEffect, System.Action onExec = null)
    {
        if (infoUseEffect.effect == string.Empty)
        {
            if (onExec != null)
            {
                onExec();
            }
            if (infoUseEffect.onExecEffect != string.Empty)
            {
                UseEffect(infoUseEffect.onExecEffect);
            }

            return null;
        }
        InfoEffect info = infoEffectList.Get(infoUseEffect.effect);
        if (info == null)
        {
            if (onExec != null)
            {
                onExec();
            }
            if (infoUseEffect.onExecEffect != string.Empty)
            {
                UseEffect(infoUseEffect.onExecEffect);
            }
            return null;
        }

        if (infoUseEffect.onExecEffect != string.Empty || onExec != null)
        {
            if (info.execTimePoint > 0)
            {
                DOVirtual.DelayedCall(info.execTimePoint, () => {
                    if (onExec != null)
                    {
                        onExec();
                    }
                    if (infoUseEffect.onExecEffect != string.Empty)
                    {
                        UseEffect(infoUseEffect.onExecEffect);
                    }
                }).SetId(this);
            }
            else
            {
                if (onExec != null)
                {
                    onExec();
                }
                if (infoUseEffect.onExecEffect != string.Empty)
                {
                    UseEffect(infoUseEffect.onExecEffect);
                }
            }
        }

        if (info.playMode == EffectPlayMode.PlayLoop || info.playMode == EffectPlayMode.PlayOneTime)
        {
            return PlayEffect(infoUseEffect.effect);
        }
        else if (info.playMode == EffectPlayMode.Always)
        {
            return CreateEffect(info);
        }
        return null;
    }

    public void UseEffectStop(InfoUseEffect infoUseEffect)
    {
        if (infoUseEffect.effect == string.Empty)
        {
            return;
        }
        InfoEffect info = infoEffectList.Get(infoUseEffect.effect);
        if (info != null && info.playMode == EffectPlayMode.PlayLoop)
        {
            StopEffect(infoUseEffect.effect);
        }
    }

    /// <summary>
    /// Uses the model's colour from New rather than anything in info.
    /// </summary>
    public Effect CreateEffect(InfoEffect info)
    {
        return CreateEffect(info.effectType, info.effectName,info.playMode,info.duration, color, info.pointOn, info.attachOn);
    }

    /// <summary>
    /// With an empty pointOn the effect goes on effectDefaultNode. An Always effect that is not
    /// attached is spawned at the point's current world position and rotation, so it does not
    /// follow the model. Everything else is created on the model point.
    /// </summary>
    public Effect CreateEffect(string effectType, string effectName, EffectPlayMode playMode,float duration,Color color, string pointOn, bool isAttachOn)
    {
        InfoFaction infoFaction = Common.factions[faction];

        Effect effect = null;

        Transform trans = null;
        if (pointOn == string.Empty)
        {
            trans = effectDefaultNode;
        }
        else
        {
            trans = FindPoint_Effect(pointOn);
        }

        if (playMode == EffectPlayMode.Always && !isAttachOn)
        {
            effect = EffectManager.CreateEffect(effectType, effectName, color, scale, infoFaction.style, trans.position, trans.eulerAngles);
        }
        else
        {
            effect = EffectManager.CreateEffectOnModelPoint(effectType, effectName, trans, faction, color, scale, infoFaction.style, mainRenderer);
        }

        // The configured duration only fills in a missing one. An effect with 0 and a duration of
        // 2 gets 2; an effect with 1.5 keeps 1.5.
        if (effect.effectPlayDurationTime <= 0 && duration > 0)
        {
            effect.effectPlayDurationTime = duration;
        }
        // Recorded so StopEffect can tell loops from one-shots.
        effect.effectPlayMode = playMode;
        return effect;
    }

    /// <summary>
    /// Returns null for names not stored in New, which includes every Always effect.
    /// </summary>
    public Effect PlayEffect(string name)
    {
        Effect effect;
        if (effectPlays.TryGetValue(name, out effect))
        {
            effect.Play();
            return effect;
        }
        return null;
    }

    /// <summary>
    /// Returns the stored effect even when it is a one-shot that was not stopped.
    /// </summary>
    public Effect StopEffect(string name)
    {
        Effect effect;
        if (effectPlays.TryGetValue(name, out effect))
        {
            if(effect.effectPlayMode== EffectPlayMode.PlayLoop)
                effect.Stop();
            return effect;
        }
        return null;
    }

    /// <summary>
    /// Returns the InfoAnim played, or null. onExec still runs at once when there is no model info
    /// or no matching animation, so callers can rely on it firing unless Free cancels a delayed
    /// call.
    /// </summary>
    public InfoAnim UseAnim(string animName, System.Action onExec=null)
    {
        InfoAnim info = null;
        if (infoModel != null)
        {
            if (infoModel.infoAnimList.TryGetValue(animName, out info))
            {
                PlayAnim(info);
                if (onExec != null)
                {
                    if (info.execTimePoint > 0)
                    {
                        DOVirtual.DelayedCall(info.execTimePoint, () => {
                            onExec();
                        }).SetId(this);
                    }
                    else
                    {
                        onExec();
                    }
                }
            }
            else
            {
                if (onExec != null)
                {
                    onExec();
                }
            }
        }
        else
        {
            if (onExec != null)
            {
                onExec();
            }
        }
        return info;
    }

    public void UseAnimStop(string animName)
    {
        InfoAnim info;
        if (infoModel != null && infoModel.infoAnimList.TryGetValue(animName, out info))
        {
            StopAnim(info);
        }
    }

    /// <summary>
    /// For sprite animations only the first SpriteAnim whose animName matches is played: Loop
    /// passes -1 and Once passes 1.
    /// </summary>
    private void PlayAnim(InfoAnim info)
    {
        if (info.isSpriteAnim)
        {
            for (int i = 0; i < spriteAnims.Length; i++)
            {
                var spriteAnim = spriteAnims[i];

                if (spriteAnim.animName == info.name)
                {
                    if (info.type == AnimType.Loop)
                    {
                        spriteAnims[i].PlayAnim(-1);
                    }
                    else if (info.type == AnimType.Once)
                    {
                        spriteAnims[i].PlayAnim(1);
                    }
                    break;
                }
            }
        }
        else
        {
            // An empty animator name targets the default animator from Awake. Loop sets the bool
            // parameter true and Once fires the trigger.
            if (info.animator == string.Empty)
            {
                if (info.type == AnimType.Loop)
                {
                    animator.SetBool(info.parameter, true);
                }
                else if (info.type == AnimType.Once)
                {
                    animator.SetTrigger(info.parameter);
                }
            }
            else
            {
                // There is no break, so every child Animator with the given name receives the
                // parameter.
                for (int i = 0; i < animators.Length; i++)
                {
                    var animator = animators[i];
                    if (animator.name == info.animator)
                    {
                        if (info.type == AnimType.Loop)
                        {
                            animator.SetBool(info.parameter, true);
                        }
                        else if (info.type == AnimType.Once)
                        {
                            animator.SetTrigger(info.parameter);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only Loop animations have anything to undo; Once triggers are left alone.
    /// </summary>
    private void StopAnim(InfoAnim info)
    {
        if (info.isSpriteAnim)
        {
            for (int i = 0; i < spriteAnims.Length; i++)
            {
                var spriteAnim = spriteAnims[i];

                if (spriteAnim.animName == info.name && info.type == AnimType.Loop)
                {
                    spriteAnims[i].StopAnim();
                }
            }
        }
        else
        {
            if (info.animator == string.Empty)
            {
                if (info.type == AnimType.Loop)
                {
                    animator.SetBool(info.parameter, false);
                }
            }
            else
            {
                // Unlike PlayAnim, this stops at the first matching animator, so others with the
                // same name keep the bool set.
                for (int i = 0; i < animators.Length; i++)
                {
                    var animator = animators[i];
                    if (info.type == AnimType.Loop && animator.name == info.animator)
                    {
                        animator.SetBool(info.parameter, false);
                        break;
                    }
                }
            }
        }
    }


}
