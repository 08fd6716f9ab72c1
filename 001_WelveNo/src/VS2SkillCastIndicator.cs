/*
 * Spins the object at 180°/s and its first child at 45°/s. The child's world angles are set
 * directly, so the child ignores the parent's spin.
 */
using UnityEngine;

internal class VS2SkillCastIndicator : MonoBehaviour
{
    private float t1 = 0;
    private float t2 = 0;

    public void Update()
    {
        this.t1 += Time.deltaTime * 180;
        this.t2 += Time.deltaTime * 45;
        transform.eulerAngles = new Vector3(0, 0, t1);
        transform.GetChild(0).eulerAngles = new Vector3(0, 0, t2);
    }
}
