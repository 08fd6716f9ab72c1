/*
 * A UI button component that recolors its own Image and an optional child "Icon" image through
 * four states (normal, highlight, pressed, disable) as pointer events arrive. It raises events for
 * press, release, enter, leave, drag and click. Awake picks one of two palettes from colorType,
 * looks up the Image and the "Text" and "Icon" children, then sets interactable, whose setter
 * applies the Normal color. The pointer handlers share isPress: OnPointerDown sets it,
 * OnPointerExit clears it, and OnPointerUp fires onClick only if it is still set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 标准button组件。
/// 提供下面几个方面功能，在游戏中使用不会用到原生控件:
/// 1、封装原生button功能。
/// 1、提供三个事件:按下、弹起、进入。
/// 2、提供四色切换:normal、highlight、pressed、disable。
/// 3、提供三种常用样式:standard、popup、listitem。
/// 4、对象中如果包含Text，将别命名成"Text"。
/// </summary>
[ExecuteInEditMode]
public class StdButton : MonoBehaviour, 
                         IPointerDownHandler, 
                         IPointerUpHandler, 
                         IPointerEnterHandler, 
                         IPointerExitHandler,
                         IDragHandler
{
	/// <summary>
	/// The values double as indices into the color arrays, so Normal=0, Highlight=1, Pressed=2 and
	/// Disable=3 must keep this order and count.
	/// </summary>
	public enum ColorState
	{
		Normal,
		Highlight,
		Pressed,
		Disable
	}
	
	/// <summary>
	/// Awake only tests for Standard, so ListItem and PopupItem both get the same second palette.
	/// </summary>
	public enum ColorType
	{
		Standard,
		ListItem,
		PopupItem
	}

	/// <summary>
	/// 按下触发下列消息
	/// true表示按下
	/// false表示弹起
	/// </summary>
	[System.Serializable]
	public class PressEvent : UnityEvent<bool> {}

	[System.Serializable]
	public class DragEvent : UnityEvent<Vector2> {}

	[HideInInspector] 
	public UnityEvent onEnter = new UnityEvent();
	
	[HideInInspector]  
	public UnityEvent onLeave = new UnityEvent();
	
	[HideInInspector]  
	public PressEvent onPress = new PressEvent();

	[HideInInspector]  
	public DragEvent onDrag = new DragEvent();
	
	public ColorType colorType;

	public UnityEvent onClick;
	
	/// <summary>
	/// Background color for each ColorState, one entry per state, filled in Awake.
	/// </summary>
	protected Color[] m_Color = new Color[4];
	
	protected Color[] m_TextColor = new Color[4];
	
	protected Color[] m_IconColor = new Color[4];

	private Image m_Image;
	
	private Text m_Text;
	
	private Image m_Icon;

	public bool isEnter
	{
		get; private set;
	}
	
	public bool isPress
	{
		get; private set;
	}
	
	public bool interactable
	{
		get
		{
			return m_Interactable;
		}
		// Setting the value recolors at once to Normal or Disable, even while the pointer is over
		// the button or pressing it.
		set
		{
			m_Interactable = value;
			if(m_Interactable)
			{
				_SetColor(ColorState.Normal);
			}
			else
			{
				_SetColor(ColorState.Disable);
			}
		}
	}
	private bool m_Interactable = true;
	
	/// <summary>
	/// Uses (int)ct as the index, so Pressed reads entry 2. A missing Image or Icon is skipped.
	/// </summary>
	private void _SetColor(ColorState ct)
	{
		if(m_Image)
		{
			m_Image.color = m_Color[(int)ct];
		}
		
		if(m_Icon)
		{
			m_Icon.color = m_IconColor[(int)ct];
		}
	}

	/// <summary>
	/// Because of ExecuteInEditMode this also runs in the editor. The palette is chosen only here,
	/// so changing colorType later does not recolor until Awake runs again.
	/// </summary>
	public virtual void Awake()
	{
		if(colorType == ColorType.Standard)
		{
			m_Color[(int)ColorState.Normal] = CibaColor.HexToColor(0x15414DFF);
			m_Color[(int)ColorState.Highlight] = CibaColor.HexToColor(0x003E7496);
			m_Color[(int)ColorState.Pressed] = CibaColor.HexToColor(0x197897AC);
			m_Color[(int)ColorState.Disable] = CibaColor.HexToColor(0x00D4FFFF);
			
			m_TextColor[(int)ColorState.Normal] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Highlight] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Pressed] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Disable] = CibaColor.HexToColor(0x7DE7FFFF);
			
			m_IconColor[(int)ColorState.Normal] = Color.white;
			m_IconColor[(int)ColorState.Highlight] = Color.white;
			m_IconColor[(int)ColorState.Pressed] = Color.white;
			m_IconColor[(int)ColorState.Disable] = Color.white;
		}
		else
		{
			m_Color[(int)ColorState.Normal] = CibaColor.HexToColor(0x006BFF96);
			m_Color[(int)ColorState.Highlight] = CibaColor.HexToColor(0x003E7496);
			m_Color[(int)ColorState.Pressed] = CibaColor.HexToColor(0x79760098);
			m_Color[(int)ColorState.Disable] = CibaColor.HexToColor(0x3B4A4EFF);
			
			m_TextColor[(int)ColorState.Normal] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Highlight] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Pressed] = CibaColor.HexToColor(0x7DE7FFFF);
			m_TextColor[(int)ColorState.Disable] = CibaColor.HexToColor(0x7DE7FFFF);
			
			m_IconColor[(int)ColorState.Normal] = Color.white;
			m_IconColor[(int)ColorState.Highlight] = Color.white;
			m_IconColor[(int)ColorState.Pressed] = Color.white;
			m_IconColor[(int)ColorState.Disable] = Color.white;
		}
			

		
		// These lookups must happen before interactable is set below, because its setter calls
		// _SetColor, which needs m_Image and m_Icon.
		m_Image = GetComponent<Image>();
		Transform t = transform.Find("Text");	//我们约定如果存在Text对象则命名成"Text"
		
		
		if(t)
		{
		if(t.GetComponent<Text>())
			m_Text = t.GetComponent<Text>();
		}
		

		// The Icon is recolored only if its child object is active when Awake runs; an inactive
		// Icon is left untouched.
		t = transform.Find("Icon");
		if(t!=null)
		{
			if(t.gameObject.activeSelf == true)
				m_Icon = t.GetComponent<Image>();
		}

		
		
		// Applies the Normal color from the palette chosen above.
		interactable = true;
	}
	
	void Start () 
	{
	
	}
	
	/// <summary>
	/// onPress(false) is raised even when the button is disabled. onClick needs both interactable
	/// and a press that was not cancelled by leaving the button.
	/// </summary>
	public void OnPointerUp(PointerEventData data)
	{
		if(interactable == true)
		{
			_SetColor(ColorState.Normal);
			if(isPress)
			{
				onClick.Invoke();
			}
			isPress = false;
			data.Use();
		}
		onPress.Invoke(false);
	}
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		if(interactable)
		{
			_SetColor(ColorState.Highlight);
			onEnter.Invoke();
		}
	}
	
	/// <summary>
	/// Clearing isPress here means that pressing, moving off and then releasing produces no
	/// onClick.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		if(interactable)
		{
			isPress = false;
			_SetColor(ColorState.Normal);
			onLeave.Invoke();
		}
	}
	
	/// <summary>
	/// A disabled button ignores the down completely, so no later up can count as a click.
	/// </summary>
	public void OnPointerDown(PointerEventData data)
	{
		if(interactable == true)
		{
			isPress = true;
			_SetColor(ColorState.Pressed);
			data.Use();
			onPress.Invoke(true);
		}
	}

	/// <summary>
	/// Forwards the screen position on every drag event, whether or not the button is interactable.
	/// </summary>
	public void OnDrag(PointerEventData data)
	{
		onDrag.Invoke(data.position);
	}
}
