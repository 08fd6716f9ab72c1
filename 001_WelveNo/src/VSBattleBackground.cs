/*
 * Scatters star sprites over the battle field once, at Start. It walks the field in a 200-unit
 * grid, and a Test(90) success on a new CibaProbability skips a cell. Each remaining cell gets one
 * to three stars. Each star uses a random prefab from starType and a depth layer from 0 to 2. Its
 * position falls 400 before to 600 past the cell corner, so stars can extend beyond the field
 * edges.
 */
using UnityEngine;

public class VSBattleBackground : MonoBehaviour
{
    public GameObject[] starType;


    void Start()
    {
        // With no prefabs there is nothing to pick from, so the grid walk is skipped.
        if (starType.Length == 0)
            return;
        float StartX = -VSConst.battleFieldHalfX;
        float EndX = VSConst.battleFieldHalfX;
        float StarY = -VSConst.battleFieldHalfY;
        float EndY = VSConst.battleFieldHalfY;
        for (var i = StartX; i < EndX; i += 200f)
        {
            for (var j = StarY; j < EndY; j += 200f)
            {
                CibaProbability cb_prob_battle_star = CibaProbability.New(100);
                if (cb_prob_battle_star.Test(90))
                {
                    continue;
                }
                int generateCont = 0;
                CibaProbability cb_prob_battle_creation = CibaProbability.New(100);
                // Both tests run on the same object: a Test(25) success gives 3 stars, otherwise a
                // Test(35) success gives 2, otherwise 1.
                if (cb_prob_battle_creation.Test(25))
                {
                    generateCont = 3;
                }
                else if (cb_prob_battle_creation.Test(35))
                {
                    generateCont = 2;
                }
                else
                {
                    generateCont = 1;
                }
                while (generateCont > 0)
                {
                    generateCont--;
                    var typeIdx = Random.Range(0, starType.Length);
                    var star = starType[typeIdx];
                    var posX = Random.Range(i - 400f, i + 600f);
                    var posY = Random.Range(j - 400f, j + 600f);
                    var clone = Instantiate(star) as GameObject;
                    clone.transform.SetParent(this.transform);
                    clone.transform.position = new Vector3(posX, posY, this.transform.position.z);
                    clone.GetComponent<VSStar>().SetDepthLayer(Random.Range(0, 3));
                }
            }
        }
    }
}
