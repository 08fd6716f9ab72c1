/*
 * One-time progress flags kept in an XML save file named by filename. When that file is absent,
 * Load builds a fresh object whose field initializers give the defaults: first play true,
 * everything else false. Save writes the static instance, so Load must run first.
 */
using System.Xml.Serialization;


[XmlRoot("VSProgressSetting")]
public class VSProgressSetting
{
    [XmlElement("FirstPlay")]
    public bool firstPlay = true;

    [XmlElement("GetFirstReward")]
    public bool getFirstReward = false;

    [XmlElement("DriverGiveupMsgShown")]
    public bool driverGiveupMsgShown = false;

    [XmlElement("TalentTechResetMsgShown")]
    public bool talentTechResetMsgShown = false;

    [XmlElement("CustomUnitSPResetMsgShown")]
    public bool customUnitSPResetMsgShown = false;

    [XmlElement("EndlessDialogShown")]
    public bool endlessDialogShown = false;

    public const string filename = "VSProgressSetting";

    public static VSProgressSetting instance;

    public static void Save()
    {
        CibaXmlSavingFile.SaveData(instance, VSProgressSetting.filename);
    }

    public static void Load()
    {
        if(!CibaXmlSavingFile.Exists(filename))
        {
            instance = new VSProgressSetting();
        }
        else
        {
            instance = CibaXmlSavingFile.LoadData<VSProgressSetting>(filename, true);
        }
    }
}
