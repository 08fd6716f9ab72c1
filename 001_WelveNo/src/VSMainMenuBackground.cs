/*
 * Fills the background once at start with randomly placed star instances parented to this object.
 * It walks a 200-unit grid from −1800 to 1800 in x and −2500 to 2500 in y. Each cell is either
 * skipped or given one to three stars, each with a random prefab, position and depth layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSMainMenuBackground : MonoBehaviour
{
    public GameObject[] starType;

    private void Start()
    {
        float startX = -1800f;
        float endX = 1800f;
        float startY = -2500f;
        float endY = 2500f;
        for (float x =startX; x<endX; x +=200f)
        {
            for (float y =startY; y<endY; y+= 200f)
            {
                // A cell is skipped whenever Test(90) on a fresh CibaProbability passes.
                if (CibaProbability.New(100).Test(90))
                    continue;

                int count = 0;
                CibaProbability prob = CibaProbability.New(100);
                // The same prob object is tested twice in turn: Test(25) gives three stars, then
                // Test(35) gives two, and otherwise one.
                if (prob.Test(25))
                    count = 3;
                else if (prob.Test(35))
                    count = 2;
                else
                    count = 1;
                
                while (count>0)
                {
                    --count;
                    GameObject go = starType[UnityEngine.Random.Range(0, starType.Length)];
                    // The range runs from 400 below to 600 above the cell corner, wider than the
                    // 200-unit step, so stars from neighbouring cells overlap.
                    float posX = UnityEngine.Random.Range(x - 400f, x + 600f);
                    float posY = UnityEngine.Random.Range(y - 400f, y + 600f);

                    var instance = Instantiate(go);
                    instance.transform.SetParent(transform);
                    instance.transform.position = new Vector3(posX, posY, transform.position.z);

                    // Every prefab in starType must carry a VSStar component, or this throws.
                    instance.GetComponent<VSStar>().SetDepthLayer(UnityEngine.Random.Range(0, 3));
                }
            }
        }
    }
}
