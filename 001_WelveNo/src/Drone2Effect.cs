/// <summary>
/// 多无人机汇合特效。每一架无人机显示不同的时序。
/// </summary>
public class Drone2Effect : Effect {

    public Drone2Effect() : base() {
    }

    SpriteColor[] lights;
    SpriteDrone[] drones;

    /// <summary>
    /// Collects every SpriteColor and SpriteDrone component on this object and its children once,
    /// so the setters and Effect overrides below can fan out to them; any call made before Awake
    /// finds these arrays still null.
    /// </summary>
    void Awake() {
        lights = GetComponentsInChildren<SpriteColor>();
        drones = GetComponentsInChildren<SpriteDrone>();
    }
    /// <summary>
    /// The colour and duration setters act only on the drones, while Init, Stop and Play act only
    /// on the lights; each forwards to every child in array order.
    /// </summary>
    public void SetColorFast(UnityEngine.Color color) {
        for (int i = 0; i < drones.Length; i++) {
            drones[i].SetColorFast(color);
        }
    }
    public void SetColorSlow(UnityEngine.Color color) {
        for (int i = 0; i < drones.Length; i++) {
            drones[i].SetColorSlow(color);
        }
    }
    public void SetDurationFast() {
        for (int i = 0; i < drones.Length; i++) {
            drones[i].SetDurationFast();
        }
    }
    public void SetDurationNormal() {
        for (int i = 0; i < drones.Length; i++) {
            drones[i].SetDurationNormal();
        }
    }
    public void SetDurationSlow() {
        for (int i = 0; i < drones.Length; i++) {
            drones[i].SetDurationSlow();
        }
    }

    public override void Init(UnityEngine.Color color) {
        for (int i = 0; i < lights.Length; i++) {
            lights[i].SetColor(color);
        }
    }

    public override void Stop() {
        for (int i = 0; i < lights.Length; i++) {
            lights[i].Hide();
        }
    }

    public override void Play() {
        for (int i = 0; i < lights.Length; i++) {
            lights[i].Show();
        }
    }
}
