/*
 * Per-node effect settings that EffectManager.CreateEffectOnChild reads from model children.
 */
using UnityEngine;

public class EffectParams : MonoBehaviour {
	public bool useColor = true;
	public Color color = Color.white;
}

public class EffectParamsHalo : EffectParams {
        public float sizeX = 4f;
        public float sizeY = 4f;
}
