/*
 * Map marker for a unit. At Start it creates a child TextMesh for the name and shows an outline
 * effect tinted with the unit's faction color. Every frame it keeps the name above the unit and
 * unrotated. A marker whose data type is 0 checks every sibling and loads the VSFleet scene when
 * one comes close. MC_ShowNameText and MC_HideNameText toggle the label.
 */
using UnityEngine;

public class VSMapUnit : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler {
	[HideInInspector]
	public VSMapUnitsData.MapUnit data;
	GameObject unitsNode = null;

	TextMesh textName;
	public Unit unit;

	float normalSize = 1;
	float focusSize = 1.25f;

	public VSMapUnit Init(VSMapUnitsData.MapUnit data) {
		return this;
	}

	void Start () {
		// Siblings are found through the parent, so this marker must sit under the node that holds
		// the other markers.
		unitsNode = transform.parent.gameObject;
		textName = new GameObject ("Name").AddComponent<TextMesh> ();
		textName.transform.SetParent (transform, false);
		var unitRingEffect = RTEffectRenderer.FindOrCreate (unit, RTEffectType.Outterline);
		unitRingEffect.color = Common.factions [unit.faction].mainColor;
		unitRingEffect.Show ();
	}

	void Update () {
		// The label sits 1.8 bound radii above the unit and is offset by -1 on z.
		textName.transform.transform.position = unit.transform.position + new Vector3(0, unit.boundRadius * 1.8f, -1);
		textName.transform.eulerAngles = Vector3.zero;

		if((int)(data.type) == 0)
		{
			for(int i = 0; i < unitsNode.transform.childCount; i++) {
				var rawChild = unitsNode.transform.GetChild (i);
				if (this.gameObject != rawChild.gameObject) 
				{
					var unitVSMap = rawChild.GetComponent<VSMapUnit> ();
					var distM = unit.boundRadius;
					var dist = rawChild.position - transform.position;
					dist.z = 0;
					// Contact uses the squared distance in the x-y plane against 1.5 * boundRadius
					// squared. With boundRadius 10, a sibling closer than about 12.2 triggers the
					// battle.
					if(dist.sqrMagnitude < distM * distM * 1.5f)
					{
						Player_EnterBattle (unitVSMap);
					}
				}
			}
		}


	}

	void Player_EnterBattle(VSMapUnit emenyUnit)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("VSFleet");
	}

	void MC_HideNameText()
	{
		textName.gameObject.SetActive (false);
	}

	void MC_ShowNameText(int size)
	{
		// Size 0 gives character size 8 and positive sizes give 2. Negative sizes keep the current
		// size.
		if(size == 0)
		{
			textName.characterSize = 8f;
		}
		else if(size > 0)
		{
			textName.characterSize = 2f;
		}

		textName.gameObject.SetActive (true);
	}

	public void OnPointerUp (UnityEngine.EventSystems.PointerEventData data)
	{
	}

	public void OnPointerDown (UnityEngine.EventSystems.PointerEventData data)
	{
	}
}
