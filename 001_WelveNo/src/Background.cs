/*
 * Scatters randomly tinted, scaled and rotated star sprites as children of this object when the
 * game is in the Sector or WorldMap state, then moves the object after the main camera every
 * frame. In those two states the layer picks both the star size band and how closely the object
 * follows the camera, which gives a parallax effect; BL0 stays where it is. In the Lab and
 * UnitEditor states no stars are made, and the object instead sits on the camera and is rescaled
 * to span the camera's visible width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    /// <summary>
    /// Update casts this to int to index its four-entry rate and depth tables, so only the first
    /// four layer values are handled there.
    /// </summary>
    public BackgroundLayer layer = BackgroundLayer.BL1;

    /// <summary>
    /// Stars spawned per grid cell; a value of zero or less spawns none.
    /// </summary>
    public int RandomStarCount = 1;

    private void Start()
    {
        // In any other state no stars are created.
        if (Common.gameState != GameState.Sector && Common.gameState != GameState.WorldMap) return;

        Sprite[] starB = new Sprite[3];
        Color[] colorList = new Color[6];

        GameObject starA = Resources.Load<GameObject>("Other/Star/StarA");
        GameObject starB_Obj = Resources.Load<GameObject>("Other/Star/StarB");

        starB[0] = Resources.Load<Sprite>("Other/Star/StarSpriteB1");
        starB[1] = Resources.Load<Sprite>("Other/Star/StarSpriteB2");
        starB[2] = Resources.Load<Sprite>("Other/Star/StarSpriteB3");

        colorList[0] = Color.red;
        colorList[1] = new Color(0.4f, 0.7254902f, 0.99607843f);
        colorList[2] = new Color(0.23529412f, 0, 0.7529412f);
        colorList[3] = Color.green;
        colorList[4] = Color.yellow;
        colorList[5] = Color.white;

        float range = 4000f;

        // The grid runs from -4000 to 3800 in steps of 300 on each axis, which is 27 values per
        // axis and 729 cells.
        for (float x = -range; x < range + 0.001f; x += 300 )
            for (float y = -range; y < range + 0.001f; y += 300)
            {
                int totalRandom = RandomStarCount;
                while (totalRandom > 0)
                {
                    totalRandom--;
                    // Each star lands in a 1500-unit window from 600 below to 900 above the cell
                    // corner, so the windows of neighbouring cells overlap.
                    float posX = UnityEngine.Random.Range(x - 600, x + 900);
                    float posY = UnityEngine.Random.Range(y - 600, y + 900);

                    // Range(0, 100) returns 0 to 99, so values 8 to 99 (92%) give a tinted StarA
                    // and values 0 to 7 (8%) give a rotated StarB sprite.
                    if (UnityEngine.Random.Range(0, 100) > 7)
                    {
                        GameObject star = GameObject.Instantiate(starA) as GameObject;
                        star.transform.SetParent(transform);
                        // The integer Range excludes its maximum, so indices 0 to 5 cover all six
                        // colours.
                        star.GetComponent<SpriteRenderer>().color = colorList[UnityEngine.Random.Range(0, 6)];
                        // Scale bands grow with the layer: BL0 gets 0.3 to 0.8 times the prefab
                        // scale and BL3 gets 2 to 3 times.
                        if (layer == BackgroundLayer.BL0) star.transform.localScale *= UnityEngine.Random.Range(0.3f, 0.8f);
                        else if (layer == BackgroundLayer.BL1) star.transform.localScale *= UnityEngine.Random.Range(1f, 1.5f);
                        else if (layer == BackgroundLayer.BL2) star.transform.localScale *= UnityEngine.Random.Range(1.5f, 2f);
                        else if (layer == BackgroundLayer.BL3) star.transform.localScale *= UnityEngine.Random.Range(2f, 3f);

                        star.transform.localPosition = new Vector3(posX, posY, 1f);
                        // Range(0, 10) exceeds 8 only on 9, so about one star in ten gets a
                        // breathing SpriteMotion.
                        if (UnityEngine.Random.Range(0, 10) > 8)
                        {
                            star.AddComponent<SpriteMotion>();
                            star.GetComponent<SpriteMotion>().duration_Breath = UnityEngine.Random.Range(0.75f, 1.75f);
                        }
                    }
                    else
                    {
                        GameObject star = GameObject.Instantiate(starB_Obj) as GameObject;
                        star.transform.SetParent(transform);

                        star.GetComponent<SpriteRenderer>().sprite = starB[UnityEngine.Random.Range(0, 3)];
                        star.transform.localScale *= UnityEngine.Random.Range(0.8f, 1.2f);

                        star.transform.localPosition = new Vector3(posX, posY, 1f);
                        star.transform.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f));

                        if (UnityEngine.Random.Range(0, 10) > 8)
                        {
                            star.AddComponent<SpriteMotion>();
                            star.GetComponent<SpriteMotion>().duration_Breath = UnityEngine.Random.Range(2f, 4f);
                        }
                    }
                }
            }
    }

    // 根据设定的层次，跟随摄像机移动
    private void Update()
    {
        // BL0 is never moved, so its stars stay fixed in world space while the higher layers
        // drift.
        if (layer == BackgroundLayer.BL0) return;

        if (Common.gameState == GameState.Sector || Common.gameState == GameState.WorldMap)
        {
            float[] rate_list = { 0f, 0.55f, 0.75f, 0.95f };

            float[] posZ_List = { 0f, 30f, 40f, 50f };

            float range = 4000f;

            float posRateX, posRateY;

            posRateX = Camera.main.transform.position.x / range;
            posRateY = Camera.main.transform.position.y / range; 

            Vector3 newPos = this.transform.position;
            // Each layer follows a fraction of the camera position. If the camera moves 1000
            // units, BL1 moves 550 and slides 450 across the view, while BL3 moves 950 and slides
            // only 50, so it looks the farthest away.
            newPos = Camera.main.transform.position * rate_list[(int)layer];
            // Depth per layer is 30, 40 and 50 for BL1 to BL3.
            newPos.z = posZ_List[(int)layer];

            this.transform.position = newPos;
        }
        else if (Common.gameState == GameState.Lab || Common.gameState == GameState.UnitEditor)
        {
            Vector3 newPos = this.transform.position;
            newPos = Camera.main.transform.position;
            newPos.z = 50;

            this.transform.position = newPos;


            Vector3 localScale = this.transform.localScale;
            Vector3 scales = localScale;
            // Width becomes the camera's visible width (2 × orthographicSize × aspect), and height
            // keeps the current x:y ratio. For example, size 5 and aspect 1.6 give x = 16, so a
            // scale of 1:0.5 becomes 16:8.
            scales.x = Camera.main.orthographicSize * 2 * Camera.main.aspect;
            scales.y = scales.x * localScale.y / localScale.x;

            this.transform.localScale = scales;
        }
    }
}
