/// <summary>
/// 爆炸特效
/// </summary>
public class ExplodePSEffect : PS2EffectOneOff {

    public ExplodePSEffect() : base() {
    }

    public int shakeLevel = 0;
    public bool showScreenGlow = false;

    public override void Init(UnityEngine.Color color) {
        // Any positive shakeLevel triggers the same single camera shake, and base Init runs
        // afterwards.
        if (shakeLevel > 0) {
            BattleCamera.Shake();
        }
        base.Init(color);
    }
}
