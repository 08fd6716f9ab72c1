/*
 * Holds a lock flag and a count; Clear resets both to false and zero.
 */
using UnityEngine;

public class SubChlUse {

    public bool locked;         // 锁卡
    public int count;           // 需要生成几个
  
    public SubChlUse() {
    }

    public void Clear() {
        locked = false;
        count = 0;
    }
}
