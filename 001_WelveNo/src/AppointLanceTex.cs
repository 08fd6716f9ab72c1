/*
 * Adds a scrolling, length-tiled texture to the lance beam. Each mesh update shifts the V offset
 * by textureSpeed per second, and the V span is set to length/textureLength.
 */
using UnityEngine;

public class AppointLanceTex : AppointLance {

    private float m_coreV;
    private float textureSpeed = 1.0f;
    private float textureLength = 100f;

    public override void OnNew(Model model, InfoBullet infoBullet, int faction) {
        base.OnNew(model, infoBullet, faction);
        textureSpeed = model.infoModel.param.GetFloat("textureSpeed", textureSpeed);
        textureLength = model.infoModel.param.GetFloat("textureLength", textureLength);
    }

    protected override void _OnUpdateMesh(float growth, float length) {
        base._OnUpdateMesh(growth, length);
        m_coreV -= Time.deltaTime * textureSpeed;
        m_coreV = Mathf.Repeat(m_coreV, 1f);
        // The texture repeats once per textureLength units of beam; for example, length 250 with
        // textureLength 100 gives 2.5 repeats.
        float vLen = length / textureLength;
        this.m_UV[0] = new Vector2(0, m_coreV);
        this.m_UV[1] = new Vector2(1, m_coreV);
        this.m_UV[2] = new Vector2(0, vLen + m_coreV);
        this.m_UV[3] = new Vector2(1, vLen + m_coreV);
        this._filter.mesh.uv = this.m_UV;
    }
}
