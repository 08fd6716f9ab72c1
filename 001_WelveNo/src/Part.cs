/*
 * A Part is one machine component, and parts form a tree. Each part's child GameObjects tagged
 * "Slot" carry a Slot whose partPlugin points to the part plugged into it, and that part's
 * slotPlug points back. CreatePart builds a part from the player's data, plugs it into its slot
 * and creates the parts in the listed child slots. SaveSlots and SaveSlotXml walk the same slot
 * children to store the tree. Load picks a PartImp component by part type and fills skills and
 * characteristics from the part's XML node. Recursive helpers walk down through slots, while
 * GetTop and IsOnBase walk up through each slotPlug's parent.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


/// <summary>
/// Empty base component. Load attaches a concrete subclass such as Module and keeps it in partImp.
/// </summary>
public class PartImp : MonoBehaviour
{
}

/// <summary>
///     机械模块
/// </summary>
public class Part : MonoBehaviour, ICharProvider, IPartProperty
{
    /// <summary>
    /// Cleared and refilled by Load and by LoadSimpleUnit.
    /// </summary>
    public SkillInfoList skillInfoList = new SkillInfoList();

    // 填写插入节点
    [HideInInspector] public Slot slotPlug;

    // 填写所在机械体单位
    [HideInInspector] public AssembleUnit unit;

    /// <summary>
    /// Key into unit.player.parts, used by CreatePart, and the value that is saved into slot data
    /// and XML.
    /// </summary>
    [HideInInspector] public int id;

    [HideInInspector] public PartType partType;

    [HideInInspector] public PartSub partSub;

    [HideInInspector] public int levelBase;

    [HideInInspector] public int levelAdd;

    [HideInInspector] public int quality;

    [HideInInspector] public int ilvl;

    [HideInInspector] public int potential;

    [HideInInspector] public int powerCost;

    [HideInInspector] public int star;

    [HideInInspector] public DataPart dataPart;

    public CharacteristicsList charList;

    [HideInInspector] public PartImp partImp;

    [HideInInspector] public Model model;

    /// <summary>
    /// Shared parent named "Parts" for display-only parts, created on first use.
    /// </summary>
    private static Transform __partRoot;

    /// <summary>
    /// For example, levelBase 10 and levelAdd 3 give 13. Only LoadCommonChar sets levelAdd, from
    /// the characteristic gains.
    /// </summary>
    public int level
    {
        get
        {
            return this.levelBase + this.levelAdd;
        }
    }

    public float genericLevel
    {
        get { return ConfigPartGrowth.GetGenericLevel(level, star); }
    }

    public Vector3 GetDirVector()
    {
        return transform.TransformVector(Vector3.up);
    }

    public string GetCharProviderName()
    {
        return CibaLocalization.GetCore(partType.ToString(), name);
    }
    /// <summary>
    /// The cap of 60 applies to levelBase only. An increase that would pass it is dropped entirely
    /// rather than clamped, so levelBase 58 with count 3 stays at 58.
    /// </summary>
    public void LevelUp(int count = 1)
    {
        if (this.levelBase + count > 60)
        {
            return;
        }
        this.levelBase += count;
    }

    /// <summary>
    /// Same all-or-nothing cap as LevelUp, with a limit of 5: star 4 with count 2 stays at 4.
    /// </summary>
    public void StarUp(int count = 1)
    {
        if (this.star + count > 5)
        {
            return;
        }
        this.star += count;
    }

    /// <summary>
    /// Reads the loaded DataPart rather than the quality field, so it needs dataPart, which only
    /// Load sets.
    /// </summary>
    public int GetQuality()
    {
        return this.dataPart.quality;
    }

    public string partTypeStr
    {
        get { return partType.ToString(); }
    }

    static public PartType ToType(string name)
    {
        // Enum.Parse matches case-sensitively and throws ArgumentException for a name that is not
        // a PartType member.
        return (PartType)System.Enum.Parse(typeof(PartType), name);
    }

    /// <summary>
    ///     Determines whether this instance is plug in.
    /// </summary>
    /// <returns>
    ///     <c>true</c> if this instance is plug in; otherwise, <c>false</c>.
    /// </returns>
    public bool isPlugIn
    {
        get { return (slotPlug != null); }
    }

    /// <summary>
    ///     Determines whether this instance is assembled on unit.
    /// </summary>
    /// <returns>
    ///     <c>true</c> if this instance is assembled on unit; otherwise, <c>false</c>.
    /// </returns>
    public bool isAssembledOnUnit
    {
        get
        {
            // A base part counts as assembled once it has a unit. Every other type also needs to
            // sit in a slot.
            if (partType == PartType.Base) 
            {
                return (unit != null);
            }else
                return (slotPlug != null) && (unit != null);
        }
    }

    /// <summary>
    ///     应该能联通到底盘
    /// </summary>
    /// <value><c>true</c> if is assembled; otherwise, <c>false</c>.</value>
    public bool isAssembled
    {
        get
        {
            // Unlike isAssembledOnUnit, this ignores unit and checks only the base type or a slot
            // link.
            return (partType == PartType.Base || slotPlug != null);
        }
    }

    public bool couldRemove
    {
        get
        {
            return true;
        }
    }

    int IPartProperty.star
    {
        get { return this.star; }
    }

    public Part part
    {
        get { return this; }
    }

    CharacteristicsList IPartProperty.charList
    {
        get { return charList; }
    }

    //-------------------------------------------------------------------
    // Unity 
    //-------------------------------------------------------------------

    public void Awake()
    {
    }

    public void Start()
    {
        // Only in the lab or the unit editor does a part that is not on a unit get a "PlugSprite"
        // marker child, placed at the part's origin and nudged 0.01 along z.
        if (Common.gameState == GameState.Lab || Common.gameState == GameState.UnitEditor)
        {
            if (!isAssembledOnUnit)
            {
                string infoFile = "Prefab/UnitMisc/PlugSprite";

                GameObject plugprite = CibaResourceLoad.LoadAsset<GameObject>(infoFile);
                if (plugprite == null)
                    Debug.LogError("Load plug sprite fail: " + infoFile);

                GameObject plugspritego = UnityEngine.Object.Instantiate(plugprite) as GameObject;
                plugspritego.name = "PlugSprite";
                plugspritego.transform.SetParent(this.transform);
                plugspritego.transform.localPosition = new Vector3(0, 0, -0.01f);
            }
        }
    }

    public void OnDestroy()
    {
    }

    public float GetOrignRotateInGame()
    {
        return 0;
    }

    public float GetCurRotateInGame()
    {
        return 0;
    }

    public void SetCurRotateInGame(float newAngle)
    {
    }

    public void RotateWithDoc(float deltaAngle)
    {
    }

    //-------------------------------------------------------------------
    // Part
    //-------------------------------------------------------------------
    public void PlugOut()
    {
        // 机械体直接跳过
        if (unit != null && unit.rootPart == this)
        {
            return;
        }

        // slotPlug and the slot's partPlugin are cleared together so both ends of the link agree,
        // because the slot-walking methods read partPlugin. A unit's root part returns early above
        // and is never detached here.
        if (slotPlug != null)
        {
            this.transform.SetParent(null);

            slotPlug.partPlugin = null;
            slotPlug = null;
            unit = null;
        }
        else
        {
            this.transform.SetParent(null);
            unit = null;
        }
    }

    public void PlugIn(Slot slot)
    {
        // The unit is inherited from the part that owns the slot only when none is set yet.
        // CreatePart assigns unit before calling PlugIn, so that fallback is skipped there.
        slotPlug = slot;

        if (unit == null)
        {
            unit = slot.transform.parent.GetComponent<Part>().unit;
        }
        slot.partPlugin = this;
        this.transform.SetParent(slot.transform);
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.one;
        // Weapons take the unit's z angle plus the slot's own rotation, for example a unit at 90
        // and a slot rotate of 45 give 135. Every other part type is reset to zero world rotation.
        if (this.partType == PartType.Weapon)
        {
            this.transform.eulerAngles = new Vector3(0, 0, unit.transform.eulerAngles.z + slot.rotate);
        }
        else
        {
            this.transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }

    public bool HasChildPart()
    {
        // Looks only at direct slots and returns on the first occupied one, so deeper levels are
        // never visited.
        for (int n = 0; n < this.gameObject.transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 总的能量消耗
    /// </summary>
    /// <returns>The power cost all.</returns>
    public int GetPowerCostAll()
    {
        // Adds this part's cost to the recursive totals of the parts in its slots. For example, a
        // cost of 5 with two plugged leaves costing 3 and 2 gives 10.
        int powerCost = this.powerCost;
        for (int n = 0; n < this.gameObject.transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                    powerCost += plugin.GetComponent<Part>().GetPowerCostAll();
            }
        }

        return powerCost;
    }

    /// <summary>
    /// Pushes the unit down the whole subtree through occupied slots.
    /// </summary>
    public void SetUnit(AssembleUnit u)
    {
        unit = u;
        for (int n = 0; n < this.gameObject.transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                    plugin.GetComponent<Part>().SetUnit(u);
            }
        }
    }

    public bool HasChild(Part part)
    {
        // Depth-first search of the subtree below this part. The part itself does not count, so
        // passing this returns false unless it also appears further down.
        for (int n = 0; n < this.gameObject.transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                {
                    Part p = plugin.GetComponent<Part>();
                    if (p == part)
                        return true;
                    if (p.HasChild(part))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Follows slotPlug up to each owning part until one is not plugged in, and returns that
    /// topmost part.
    /// </summary>
    public Part GetTop()
    {
        if (this.slotPlug != null)
        {
            Part part = this.slotPlug.transform.parent.GetComponent<Part>();
            return part.GetTop();
        }

        return this;
    }

    public bool IsOnBase()
    {
        // True as soon as any ancestor is a Base. A part with no slot, the base itself included,
        // gives false.
        if (this.slotPlug != null)
        {
            Part part = this.slotPlug.transform.parent.GetComponent<Part>();
            if (part.partType == PartType.Base)
                return true;
            return part.IsOnBase();
        }
        return false;
    }

    /// <summary>
    /// Same recalculation as at the end of CreateSinglePartForShow. Attributes are broadcast first,
    /// then skill characteristics are loaded, and finally LoadCommonChar refreshes levelAdd.
    /// </summary>
    public void RecalcSinglePartForShow()
    {
        part.BroadcastMessage("MC_CalAttributeAtPart", SendMessageOptions.DontRequireReceiver);
        part.skillInfoList.LoadChar(part);
        part.LoadCommonChar();
    }

    /// <summary>
    ///     创建不能用于游戏 仅用于展示的零件
    /// </summary>
    /// <param name="partData">Part data.</param>
    /// <returns> 创建不能用于游戏  </returns>
    public static Part CreateSinglePartForShow(DataPart partData)
    {
        // Only weapon and base parts have a model prefab. Any other type becomes an empty
        // GameObject carrying just a Part.
        PartType pt = PartDefine.GetType(partData.name);
        Part ret;
        if (pt == PartType.Weapon || pt == PartType.Base)
        {
            string partName = partData.name;
            string modelRef = PartDefine.GetModelRef(partName);
            InfoModel infoModel;
            var infoModelGob = LoadModel(partName,modelRef,out infoModel);
            // A missing model reference or prefab gives null, and LoadModel has already logged the
            // reason.
            if (infoModelGob == null)
                return null;
            var go = UnityEngine.Object.Instantiate(infoModelGob) as GameObject;
            ret = go.GetComponent<Part>();
            if (ret == null)
            {
                ret = go.AddComponent<Part>();
            }
        }
        else
        {
            var go = new GameObject(partData.name);
            ret = go.AddComponent<Part>();
        }
        ret.Load(partData);
        // With no unit, the broadcast attribute calculation fills only the part's own data and
        // adds nothing to a unit.
        ret.unit = null;
        // Moved far from the origin and grouped under the shared root.
        ret.transform.position = new Vector3(10000,10000, 0);
        if (__partRoot == null)
        {
            var go = new GameObject("Parts");
            __partRoot = go.transform;
        }
        ret.transform.SetParent(__partRoot);

        // BroadcastMessage reaches every component on this object and its children.
        // DontRequireReceiver keeps parts without an MC_CalAttributeAtPart handler from raising an
        // error.
        ret.BroadcastMessage("MC_CalAttributeAtPart", SendMessageOptions.DontRequireReceiver);
        ret.skillInfoList.LoadChar (ret);
        ret.LoadCommonChar ();
        return ret;
    }

    /// <summary>
    /// An empty reference logs an error and returns null. Otherwise the prefab of an InfoModel that
    /// is already available is preferred, and InfoModel.LoadModelType is used when there is none.
    /// infoModel can be null even when a prefab is returned.
    /// </summary>
    private static GameObject LoadModel(string partName, string modelRef,out InfoModel infoModel)
    {
        infoModel = null;
        if (modelRef == string.Empty)
        {
            CibaLog.Error("Part.LoadModel: part(" + partName + ")'s modelRef is missing");
            return null;
        }

        infoModel = InfoModel.GetIfHas(modelRef);
        GameObject ret;
        if (infoModel == null)
        {
            ret = InfoModel.LoadModelType(modelRef);
        }
        else
        {
            ret = infoModel.infoBasic.prefabType;
        }

        if (ret == null)
        {
            CibaLog.Error("Part.LoadModel: part(" + partName+ ")'s model is not found : " + modelRef);
            return null;
        }
        return ret;
    }

    public static GameObject CreatePart(int id, List<DataAssembleUnit.SSlot> childSlots, Slot slot, AssembleUnit unit)
    {
        // An id of 0 returns null without flagging the unit. A missing data entry or a sub-type
        // that does not match the slot sets unit.partError first. unit must be non-null at this
        // point, because unit.player is read.
        if (id == 0)
        {
            CibaLog.Error("CreatePart: id is 0");
            return null;
        }
        DataPart partData = unit.player.parts.Get(id);
        if (partData == null)
        {
            CibaLog.Error("Get part from data fail,id=" + id);
            unit.partError = true;
            return null;
        }
        if (slot != null)
        {
            if (slot.slotEnable != partData.sub)
            {
                CibaLog.Error(" part sub is not match with slot enable ,id=" + id);
                unit.partError = true;
                return null;
            }
        }
        PartType gt = PartDefine.GetType(partData.name);
        Part ret;
        GameObject go;
        if (gt == PartType.Base ||  gt == PartType.Weapon)
        {
            string modelRef;
            float modelScale;
            Color modelColor;
            PartDefine.GetModelRef(partData.name, out modelRef, out modelScale, out modelColor);
            InfoModel infoModel;
            var infoModelGob = LoadModel(partData.name, modelRef, out infoModel);
            if (infoModelGob == null)
                return null;
            go = UnityEngine.Object.Instantiate(infoModelGob) as GameObject;
            Model m = go.GetComponent<Model>();
            if (m == null)
            {
                m = go.AddComponent<Model>();
            }

            // A model color with alpha above 0 is treated as an explicit color from the
            // definition. Otherwise the unit's faction main color is used.
            if (modelColor.a > 0)
            {
                m.New(infoModel, null, modelColor, unit.faction, modelScale, string.Empty);
            }
            else
            {
                m.New(infoModel, null, Common.factions[unit.faction].mainColor, unit.faction, modelScale, string.Empty);
            }
            go.name = partData.name;
            ret = go.GetComponent<Part>();
            if (ret == null)
            {
                ret = go.AddComponent<Part>();
            }
            ret.model = m;
        }
        else
        {
            go = new GameObject(partData.name);
            ret = go.AddComponent<Part>();
        }

        // Load sets the type and partImp, and unit is assigned next so that PlugIn keeps it
        // instead of reading it from the slot's owner.
        ret.Load(partData);
        ret.unit = unit;
        if (unit != null)
        {
            // Only the root GameObject of this part gets the unit's layer, not its children.
            go.layer = LayerManager.GetLayer(unit).unitLayer;
        }

        if (slot != null)
        {
            ret.PlugIn(slot);
        }
        // Entries with an empty name or a non-positive id are skipped, as are names not found
        // among the direct children of go. The child calls pass null for their own slot lists,
        // matching SaveSlots, which records only direct slots.
        if (childSlots != null)
        {
            for (int n = 0; n < childSlots.Count; n++)
            {
                string slotName;
                slotName = childSlots[n].name;
                int childId = childSlots[n].id;
                if (slotName != string.Empty && childId > 0)
                {
                    var slotTransform = go.transform.Find(slotName);
                    if (slotTransform == null)
                    {
                        continue;
                    }
                    CreatePart(childId, null, slotTransform.GetComponent<Slot>(), unit);
                }
            }
        }
        return go;
    }

    public void SaveSlots(DataAssembleUnit data)
    {
        // Overwrites the slot list with one name and id pair per occupied direct slot, which is
        // what CreatePart reads back as childSlots.
        data.rootId = id;
        data.slots.Clear();
        for (int n = 0; n < transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                {
                    data.slots.Add(new DataAssembleUnit.SSlot { name = childGO.name, id = plugin.id });
                }
            }
        }
    }

    /// <summary>
    ///     Saves the slot xml.
    /// </summary>
    /// <param name="doc">Document.</param>
    /// <param name="slotNode">parent Xml node for right.</param>
    public void SaveSlotXml(XmlDocument doc, XmlElement slotNode)
    {
        // Writes the whole subtree recursively, with each occupied slot becoming a nested "Slot"
        // element. The unit's root part gets no slotName, and a plugged part needs unit to be set
        // for that comparison.
        slotNode.SetAttribute("id", id.ToString());
        if (slotPlug != null)
        {
            if (this != unit.rootPart)
                slotNode.SetAttribute("slotName", slotPlug.name);
        }
        for (int n = 0; n < transform.childCount; n++)
        {
            GameObject childGO = this.gameObject.transform.GetChild(n).gameObject;
            if (childGO.tag.Equals("Slot"))
            {
                Part plugin = childGO.GetComponent<Slot>().partPlugin;
                if (plugin != null)
                {
                    var slotChild = doc.CreateElement("Slot");
                    slotNode.AppendChild(slotChild);
                    plugin.SaveSlotXml(doc, slotChild);
                }
            }
        }
        return;
    }

    public XmlElement SaveXml(XmlDocument doc, XmlElement parent)
    {
        return null;
    }

    //-----------------------------------------------------------------------------

    public void ApplyGlobalCharSimpleUnit(Unit unit,Unit summoner)
    {
        // Applies four groups from the player's global characteristics, each filtered by
        // ApplyCheckSimpleUnit: common ones, then those for the unit's defence type, then the two
        // name-based lookups. The unit parameter hides the unit field inside this method.
        PlayerGlobalChars gChars = unit.player.globalChars;
        if (gChars == null) return;
        int n;
        Characteristic c;
        for (n = 0; n < gChars.commonChars.Count; n++)
        {
            c = gChars.commonChars[n];
            if (CharAppliable.ApplyCheckSimpleUnit(unit, c.type))
            {
                charList.ApplyFromOther(c);
            }
        }
        //防御
        List<Characteristic> aList = gChars.GetDefenceTypeChars(unit.mainInfo.defenceType);
        int i;
        Characteristic c1;
        for (i = 0; i < aList.Count; i++)
        {
            c1 = aList[i];
            if (CharAppliable.ApplyCheckSimpleUnit(unit, c1.type))
            {
                charList.ApplyFromOther(c1);
            }
        }
        //名字
        string nametoCheck=(summoner == null) ? unit.unitName : summoner.unitName;
        // A summoned unit is matched by its summoner's name, so name-bound characteristics follow
        // the summoner.
        aList = gChars.FindNameMatchChars(nametoCheck);
        for (int m = 0; m < aList.Count; m++)
        {
            Characteristic c2 = aList[m];
            if (CharAppliable.ApplyCheckSimpleUnit(unit, c2.type))
            {
                charList.ApplyFromOther(c2);
            }
        }
        aList = gChars.FindUnitNameChars(nametoCheck);
        for (int l = 0; l < aList.Count; l++)
        {
            Characteristic c2 = aList[l];
            if (CharAppliable.ApplyCheckSimpleUnit(unit, c2.type))
            {
                charList.ApplyFromOther(c2);
            }
        }
    }

    public void ApplyGlobalChar()
    {
        // Needs unit and its player to be set. Only the common characteristics are applied, each
        // checked against this part.
        PlayerGlobalChars gChars = unit.player.globalChars;
        if (gChars == null) return;
        for (int n = 0; n < gChars.commonChars.Count; n++)
        {
            Characteristic c = gChars.commonChars[n];
            if (CharAppliable.ApplyCheck(this, c.type))
            {
                charList.ApplyFromOther(c);
            }
        }
    }

    /// <summary>
    /// 送基础类型属性
    /// </summary>
    public void LoadCommonChar()
    {
        // Overwrites levelAdd with the CommonLevelAdd gain, so it has to run after charList has
        // been filled.
        charList.GetCharGain(CharType.CommonLevelAdd, out levelAdd);
    }

    public void InitEmpty()
    {
        // Placeholder state: Error type, level 1, no stars.
        partType = PartType.Error;
        levelBase = 1;
        star = 0;
    }

    public void LoadSimpleUnit(XmlDocument doc,int levelInput,int starInput)
    {
        // Used for simple units that have no part definition. Power cost, potential and ilvl are
        // zeroed and dataPart is left unset, so GetQuality does not apply to these.
        levelBase = levelInput;
        star = starInput;
        partType = PartType.SimpleUnit;

        partImp = null;

        powerCost = 0;
        potential = 0;
        ilvl = 0;

        //固定技能
        skillInfoList.Clear();
        XmlElement isNode = SimpleUnitDefine.GetFixSkillListNode(doc);
        if (isNode != null)
        {
            skillInfoList.LoadXml_Fix(isNode, this);
        }
        //固定属性
        charList = new CharacteristicsList(this,true);
    }
    /// <summary>
    ///     Loads the specified part data.
    /// </summary>
    /// <param name="partData">Part data.</param>
    private void Load(DataPart partData)
    {
        // Assigning name also renames the GameObject. Every PartDefine lookup below is keyed by
        // it, and the part type comes from the definition, not from partData.
        dataPart = partData;
        id = partData.id;
        ilvl = partData.ilvl;
        potential = partData.potential;
        name = partData.name;
        levelBase = partData.level;
        star = partData.star;
        quality = partData.quality;

        PartDefine.GetPartTypeInfo(name, out partType, out partSub);
        this.gameObject.tag = "Part";


        // add part imp module
        if (partType == PartType.Weapon)
        {
            // For a weapon, the implementation type is named by the definition's "class" attribute
            // and resolved with Type.GetType. An existing component of that type is reused. An
            // empty attribute leaves partImp unchanged.
            var partNode = PartDefine.GetInfo(name);
            string impName = VSUtils.ReadAttrStr(partNode, "class", string.Empty);
            
            if (impName != string.Empty)
            {
                partImp = (PartImp)this.gameObject.GetComponent(System.Type.GetType(impName));
                if (partImp == null)
                    partImp = (PartImp)this.gameObject.AddComponent(System.Type.GetType(impName));
            }
        }
        else if (partType == PartType.Module)
        {
            // Module, ShieldGen and Armor components are always added, while a base reuses any
            // MainFrame already on the prefab. Types not listed here leave partImp as it was.
            partImp = this.gameObject.AddComponent<Module>();
        }
        else if (partType == PartType.ShieldGen)
        {
            partImp = this.gameObject.AddComponent<ShieldGen>();
        }
        else if (partType == PartType.Base)
        {
            partImp = this.gameObject.GetComponent<MainFrame>();
            if (partImp == null)
                partImp = this.gameObject.AddComponent<MainFrame>();
        }
        else if (partType == PartType.Armor)
        {
            partImp = this.gameObject.AddComponent<Armor>();
        }
        // attribute of part

        XmlElement partInfo = PartDefine.GetPartNode(name);

        XmlElement genericInfo = (XmlElement)partInfo.SelectSingleNode("Generic");
        // Defaults to 0 when the attribute is absent.
        powerCost = CibaXmlUtils.ReadAttrInt(genericInfo, "powerCost", 0);

        //固定技能
        skillInfoList.Clear();
        // Skills are filled in order: fixed, then quality-based for this part's data, then affix
        // skills.
        skillInfoList.LoadXml_Fix(partInfo.SelectSingleNode("FixSkillList") as XmlElement, this);
        //品质技能
        skillInfoList.LoadXml_Quality(partInfo.SelectSingleNode("QualitySkillList") as XmlElement, partData, this);
        //武器词条更多的技能
        skillInfoList.Load_Affix(partData, this);

        //固定属性
        charList = new CharacteristicsList(this,true);
        // The characteristics list is rebuilt the same way: fixed, then quality, then affix
        // entries.
        charList.LoadXml_Fix(partInfo.SelectSingleNode("FixCharList") as XmlElement, this);
        charList.LoadXml_Quality(partInfo.SelectSingleNode("QualityCharList") as XmlElement, partData, this);

        // 属性词条
        charList.Load_Affix(partData, this);
    }

    public void ShowLayer(SlotLayer layer)
    {
        // Basic and None layers show the renderers of parts plugged into direct weapon slots, and
        // every other layer hides them. Non-weapon slots are skipped.
        if (layer == SlotLayer.Basic || layer == SlotLayer.None)
        {
            Sprite renderer = this.GetComponent<Sprite>();
            string name = this.name;
            for (int n = 0; n < this.transform.childCount; n++)
            {
                if (this.transform.GetChild(n).tag == "Slot")
                {
                    // 判断插口的类型
                    Slot slot = null;
                    slot = this.transform.GetChild(n).GetComponent<Slot>();
                    if (slot.slotEnable != PartSub.WeaponHeavy && slot.slotEnable != PartSub.WeaponLight)
                        continue;

                    //更换插口的零件图片
                    if (slot.partPlugin != null)
                    {
                        Renderer childrenRenderer = slot.partPlugin.GetComponent<Renderer>();
                        if (childrenRenderer != null)
                        {
                            childrenRenderer.enabled = true;
                        }
                    }
                }
            }
        }
        else
        {
            Sprite renderer = this.GetComponent<Sprite>();
            string name = this.name + "_L";
            for (int n = 0; n < this.transform.childCount; n++)
            {
                if (this.transform.GetChild(n).tag == "Slot")
                {
                    // 判断插口的类型
                    Slot slot = null;
                    slot = this.transform.GetChild(n).GetComponent<Slot>();
                    if (slot.slotEnable != PartSub.WeaponHeavy && slot.slotEnable != PartSub.WeaponLight) 
                        continue;

                    //更换插口的零件图片
                    if (slot.partPlugin != null)
                    {
                        Renderer childrenRenderer = slot.partPlugin.GetComponent<Renderer>();
                        if (childrenRenderer != null)
                        {
                            childrenRenderer.enabled = false;
                        }
                    }
                }
            }
        }
    }

    //-----------------------------------------------------------------------------
    //		Model
    //-----------------------------------------------------------------------------
    public int GetLevel()
    {
        // Includes levelAdd, so it matches the level property rather than levelBase.
        return level;
    }
    public int GetStar() { return this.star; }
    public int GetPotential() { return this.potential; }
}
