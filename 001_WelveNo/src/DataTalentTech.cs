/*
 * Pairs a talent tech type with a level kept in a CibaTPInt. TP_Check forwards the check to that
 * level.
 */
using UnityEngine;


public class DataTalentTech : ICibaTPCheckable {

    public VSTalentTechType  type;
    public CibaTPInt level = new CibaTPInt (0, "DataTalentTech.level");

    public DataTalentTech (VSTalentTechType t, int l)
    {
        type = t;
        level.value = l;
    }

    public void TP_Check()
    {
        level.TP_Check();
    }

}
