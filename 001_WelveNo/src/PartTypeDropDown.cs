/*
 * Passes a newly built list of option strings to the attached Dropdown's AddOptions when the
 * component starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PartTypeDropDown : MonoBehaviour 
{
	void Start () 
	{
		List< string > typeList = new List< string >();

		GetComponent< Dropdown >().AddOptions( typeList );
    }
}
