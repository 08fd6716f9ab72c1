/// <summary>
/// Adds nothing of its own, so it behaves exactly like ExplodePSEffect.
/// </summary>
public class ExplodePS2Effect : ExplodePSEffect {

    public ExplodePS2Effect() : base() {
    }
}
