/*
 * Base yield instruction for an asynchronous resource job, with done and error flags and optional
 * progress text.
 */
using UnityEngine;

public abstract class CibaAsyncResourceWait : CustomYieldInstruction
{
    public virtual float progress => 0f;
    public virtual string textProgress => string.Empty;
    public virtual string messsage => string.Empty;
    public abstract bool isError { get; }
    public abstract bool isDone { get; }
}
