/*
 * An empty MonoBehaviour that carries no fields or per-frame behaviour.
 */
using UnityEngine;

public class NavmeshController : MonoBehaviour
{
}
