/*
 * Holds one pause flag that all code shares; it starts as false and any code may set it.
 */
using UnityEngine;

public class CibaGlobal
{
    public static bool pause =false;

}
