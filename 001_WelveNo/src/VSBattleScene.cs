/*
 * Places a planet model at the origin under this object when the scene starts, chosen by
 * VSBattle.gameMode. Mission, Endless and Pirate each map to a model name under Model/Planet, and
 * any other mode gets no planet. A failed load is caught, so the battle starts without a planet
 * instead of Start throwing.
 */
using UnityEngine;
public class VSBattleScene : MonoBehaviour
{
    public GameObject plant;
    void Start()
    {
        Object plantModel;
        if (VSBattle.gameMode == VSGameMode.Mission)
        {
            // Three missions share each planet: missions 1 to 3 give 1 and missions 4 to 6 give 2,
            // since 4/3 rounds up to 2.
            int missionPlantUnit = Mathf.CeilToInt(VSBattle.missionId / 3f);
            try
            {
                plantModel = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Planet", missionPlantUnit.ToString());
            }
            catch
            {
                plantModel = null;
            }
            if (plantModel != null)
            {
                plant = Instantiate(plantModel) as GameObject;
                plant.transform.position = new Vector3(0, 0, 0);
                plant.transform.SetParent(this.transform);
            }
        }
        else if (VSBattle.gameMode == VSGameMode.Endless)
        {
            try
            {
                int id;
                // Level ids past the end of the plants table wrap around: with 5 entries, level 7
                // uses index 2.
                if (VSWorldData.endless.levelId >= VSEndlessPlanetHelper.plants.Length)
                {
                    id = VSWorldData.endless.levelId % VSEndlessPlanetHelper.plants.Length;
                }
                else
                {
                    id = VSWorldData.endless.levelId;
                }
                plantModel = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Planet", VSEndlessPlanetHelper.plants[id].ToString());
            }
            catch
            {
                plantModel = null;
            }
            if (plantModel != null)
            {
                plant = Instantiate(plantModel) as GameObject;
                plant.transform.position = new Vector3(0, 0, 0);
                plant.transform.SetParent(this.transform);
            }
        }
        else if (VSBattle.gameMode == VSGameMode.Pirate)
        {
            try
            {
                // Pirate battles always use model 0.
                plantModel = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Planet", "0");
            }
            catch
            {
                plantModel = null;
            }
            if (plantModel != null)
            {
                plant = Instantiate(plantModel) as GameObject;
                plant.transform.position = new Vector3(0, 0, 0);
                plant.transform.SetParent(this.transform);
            }
        }
    }
    /// <summary>
    /// Adds a halo to a planet whose largest child x scale is above 300. The halo is scaled to that
    /// value and offset 100 on local z. maxScale starts at -1, so the first child's scale always
    /// replaces it.
    /// </summary>
    void CreateHalo(GameObject plantModel)
    {
        if (plantModel == null)
            return;
        float maxScale = -1;

        for (int i = 0; i < plantModel.transform.childCount; ++i)
        {
            if (plantModel.transform.GetChild(i).transform.localScale.x > maxScale)
            {
                maxScale = plantModel.transform.GetChild(i).transform.localScale.x;
            }
        }
        if (plantModel.transform.childCount > 0 && maxScale > 300)
        {
            var refHalo = Resources.Load("Model/Planet/PlanetHalo") as GameObject;
            var halo = MonoBehaviour.Instantiate<GameObject>(refHalo);
            //造型里面的Halo，看大小特点得到一个能用的就行了。
            halo.transform.SetParent(plantModel.transform);
            halo.transform.localPosition = new Vector3(0, 0, 100f);

            halo.transform.localScale = new Vector3(maxScale, maxScale, 1f);
        }
    }
}
