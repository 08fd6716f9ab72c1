/*
 * Toggle button for the option that makes stat points go up by 10; its light image mirrors the
 * option each time it is enabled and after each click.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

public class VSUnitEditorSPAdd10 : MonoBehaviour
{
	public Image imageLight;

    void	Awake()
    {
		GetComponent<Button>().onClick.AddListener(OnClick);
    }

	void OnEnable()
	{
		if(VSOption.customUnitStatPointAdd10)
		{
			imageLight.enabled = true;
		}
		else
		{
			imageLight.enabled = false;
		}
	}
    
	void OnClick()
	{
		// The option converts to bool when read but is written through value.
		VSOption.customUnitStatPointAdd10.value = !VSOption.customUnitStatPointAdd10;
		if(VSOption.customUnitStatPointAdd10)
		{
			imageLight.enabled = true;
		}
		else
		{
			imageLight.enabled = false;
		}
	}
}
