/*
 * A collectible battle pickup: each instance registers in a shared static list, pops in with a
 * scale tween, swings its icon, and credits its reward to the battle loot once. That happens when
 * it is tapped, or when it collects itself after its lifetime runs out, after the battle stops, or
 * after CollectAll runs. Init decides the reward: a given type and value, a double-reward flag, or
 * a random category from the loot drop table, with per-battle caps that fall back to money. Apply
 * is where loot totals change and the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VSItem : MonoBehaviour , IPointerDownHandler
{
	/// <summary>
	/// Live items; Init clears it per battle and Apply removes an item once it is applied.
	/// </summary>
	public static List<VSItem> itemList = new List<VSItem>();

	public Sprite skillPointSprite;
	public Sprite buildPointSprite;
	public Sprite moneySprite;
	public Sprite itemSkillBombSprite;
	public Sprite itemSkillMissilesSprite;
	public Sprite itemDoubleReward;
	public Sprite productPointSprite;
	public Sprite partSprite;
	public Sprite partComponentSprite;
	public Sprite billSprite;
	public Sprite blueprintSprite;
	public Sprite partDesignSprite;
	public Sprite fastFightTokenSprite;

	private const float MOVE_SPEED_A = 800f;
	private const float END_DISTANCE_SQAURE = 400f;
	private const float RORATE_SPEED_A = 30f;

	private Transform m_Icon;
	private Transform m_IconBottom;

	private VSItemType itemType;
	private int value;
	private bool clickEnable;
	private bool collected;
	private bool applied;
	private float m_Speed = 15;
	/// <summary>
	/// Seconds before the item collects itself.
	/// </summary>
	private float leftTime = 20;
	
	public static void Init()
	{
		itemList.Clear();
	}

	public static void CollectAll()
	{
		for (int i = 0; i < itemList.Count; ++i)
		{
			if (!itemList[i].collected)
			{
				itemList[i]._Collect();
			}
		}
	}

	void Awake()
	{
		itemList.Add(this);

		clickEnable = false;
		applied = false;
		collected = false;

		m_Icon = transform.Find("Icon");
		m_IconBottom = transform.Find("IconBottom");
		
		// Scales in from 0.05 on unscaled time, so it still plays while the game is paused, and
		// taps are ignored until it finishes.
		transform.DOScale(0.05f, 0.5f).From().SetEase(Ease.OutElastic).SetUpdate(true).OnComplete(() =>
		{
			clickEnable = true;
		});


		if (VSItemDropper.onItemDrop != null)
		{
			DOVirtual.DelayedCall(0.75f, () =>
			{
				// The item may already be destroyed by the time the delayed call runs.
				if (this == null) return;
				VSItemDropper.onItemDrop(this.transform.position);
			});
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		leftTime -= Time.deltaTime;
		
		float rotation = m_Icon.eulerAngles.z;
		rotation = rotation + m_Speed * Time.deltaTime;
		
		// Acceleration pulls the icon back toward upright, so it swings around 0 degrees;
		// eulerAngles reads back in 0 to 360, so 350 counts as just past zero on the other side.
		float speed = (rotation > 0 && rotation < 180) ? (-RORATE_SPEED_A) : RORATE_SPEED_A;
		m_Speed = m_Speed + speed * Time.deltaTime;

		m_Icon.transform.eulerAngles = new Vector3(0, 0, rotation);

		float rotation2 = m_IconBottom.eulerAngles.z;
		rotation2 = rotation2 + 120 * Time.deltaTime;
		m_IconBottom.transform.eulerAngles = new Vector3(0, 0, rotation2);

		float aRotation = 0;

		if (rotation > 0 && rotation < 180)
		{
			aRotation = rotation;
		}
		else if (rotation < 0)
		{
			aRotation = -rotation;
		}
		else
		{
			// Distance from upright in degrees: 10 and 350 both give 10, so the scale below is 1 +
			// 10/90, about 1.11, and grows as the swing widens.
			aRotation = (360 - rotation);
		}
		
		float newScale = 1f + aRotation / 90f;
		m_Icon.transform.localScale = new Vector3(newScale, newScale, 1f);

		if (VSBattle.isGameStop || leftTime < 0)
		{
			// The collected flag makes the timeout or game-stop path start the shrink tween only
			// once.
			if (!collected)
			{
				collected = true;
				_Collect();
			}
		}
	}

	void _Collect()
	{
		transform.DOScale(0.01f, 0.3f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
		{
			// Apply runs after the shrink finishes; its applied flag keeps a tap during the tween
			// from paying out twice.
			Apply();
		});
	}
	
	// Click to collect
	public void OnPointerDown(PointerEventData data)
	{
		if (clickEnable)
		{
			Apply();
		}
	}

	/// <summary>
	/// Sets the icon and value for an explicitly requested type: Bomb and Missiles count 1, Part
	/// and HQPart 0, and the rest take valueInput; types without a branch keep their type but get
	/// no icon or value.
	/// </summary>
	void _InitSpecial(VSItemType typeInput, int valueInput)
	{
		itemType = typeInput;

		if (itemType == VSItemType.Bomb)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = itemSkillBombSprite;
			value = 1;
		}
		else if (itemType == VSItemType.Missiles)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = itemSkillMissilesSprite;
			value = 1;
		}
		else if (itemType == VSItemType.Money)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = moneySprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.BuildPoint)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = buildPointSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.SkillPoint)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = skillPointSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.ProductPoint)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = productPointSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.Part)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = partSprite;
			value = 0;
		}
		else if (itemType == VSItemType.PartComponent)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = partComponentSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.Bill)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = billSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.Blueprint)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = blueprintSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.FastFightToken)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = fastFightTokenSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.PartDesign)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = partDesignSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.HQBlueprint)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = blueprintSprite;
			value = valueInput;
		}
		else if (itemType == VSItemType.HQPart)
		{
			m_Icon.GetComponent<SpriteRenderer>().sprite = partSprite;
			value = 0;
		}
	}

	void _InitMoney()
	{
		var levelTotal = VSBattle.loot.moneyRewardBase;
		itemType = VSItemType.Money;
		m_Icon.GetComponent<SpriteRenderer>().sprite = moneySprite;
		// Money amount scales the table's min and max factors by moneyRewardBase; factors 0.5 and
		// 1.5 with a base of 100 give a range from 50 to 150.
		ConfigRewardRandomItem info = VSBattle.loot.dropLootRandom.GetInCatagory("Money", VSBattle.loot.MFLevel, VSBattle.loot.CLevel);
		value = CibaRandom.Range((int)(info.min * levelTotal), (int)(info.max * levelTotal)); 
	}

	void _Init_New()
	{
		string catagory = VSBattle.loot.dropLootRandom.GetCatagory(VSBattle.loot.MFLevel, VSBattle.loot.CLevel);
		itemType = CibaStrReader.ReadEnum<VSItemType>(catagory);
		// A category that reads as None is logged and leaves the item as None, so Apply later
		// credits nothing.
		if (itemType == VSItemType.None)
		{
			CibaLog.Error("VSItem._Init: a invalid type found:" + catagory);
			return;
		}

        if (itemType == VSItemType.Part)
        {
            // Capped categories turn into money once the battle count exceeds the table's drop
            // max; with a max of 2, a part still drops while partBattleGet is 0, 1 or 2. Counts
            // rise only in Apply, so items still on the field are not counted. Categories with no
            // branch here keep their parsed type without a new value or icon.
            if(VSBattle.loot.partBattleGet > VSBattle.loot.dropLootRandom.GetDropMax("Part"))
            {
                _InitMoney();
                return;
            }
            else
            {
                m_Icon.GetComponent<SpriteRenderer>().sprite = partSprite;
                value = 1;
            }
        }
        else if (itemType == VSItemType.Blueprint)
        {
            if (VSBattle.loot.blueprintBattleGet > VSBattle.loot.dropLootRandom.GetDropMax("Blueprint"))
            {
                _InitMoney();
                return;
            }
            else
            {
                m_Icon.GetComponent<SpriteRenderer>().sprite = blueprintSprite;
                value = 1;
            }
        }
        else if (itemType == VSItemType.Bill)
        {
            if (VSBattle.loot.billBattleGet > VSBattle.loot.dropLootRandom.GetDropMax("Bill"))
            {
                _InitMoney();
                return;
            }
            else
            {
                m_Icon.GetComponent<SpriteRenderer>().sprite = billSprite;
                ConfigRewardRandomItem info = VSBattle.loot.dropLootRandom.GetInCatagory("Bill", VSBattle.loot.MFLevel, VSBattle.loot.CLevel);
                value = CibaRandom.Range((int)info.min, (int)info.max + 1);
            }
        }
		else if (itemType == VSItemType.FastFightToken)
		{
			if (VSBattle.loot.fastFightTokenGet > VSBattle.loot.dropLootRandom.GetDropMax("FastFightToken"))
			{
				_InitMoney();
				return;
			}
			else
			{
				m_Icon.GetComponent<SpriteRenderer>().sprite = fastFightTokenSprite;
				ConfigRewardRandomItem info = VSBattle.loot.dropLootRandom.GetInCatagory("FastFightToken", VSBattle.loot.MFLevel, VSBattle.loot.CLevel);
				value = CibaRandom.Range((int)info.min, (int)info.max + 1);
			}
		}
        else if (itemType == VSItemType.Money)
		{
			_InitMoney();
		}
	}

	public void Init(VSItemType typeInput = VSItemType.None, int valueInput = 0)
	{
		// Double reward needs no value; any other call resets the type to None first, then uses
		// the given type or, when None is passed, a random drop.
		if (typeInput == VSItemType.DoubleReward)
		{
			itemType = typeInput;
			m_Icon.GetComponent<SpriteRenderer>().sprite = itemDoubleReward;
		}
		else
		{
			itemType = VSItemType.None;
			if (typeInput != VSItemType.None)
			{
				_InitSpecial(typeInput, valueInput);
			}
			else
			{
				_Init_New();
			}
		}
	}

	public void Apply()
	{
		// Guards against a second call; the item leaves itemList before the None check, so even an
		// item with no type is no longer reached by CollectAll.
		if (applied) return;

		applied = true;
		itemList.Remove(this);

		if (itemType == VSItemType.None) return;

		if (VSItemDropper.onItemGet != null)
		{
			VSItemDropper.onItemGet(itemType);
		}

		VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem);
		
		string desc = string.Empty;

		// Money, Bill, ProductPoint and FastFightToken add value to their totals; Part,
		// PartComponent, Blueprint and the HQ types add one per pickup, with value used only in
		// the popup text.
		switch (itemType)
		{
		case VSItemType.Money:
			VSBattle.loot.moneyBattleGet += value;
			desc = CibaLocalization.FormatScene("ItemMoney", value);
			break;
		case VSItemType.DoubleReward:
			desc = CibaLocalization.FormatScene("ItemDoubleReward", 0);
			VSBattle.loot.doubleRewardGotton = true;
			break;
		case VSItemType.Bill:
			VSBattle.loot.billBattleGet += value;
			desc = CibaLocalization.FormatScene("ItemBill", value);
			break;
		case VSItemType.ProductPoint:
			VSBattle.loot.productPointBattleGet += value;
			desc = CibaLocalization.FormatScene("ItemProductPoint", value);
			break;
		case VSItemType.PartComponent:
			VSBattle.loot.partFragmentCountBattleGet += 1;
			desc = CibaLocalization.FormatScene("ItemPartComponent", value);
			break;
		case VSItemType.Part:
			VSBattle.loot.partBattleGet += 1;
			desc = CibaLocalization.FormatScene("ItemPart", value);
			break;
		case VSItemType.Blueprint:
			VSBattle.loot.blueprintBattleGet += 1;
			desc = CibaLocalization.FormatScene("ItemBlueprint", value);
			break;
		case VSItemType.FastFightToken:
			VSBattle.loot.fastFightTokenGet += value;
			desc = CibaLocalization.FormatScene("ItemFastFightToken", value);
			break;
		case VSItemType.HQPart:
			VSBattle.loot.hqPartBattleGet += 1;
			desc = CibaLocalization.FormatScene("ItemPart", value);
			break;
		case VSItemType.HQBlueprint:
			VSBattle.loot.hqBlueprintBattleGet += 1;
			desc = CibaLocalization.FormatScene("ItemBlueprint", value);
			break;
		}

		BattleTextPopManager.DrawPunch(desc, Color.white, transform.position);

		Destroy(gameObject);

	}
}
