/*
 * Button for one mission in the selection grid. Init shows the mission number and three stars,
 * filled according to the stored star count, and disables the button when the mission is locked. A
 * click records the chosen mission and loads the VSFleet scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VSMissionSelectButton : MonoBehaviour
{
    public Sprite spriteStarOn;
    public Sprite spriteStarOff;
    public Image[] imageStars;
    public Text text;

    private AsyncOperation async;

    private int _missionId;
    private bool _locked;

    public void Init(int missionId)
    {
        _missionId = missionId;
        var starCount = VSWorldData.missionPass.GetStarCount(_missionId);
        // A negative star count means locked; the first loop then never runs, so all three stars
        // show off.
        _locked = starCount < 0;
        if (_locked)
        {
            GetComponent<Button>().interactable = false;
        }
        int i = 0;
        // Example: a count of 2 turns stars 0 and 1 on and leaves star 2 off.
        for (; i < starCount; i++)
        {
            imageStars[i].sprite = spriteStarOn;
        }
        for (; i < 3; i++)
        {
            imageStars[i].sprite = spriteStarOff;
        }

        text.text = _missionId.ToString();
    }

	// Use this for initialization
	void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnClick()
    {
        // Guards the click even if the disabled button somehow fires.
        if (_locked)
            return;

        VSSetting.missionSelect = _missionId;
        // missionSelect must be set before loading, since the scene change is requested here;
        // VSMainMenu.instance must exist for the next line.
        SceneManager.LoadScene("VSFleet");
        VSMainMenu.instance.loadingShow.SetActive(true);
    }
}
