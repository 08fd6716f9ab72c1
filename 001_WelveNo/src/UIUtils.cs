/*
 * Builds list and grid entries for scrolling UI panels. Each Create method loads a prefab from
 * Resources and instantiates it under a content object. It fills the entry's label, color, star
 * row and sometimes an icon and a "New" badge, taken from either an XmlElement or a Part. It then
 * resizes the content to fit all its children: text-button variants use ResizeVerticalContent for
 * a VerticalLayoutGroup, and icon-button variants use ResizeGridContent for a GridLayoutGroup. The
 * prefabs must contain the child paths looked up here, otherwise Find returns null and the next
 * access throws.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml;

public class UIUtils
{
    /// <summary>
    /// The constructor is empty; every helper is static.
    /// </summary>
    public UIUtils()
    {
    }
	/// <summary>
	/// The label is the element's tag name (n.Name), not an attribute, and the text color is fixed.
	/// </summary>
	public static GameObject CreateItemTextButton(GameObject viewContent, XmlElement n)
	{
		GameObject btn = (GameObject)Resources.Load("GUI/PrefabCtrl/PrefabUnitTextButton");
		GameObject go = Object.Instantiate(btn);
		// SetParent keeps the world transform by default, so localScale is reset to 1 afterwards
		// to undo any scale picked up from the parent.
		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		Text txt = go.transform.Find("Text").GetComponent<Text>();

		txt.color = new Color(0.6627451f, 0.8666667f, 0.9921569f); 
		txt.text = n.Name;
		// This is called after SetParent, so the new entry is already counted in childCount.
		ResizeVerticalContent(viewContent, go);
		return go;
	}

	/// <summary>
	/// Same steps and result as CreateItemTextButton.
	/// </summary>
	public static GameObject CreatePrefabUnitTextButtonFromUnitData(GameObject viewContent, XmlElement n)
	{
		GameObject btn = (GameObject)Resources.Load("GUI/PrefabCtrl/PrefabUnitTextButton");
		GameObject go = Object.Instantiate(btn);
		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		Text txt = go.transform.Find("Text").GetComponent<Text>();
		
		txt.color = new Color(0.6627451f, 0.8666667f, 0.9921569f); 
		txt.text = n.Name;
		ResizeVerticalContent(viewContent, go);
		return go;
	}

	/// <summary>
	/// Shows all five stars whatever the element holds, and leaves the text at the fixed color.
	/// </summary>
	public static GameObject CreatePartTextButtonFromPartData(GameObject viewContent, XmlElement n)
	{
		GameObject btn = Resources.Load<GameObject>("GUI/PrefabCtrl/PartTextButton");
		GameObject go = Object.Instantiate(btn);
		
		Color[] qcolor = new Color[5];
		
		qcolor[0] = new Color(1f, 1f, 1f, 1f);
		qcolor[1] = new Color(0f, 1f, 0f, 1f);
		qcolor[2] = new Color(0f, 0f, 1f, 1f);
		qcolor[3] = new Color(128f/255, 0, 255f/255, 1f);
		qcolor[4] = new Color(255f/255, 128f/255, 0, 1f);
		
		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		Text txt = go.transform.Find("Text").GetComponent<Text>();

		txt.color = new Color(0.6627451f, 0.8666667f, 0.9921569f); 
		txt.text = n.Name;

		
		Image[] star = new Image[5];
		star[0] = go.transform.Find("LevelPanel/Star1").GetComponent<Image>();
		star[1] = go.transform.Find("LevelPanel/Star2").GetComponent<Image>();
		star[2] = go.transform.Find("LevelPanel/Star3").GetComponent<Image>();
		star[3] = go.transform.Find("LevelPanel/Star4").GetComponent<Image>();
		star[4] = go.transform.Find("LevelPanel/Star5").GetComponent<Image>();
		
		for(int i = 0; i<5; i++)
		{
			star[i].gameObject.SetActive(true);
		}
		ResizeVerticalContent(viewContent, go);
		return go;
	}

	/// <summary>
	/// The text is tinted by part.quality, which must be a valid index into Common.qualityColors.
	/// </summary>
	public static GameObject CreatePartTextButton(GameObject viewContent, Part part)
	{
		GameObject btn = Resources.Load<GameObject>("GUI/PrefabCtrl/PartTextButton");
		GameObject go = Object.Instantiate(btn);
		
		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		Color c = Common.qualityColors[part.quality];
		Text txt = go.transform.Find("Text").GetComponent<Text>();

		txt.color = c;

		txt.text = part.name;
		
		Image[] star = new Image[5];

		star[0] = go.transform.Find("LevelPanel/Star1").GetComponent<Image>();
		star[1] = go.transform.Find("LevelPanel/Star2").GetComponent<Image>();
		star[2] = go.transform.Find("LevelPanel/Star3").GetComponent<Image>();
		star[3] = go.transform.Find("LevelPanel/Star4").GetComponent<Image>();
		star[4] = go.transform.Find("LevelPanel/Star5").GetComponent<Image>();
		
		int i = 0;

		// The valid range is 0 to 5. The first part.star stars are shown and the rest hidden, so 3
		// shows Star1 to Star3 and hides Star4 and Star5. A value above 5 indexes past the array.
		for(i = 0; i<part.star; i++)
		{
			star[i].gameObject.SetActive(true);
		}
		for(; i<5; i++)
		{
			star[i].gameObject.SetActive(false);
		}
		ResizeVerticalContent(viewContent, go);
		return go;
	}

	public static GameObject CreatePartTextButton(GameObject viewContent, XmlElement n)
	{
		GameObject btn = Resources.Load<GameObject>("GUI/PrefabCtrl/PartTextButton");
		GameObject go = Object.Instantiate(btn);
	
		Color[] qcolor = new Color[5];

		qcolor[0] = new Color(1f, 1f, 1f, 1f);
		qcolor[1] = new Color(0f, 1f, 0f, 1f);
		qcolor[2] = new Color(0f, 0f, 1f, 1f);
		qcolor[3] = new Color(128f/255, 0, 255f/255, 1f);
		qcolor[4] = new Color(255f/255, 128f/255, 0, 1f);

		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// The badge is shown whenever a "new" attribute exists, whatever its value.
		if(n.HasAttribute ("new") == true)
			go.transform.Find ("New").gameObject.SetActive (true);
		else
			go.transform.Find ("New").gameObject.SetActive (false);
		
		// A missing or non-numeric quality attribute makes int.Parse throw.
		int index = int.Parse (n.GetAttribute ("quality"));
		

		Color c = Common.qualityColors [index];
		Text txt = go.transform.Find("Text").GetComponent<Text>();

		txt.color = c; 

		txt.text = n.Name;
		
		Image[] star = new Image[5];

		star[0] = go.transform.Find("LevelPanel/Star1").GetComponent<Image>();
		star[1] = go.transform.Find("LevelPanel/Star2").GetComponent<Image>();
		star[2] = go.transform.Find("LevelPanel/Star3").GetComponent<Image>();
		star[3] = go.transform.Find("LevelPanel/Star4").GetComponent<Image>();
		star[4] = go.transform.Find("LevelPanel/Star5").GetComponent<Image>();

		int i = 0;

		// Without a star attribute, i stays 0 and the loop below hides all five stars.
		if(n.HasAttribute ("star"))
		{
			int starCount = int.Parse (n.GetAttribute ("star"));
			for(i = 0; i<starCount; i++)
			{
				star[i].gameObject.SetActive(true);
			}
		}
		for(; i<5; i++)
		{
			star[i].gameObject.SetActive(false);
		}

		ResizeVerticalContent(viewContent, go);
		return go;
	}

	/// <summary>
	/// Sets the content height to childCount * (spacing + button minHeight) and keeps the width.
	/// For example, 3 children with spacing 4 and minHeight 30 give 3 * 34 = 102. It treats every
	/// child as having the given button's height.
	/// </summary>
	public static void ResizeVerticalContent(GameObject viewContent, GameObject button)
	{		
		float h = button.GetComponent<LayoutElement>().minHeight;
		float spacing = viewContent.GetComponent<VerticalLayoutGroup>().spacing;
		viewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(viewContent.GetComponent<RectTransform>().sizeDelta.x
		                                                                  ,
		                                                                  (viewContent.transform.childCount * (spacing + h)));
	}

	/// <summary>
	/// The column count is floor(content width / button minWidth), the row count is childCount /
	/// columns rounded up, and the height is rows * (spacing.y + minHeight). For example, width 400
	/// and minWidth 120 give 3 columns, and 7 children give 7 / 3 + 1 = 3 rows. With spacing.y 10
	/// and minHeight 100 the height is 330. The content width must be at least minWidth, otherwise
	/// the column count is 0 and the integer % throws DivideByZeroException.
	/// </summary>
	public static void ResizeGridContent(GameObject viewContent, GameObject button)
	{		
		float h = button.GetComponent<LayoutElement>().minHeight;
		float spacing;
		Vector2 space = viewContent.GetComponent<GridLayoutGroup>().spacing;

		spacing = space.y;

		int number;
		Vector2 size = viewContent.GetComponent<RectTransform>().sizeDelta;
		number = (int)((size.x/button.GetComponent<LayoutElement>().minWidth));
		

		viewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(viewContent.GetComponent<RectTransform>().sizeDelta.x
		                                                                  ,
		                                                                  (float)((viewContent.transform.childCount %	number != 0 ? viewContent.transform.childCount / number + 1 : viewContent.transform.childCount / number) * (spacing + h)));
	}

	public static GameObject CreatePartButton(GameObject viewContent, XmlElement n)
	{
		GameObject btn = (GameObject)Resources.Load("GUI/PartButton");
		GameObject go = Object.Instantiate(btn);
		
		Color[] qcolor = new Color[5];
		
		qcolor[0] = new Color(1f, 1f, 1f, 1f);
		qcolor[1] = new Color(0f, 1f, 0f, 1f);
		qcolor[2] = new Color(0f, 0f, 1f, 1f);
		qcolor[3] = new Color(128f/255, 0, 255f/255, 1f);
		qcolor[4] = new Color(255f/255, 128f/255, 0, 1f);
		
		// The icon path is "GUI/Icon/Part/Icon-" + the type attribute + "-" + the tag name. If no
		// sprite is found there, the shared "GUI/Icon/Null" sprite is used.
		Sprite icon = Resources.Load<Sprite>("GUI/Icon/Part/Icon-"+n.GetAttribute("type")+"-"+n.Name);
		if(icon == null)
		{//载入默认icon
			icon = Resources.Load<Sprite>("GUI/Icon/Null");
		}
		
		go.transform.SetParent(viewContent.transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(n.HasAttribute ("new") == true)
			go.transform.Find ("New").gameObject.SetActive (true);
		else
			go.transform.Find ("New").gameObject.SetActive (false);
		
		int index = int.Parse (n.GetAttribute ("quality"));
		Color c = Common.qualityColors [index];

		// Quality 0 gets a fully transparent frame, and any other quality gets its color at alpha
		// 0.8.
		if (index == 0)
		{
			c.a=0;
		}
		else
		{
			c.a=0.8f;
		}

		go.transform.Find ("Quality").GetComponent<Image>().color = c;
		go.transform.Find ("Quality/Icon").GetComponent<Image>().sprite = icon;

		
		Image[] star = new Image[5];

		star [0] = go.transform.Find ("LevelPanel/Star1").GetComponent<Image> ();
		star [1] = go.transform.Find ("LevelPanel/Star2").GetComponent<Image> ();
		star [2] = go.transform.Find ("LevelPanel/Star3").GetComponent<Image> ();
		star [3] = go.transform.Find ("LevelPanel/Star4").GetComponent<Image> ();
		star [4] = go.transform.Find ("LevelPanel/Star5").GetComponent<Image> ();

		int i = 0;
		
		if(n.HasAttribute ("star"))
		{
			int starCount = int.Parse (n.GetAttribute ("star"));
			for(i = 0; i<starCount; i++)
			{
				star[i].gameObject.SetActive(true);
			}
		}
		for(; i<5; i++)
		{
			star[i].gameObject.SetActive(false);
		}
				
		// viewContent must carry a GridLayoutGroup here, because the grid sizing reads its
		// spacing.
		ResizeGridContent(viewContent, go);
		return go;
	}
	
	public static GameObject CreatePartButton(GameObject viewContent, Part part)
	{		
		GameObject btn = (GameObject)Resources.Load("GUI/PartButton");

		GameObject go = Object.Instantiate(btn);
		// Uses the same icon path scheme as the XML overload, with the part's type enum name and
		// part.name.
		Sprite icon = Resources.Load<Sprite>("GUI/Icon/Part/Icon-"+part.partType.ToString()+"-"+part.name);

		if(icon == null)
		{//载入默认icon
			icon= Resources.Load<Sprite>("GUI/Icon/Null");
		}
		

		go.transform.SetParent(viewContent.transform);

		go.transform.localScale = new Vector3(1f, 1f, 1f);

		int index = part.quality;
		Color c = Common.qualityColors[index];
		
		if (index == 0)
		{
			c.a=0;
		}
		else
		{
			c.a=0.8f;
		}
		
		go.transform.Find ("Quality").GetComponent<Image>().color = c;
		go.transform.Find ("Quality/Icon").GetComponent<Image>().sprite = icon;
		
		
		Image[] star = new Image[5];

		star [0] = go.transform.Find ("LevelPanel/Star1").GetComponent<Image> ();
		star [1] = go.transform.Find ("LevelPanel/Star2").GetComponent<Image> ();
		star [2] = go.transform.Find ("LevelPanel/Star3").GetComponent<Image> ();
		star [3] = go.transform.Find ("LevelPanel/Star4").GetComponent<Image> ();
		star [4] = go.transform.Find ("LevelPanel/Star5").GetComponent<Image> ();

		int i = 0;
		
		
		// part.star is used directly as the number of visible stars, so it must be within 0 to 5.
		for(i = 0; i<part.star; i++)
		{
			star[i].gameObject.SetActive(true);
		}
		for(; i<5; i++)
		{
			star[i].gameObject.SetActive(false);
		}
		
		ResizeGridContent(viewContent, go);
		return go;
	}
}
