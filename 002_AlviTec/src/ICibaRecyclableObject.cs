/// <summary>
/// 按类型id回收的对象(CibaRecyclableObjectPool_MB_MultiId)
/// </summary>
public interface ICibaRecyclableObject_Id
{
    int GetTypeId();
}

/// <summary>
/// 按名字回收的对象(CibaRecyclableObjectPool_*MultiName)
/// </summary>
public interface ICibaRecyclableObject_Named<T>
{
    T GetName();
}
