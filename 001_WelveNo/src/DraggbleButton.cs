/*
 * Adds no members, so it behaves exactly as StdButton under another type name.
 */
using UnityEngine;

public class DraggbleButton : StdButton
{
}
