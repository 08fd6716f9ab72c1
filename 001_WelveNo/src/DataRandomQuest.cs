/// <summary>
/// Represents one random quest slot: an id, a validity flag and the template parameters that fill
/// in a shared template's mission, difficulty and up to three rewards. It is built either empty
/// from an id or from a JSON record with short keys; ToJson writes the same keys back, so both
/// sides must change together. Each instance creates its own DtrlRandomQuest controller in the
/// constructor. Once read, the parameters are pushed into info by ApplyTemplateParamToInfo.
/// </summary>
public class DataRandomQuest : DataQuestBase
{
    public int id;
    /// <summary>
    /// Both constructors overwrite this initializer, so a new slot's validity comes from the
    /// constructor that built it.
    /// </summary>
    public bool isValid = true;
    public DataRandomQuest.TemplateParam templateParam = default(DataRandomQuest.TemplateParam);

    /// <summary>
    /// Empty slot with no info. RefreshList later hands invalid slots like this one to
    /// RandomQuestCreate.NewRandom.
    /// </summary>
    public DataRandomQuest(int id)
    {
        dtrl = new DtrlRandomQuest(this);
        this.id = id;
        isValid = false;
    }

    public DataRandomQuest(JSONObject json)
    {
        dtrl = new DtrlRandomQuest(this);
        id = (int)json["id"].n;
        isValid = json["v"].b;
        // An invalid record stops after "id" and "v", so progress, claimed and templateParam keep
        // their defaults and info stays null.
        if (!isValid)
        {
            return;
        }

        progress = (int)json["p"].n;
        claimed = json["c"].b;
        templateParam.templateId = (int)json["tid"].n;
        templateParam.missionId = (int)json["tm"].n;
        templateParam.diffcult = (int)json["td"].n;
        templateParam.r1a = (int)json["r1a"].n;
        templateParam.r2a = (int)json["r2a"].n;
        templateParam.r3a = (int)json["r3a"].n;
        templateParam.r1q = (int)json["r1q"].n;
        templateParam.r2q = (int)json["r2q"].n;
        templateParam.r3q = (int)json["r3q"].n;
        templateParam.r1n = json["r1n"].str;
        templateParam.r2n = json["r2n"].str;
        templateParam.r3n = json["r3n"].str;
        // The template has to be looked up after templateId is read, and the parameters are
        // applied straight after, so that info carries this slot's values rather than the
        // template's.
        info = InfoRandomQuestTemplateList.GetTemplate(templateParam.templateId);
        ApplyTemplateParamToInfo();
    }

    /// <summary>
    /// Only the first three rewards are overwritten; for a template with two rewards the r3 values
    /// are ignored. A reward's name is replaced only when RewardClazzHelper.IsNameVar accepts its
    /// clazz, so fixed-name rewards keep the template's name.
    /// </summary>
    public void ApplyTemplateParamToInfo()
    {
        info.missionId = templateParam.missionId;
        info.diffcult = templateParam.diffcult;
        for (int i = 0; i < info.rewards.Count; i++)
        {
            if (i == 0)
            {
                info.rewards[i].amount = templateParam.r1a;
                info.rewards[i].quality = templateParam.r1q;
                if (RewardClazzHelper.IsNameVar(info.rewards[i].clazz))
                {
                    info.rewards[i].name = templateParam.r1n;
                }
            }
            else if (i == 1)
            {
                info.rewards[i].amount = templateParam.r2a;
                info.rewards[i].quality = templateParam.r2q;
                if (RewardClazzHelper.IsNameVar(info.rewards[i].clazz))
                {
                    info.rewards[i].name = templateParam.r2n;
                }
            }
            else if (i == 2)
            {
                info.rewards[i].amount = templateParam.r3a;
                info.rewards[i].quality = templateParam.r3q;
                if (RewardClazzHelper.IsNameVar(info.rewards[i].clazz))
                {
                    info.rewards[i].name = templateParam.r3n;
                }
            }
        }
    }

    /// <summary>
    /// Resets the slot to an invalid, empty state, but leaves id and info untouched.
    /// </summary>
    public void Clear()
    {
        isValid = false;
        progress = 0;
        claimed = false;
        templateParam.templateId = 0;
        templateParam.missionId = 0;
        templateParam.diffcult = 0;
        templateParam.r1a = 0;
        templateParam.r2a = 0;
        templateParam.r3a = 0;
        templateParam.r1q = 0;
        templateParam.r2q = 0;
        templateParam.r3q = 0;
        templateParam.r1n = string.Empty;
        templateParam.r2n = string.Empty;
        templateParam.r3n = string.Empty;
    }

    /// <summary>
    /// Writes every field even for an invalid slot; the JSON constructor reads back only "id" and
    /// "v" for such a record.
    /// </summary>
    public JSONObject ToJson()
    {
        JSONObject jsonobject = JSONObject.obj;
        jsonobject.AddField("id", id);
        jsonobject.AddField("v", isValid);
        jsonobject.AddField("p", progress);
        jsonobject.AddField("c", claimed);
        jsonobject.AddField("tid", templateParam.templateId);
        jsonobject.AddField("tm", templateParam.missionId);
        jsonobject.AddField("td", templateParam.diffcult);
        jsonobject.AddField("r1a", templateParam.r1a);
        jsonobject.AddField("r2a", templateParam.r2a);
        jsonobject.AddField("r3a", templateParam.r3a);
        jsonobject.AddField("r1q", templateParam.r1q);
        jsonobject.AddField("r2q", templateParam.r2q);
        jsonobject.AddField("r3q", templateParam.r3q);
        jsonobject.AddField("r1n", templateParam.r1n);
        jsonobject.AddField("r2n", templateParam.r2n);
        jsonobject.AddField("r3n", templateParam.r3n);
        return jsonobject;
    }

    /// <summary>
    /// A struct held by value in the field, so assignments such as templateParam.r1a = ... change
    /// the field in place.
    /// </summary>
    public struct TemplateParam
    {
        public int templateId;

        public int missionId;

        public int diffcult;

        public int r1a;

        public int r2a;

        public int r3a;

        public int r1q;

        public int r2q;

        public int r3q;

        public string r1n;

        public string r2n;

        public string r3n;
    }
}
