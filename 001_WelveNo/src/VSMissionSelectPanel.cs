/*
 * Builds a paged grid of 40 mission buttons inside a ScrollRect and moves between pages sideways.
 * Init refreshes pass data, wires the arrow buttons, matches the difficulty slider to
 * VSSetting.isHard, and loads the list; moving the slider reloads it. Loading destroys the old
 * buttons, adds new ones in page order, and widens the content to fit the pages. Paging tweens
 * normalizedPosition.x with iTween, and inMoving keeps the arrows disabled until the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSMissionSelectPanel : MonoBehaviour
{
    /// <summary>
    /// The number of pages is 40 divided by pageSizeX × pageSizeY, using integer division.
    /// </summary>
    public int pageSizeX = 2;
    public int pageSizeY = 5;

    public Transform content;
    public ScrollRect scrollRect;

    public Button buttonMoveLeft;
    public Button buttonMoveRight;

    private int pageCount;
    private int curPage;
    private bool inMoving;

	// Use this for initialization
	void Start ()
    {
    }

    private void _AddMission(int i)
    {
        var mission = VSMissionDefine.missionData.Get(VSGameMode.Mission, i, VSSetting.diffcultShown);
        var prefab = Resources.Load("GUI/Prefab/MissionSelectButton") as GameObject;
        var go = Instantiate(prefab);
        go.transform.SetParent(content.transform);
        go.transform.localScale = Vector3.one;

        go.GetComponent<VSMissionSelectButton>().Init(i);
    }
    public void Init()
    {
        VSWorldData.missionPass.Check();

        buttonMoveLeft.onClick.AddListener(OnMoveLeft);
        buttonMoveRight.onClick.AddListener(OnMoveRight);

        GameObject.Find("SliderDiffcult").GetComponent<Slider>().value = VSSetting.isHard ? 1 : 0;

        _LoadMissionList();
    }
    private void _LoadMissionList()
    {
        // Destroy takes effect later, so DetachChildren is needed for childCount to count only the
        // new buttons in _ResizeGridContent.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            DestroyObject(content.transform.GetChild(i).gameObject);
        }
        content.transform.DetachChildren();

        int add = pageSizeX * pageSizeY;
        // Example: a 2×5 page holds 10 cells, so page is 4 pages.
        int page = 40 / add;

        for (int y=0; y< pageSizeY; y++)
        {
            for (int eachCell = 0; eachCell < page; eachCell++)
            {
                for (int x = 0; x < pageSizeX; x++)
                {
                    // Buttons are added row by row across all pages. Row 0 gets 1, 2, 11, 12, 21,
                    // 22, 31, 32; row 1 gets 3, 4, 13, 14, and so on. A grid that fills rows left
                    // to right therefore shows 1–10 in the first pageSizeX columns.
                    _AddMission(eachCell * add + x + 1 + y * pageSizeX);
                }
            }
        }
        this._ResizeGridContent();
        
        inMoving = false;
    }

    private void _ResizeGridContent()
    {
        int pageSize = pageSizeX * pageSizeY;

        float spacingX;
        spacingX = content.GetComponent<GridLayoutGroup>().spacing.x;

        float leftPadding = content.GetComponent<GridLayoutGroup>().padding.left;

        float cellHeight;
        cellHeight = content.GetComponent<GridLayoutGroup>().cellSize.y;

        float cellWidth;
        cellWidth = content.GetComponent<GridLayoutGroup>().cellSize.x;

        int yCount;
        yCount = (int)(content.GetComponent<RectTransform>().sizeDelta.y / cellHeight);

        // Ceiling division: 40 children in pages of 10 give 4 pages, and 41 would give 5.
        pageCount = content.transform.childCount % pageSize != 0 ? content.transform.childCount / pageSize + 1 : content.transform.childCount / pageSize;

        // Width is pages × pageSizeX × (cell width + spacing), so each page spans exactly
        // pageSizeX columns.
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(pageCount * (spacingX + cellWidth) * pageSizeX, content.GetComponent<RectTransform>().sizeDelta.y);
        curPage = 0;

        // Resets to the first page, to match curPage being 0.
        scrollRect.normalizedPosition = new Vector2(0f, 1f);
    }

    private void _OnUpdate(float value)
    {
        scrollRect.normalizedPosition = new Vector2(value, 1f);
    }
    private void _OnComplete()
    {
        inMoving = false;

        buttonMoveLeft.interactable = true;
        buttonMoveRight.interactable = true;
    }

    public void OnMoveRight()
    {
        if (!inMoving && pageCount > 1 && curPage < pageCount - 1)
        {
            // Each page maps to an equal step of the 0–1 scroll range. Example: 4 pages with
            // curPage 1 target 2/3. The pageCount > 1 check prevents dividing by zero.
            float to = 1f / (pageCount - 1) * (curPage + 1);
            iTween.Stop(this.gameObject);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", scrollRect.normalizedPosition.x, "to", to, "time", 0.2f, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));

            inMoving = true;

            buttonMoveLeft.interactable = false;
            buttonMoveRight.interactable = false;

            // curPage changes immediately, while the tween is still running.
            curPage++;
        }
    }
    public void OnMoveLeft()
    {
        if (!inMoving && pageCount > 1 && curPage > 0)
        {
            float to = 1f / (pageCount - 1) * (curPage - 1);
            iTween.Stop(this.gameObject);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", scrollRect.normalizedPosition.x, "to", to, "time", 0.2f, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
            
            inMoving = true;

            buttonMoveLeft.interactable = false;
            buttonMoveRight.interactable = false;

            curPage--;
        }
    }

    public void Update()
    {
        // During a tween the arrows stay disabled; afterwards they are enabled only where another
        // page exists.
        if (!inMoving)
        {
            buttonMoveLeft.interactable = curPage > 0;
            buttonMoveRight.interactable = curPage < pageCount - 1;
        }
    }

    public void OnDiffcultChange()
    {
        // Any positive slider value selects hard mode; the list is then rebuilt from scratch.
        float value = GameObject.Find("SliderDiffcult").GetComponent<Slider>().value;
        if (value > 0f)
        {
            VSSetting.isHard = true;
        }
        else
        {
            VSSetting.isHard = false;
        }

        _LoadMissionList();
    }
}
