/*
 * Scrolls two texture layers along a link's four-vertex quad each update. The primary UVs move
 * forward at textureSpeed, and the second UV set moves backward at 1.5 times that speed with U
 * mirrored. Both are stretched by length over textureLength. OnNew reads both parameters and
 * allocates the second UV array before any update writes into it.
 */
using UnityEngine;

public class MedicLinkTexCross :MedicLink {

	float m_coreV1;		// 正弦纹理的偏移
	float m_coreV2;		// 常规纹理的偏移
    public Vector2[] m_UV2;

    float textureSpeed = 1f;
    float textureLength = 100f;


    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        textureSpeed = model.infoModel.param.GetFloat("textureSpeed", textureSpeed);
        textureLength = model.infoModel.param.GetFloat("textureLength", textureLength);
        m_UV2 = new Vector2[4];
        _filter.mesh.uv2 = m_UV2;
    }

    protected override void _OnUpdateMesh(float growth, float length)
    {
        base._OnUpdateMesh(growth, length);

        // Offsets wrap into [0,1) through Mathf.Repeat. For example, 0.95 plus 0.1 becomes 0.05
        // and -0.1 becomes 0.9, so neither grows without bound.
        m_coreV1 += Time.deltaTime * textureSpeed;
        m_coreV2 -= Time.deltaTime * textureSpeed * 1.5f;
        m_coreV1 = Mathf.Repeat(m_coreV1, 1f);
        m_coreV2 = Mathf.Repeat(m_coreV2, 1f);

        // Texture repeats across the link: with the default textureLength of 100, a link 250 long
        // tiles 2.5 times.
        float distance = length / textureLength;

        m_UV[0] = new Vector2(0f, m_coreV1);
        m_UV[1] = new Vector2(1f, m_coreV1);
        m_UV[2] = new Vector2(0f, distance+ m_coreV1);
        m_UV[3] = new Vector2(1f, distance+ m_coreV1);
        _filter.mesh.uv = m_UV;

        m_UV2[0] = new Vector2(1f, m_coreV2);
        m_UV2[1] = new Vector2(0f, m_coreV2);
        m_UV2[2] = new Vector2(1f, distance+ m_coreV2);
        m_UV2[3] = new Vector2(0f, distance+ m_coreV2);
        _filter.mesh.uv2 = m_UV2;
    }


}
