/*
 * Holds the state shared by every quest kind: the static InfoQuest, serialized as the "Info"
 * element, and the progress and claimed values, kept in CibaTPInt and CibaTPBool wrappers and
 * serialized as XML attributes. isMajor and the dtrl controller are set at runtime and left out of
 * XML. A quest counts as complete once progress reaches info.count.
 */
using System.Xml.Serialization;

public class DataQuestBase : ICibaTPCheckable
{
    [XmlElement("Info")]
    public InfoQuest info;
    [XmlIgnore]
    public bool isMajor;
    [XmlIgnore]
    public DtrlQuest dtrl;
    private CibaTPInt _progress = new CibaTPInt(1, "DataQuestBase.progress");
    private CibaTPBool _claimed = new CibaTPBool("DataQuestBase.claimed");

    public DataQuestBase()
    {
    }

    [XmlAttribute]
    public bool claimed
    {
        get
        {
            return _claimed.value;
        }
        set
        {
            _claimed.value = value;
        }
    }

    [XmlAttribute]
    public int progress
    {
        get
        {
            return _progress.value;
        }
        set
        {
            _progress.value = value;
        }
    }

    /// <summary>
    /// Requires info to be set; a random slot read as invalid from JSON has no info, and reading
    /// this property on it fails.
    /// </summary>
    public bool isComplete
    {
        get
        {
            return progress >= info.count;
        }
    }

    /// <summary>
    /// Checks both wrapped values; the controllers call this before building claim rewards.
    /// </summary>
    public virtual void TP_Check()
    {
        _progress.TP_Check();
        _claimed.TP_Check();
    }
}
