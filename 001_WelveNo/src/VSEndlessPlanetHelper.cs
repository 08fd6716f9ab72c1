/*
 * Loads the planet model for the current endless level and parents it under this object. The level
 * id wraps onto the 18-entry plants table by modulo, so level 20 gives index 2 and loads model
 * "4". If the asset does not load, no planet is created.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class VSEndlessPlanetHelper : MonoBehaviour
{
    public static int[] plants = new int[]
    {
        1,2,
        4,5,
        8,9,
        13,14,16,18,
        23,25,
        28,31,33,
        37,38,39,
    };

    public GameObject plant;

    private int id;

    void Start()
    {
        id = VSWorldData.endless.levelId % plants.Length;

        GameObject plantModel = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Planet", plants[id].ToString());
        if (plantModel != null)
        {
            plant = Instantiate(plantModel) as GameObject;
            plant.transform.SetParent(transform);
            // The model sits at local z -1000 under this transform.
            plant.transform.localPosition = new Vector3(0f, 0f, -1000);
 
            CreateHalo(plant);
        }
    }

    private void CreateHalo(GameObject plantModel)
    {
        if(plantModel == null)
        {
            return;
        }

        // Starting at -1 lets the first child's x scale replace it, so the loop ends with the
        // largest x scale among the direct children.
        float maxScaleX = -1;
        for (int i = 0; i < plantModel.transform.childCount; i++)
        {
            float scaleX = plantModel.transform.GetChild(i).transform.localScale.x;
            if (scaleX > maxScaleX)
            {
                maxScaleX = plantModel.transform.GetChild(i).transform.localScale.x;
            }
        }

        if (plantModel.transform.childCount > 0 && maxScaleX > 300)
        {
        }
    }
}
