using System.Xml;
using UnityEngine;
using System;

/// <summary>
/// 移動速度 //유닛 속도
/// </summary>
[Serializable]
public class EngineMainInfo
{
    public float rotateSpeed;   //回転速度 //회전속도
    public float acceleration; // moving acceleration //움직이는 가속도

    public MoveType moveType = MoveType.Light;
    public PartAttributeIntInfo moveSpeed = new PartAttributeIntInfo("moveSpeed", "MoveSpeed", 0); 

    public void Clear()
    {
        moveSpeed.Clear();
    }

    /// <summary>
    /// 加允许算
    /// </summary>
    public void Add(EngineSubInfo sub, bool isMain = false)
    {
        if (isMain)
        {
            moveSpeed.CopyBaseFrom(sub.moveSpeed);
        }
        else
        {
            moveSpeed.sub += sub.moveSpeed.base_;
        }
    }

    /// <summary>
    /// 캐릭터로부터 부가효과를 가져온다.
    /// </summary>
    public void LoadChar(Part part)
    {
        if (part != null)
        {
            moveSpeed.LoadChar(part, CharType.MoveSpeedAdd, CharType.MoveSpeedAddPercent);
        }
    }

    /// <summary>
    /// 유닛에 적용한다.
    /// </summary>
    public void Apply( Unit unit)
    {
        if (unit != null && unit.statPoint != null)
        {
            moveSpeed.LoadSp(unit, StatGainType.MoveSpeed);    
        }

        moveSpeed.SumChar();
        unit.engine.moveSpeed = moveSpeed.total;
        unit.engine.moveSpeedMin = moveSpeed.total / 4;
        unit.engine.rotateSpeed = rotateSpeed;
        unit.engine.moveType = moveType;
    }

    public void LoadInfo(XmlElement infoNode)
    {
        float[,] d = {
//           속도 회전각   가속도   최대이동량(적용안됨) 최대회전량(적용안됨)  
            { 0f,  25f ,   0.5f,  4f, 1, 1},//MoveType.Light
            { 0f,  35f ,   0.5f,  2f, 1, 1.5f },//MoveType.Middle
            { 0f,  45f ,   0.5f,   6f, 1.5f, 3 },//MoveType.Heavy

            { 0f,  60f,   1f,  9999f, 1, 9999f },//   MoveType.Mobile
            {0f,  30f,  1f,  9999f, 1, 9999f},//	MoveType.Jump
            {0f,  60f,  1f,  9999f, 1, 9999f},//MoveType.Fly

            {0f,  15f,  1f,  9999f, 1, 9999f },//MoveType.Turt
            {0f,  30f,  1f,  9999f, 1, 9999f },//MoveType.Crap
            {0f,  10f,  1f,  9999f, 1, 9999f },//MoveType.Built
            {0f,  10f,  1f,  9999f, 1, 9999f },//MoveType.Mini
            {0f,  10f,  1f,  9999f, 1, 9999f } //MoveType.Train
    };

        moveSpeed.info = VSUtils.ReadAttrInt(infoNode, "moveSpeed");   
        moveType = VSUtils.ReadAttrEnum<MoveType>(infoNode, "moveType", MoveType.Light);
        rotateSpeed = VSUtils.ReadAttrFloat(infoNode, "rotateSpeed", d[(int)moveType, 1]);
    }




    public void ToInfoText(PartInfoCollector pi)
    {
        if (moveSpeed.total > 0)
        {
            pi.Add(moveSpeed);
        }
    }

    public string ToMoveSpeedText()
    {
        return moveSpeed.ToTextString();
    }
}

/// <summary>
/// 유닛이 직접 가지는 엔진
/// </summary>
public class Engine
{
    public int moveSpeed;   // moving speed    //움직이는 속도
    public int moveSpeedMin;
	int _moveSpeedBuffAdd;   // moving speed   //움직이는 속도
    public float rotateSpeed; //回転速度 //회전속도
    public float acceleration; // moving acceleration //움직이는 가속도

    /// <summary>
    /// buff加数也统一在这里保管
    /// </summary>
    public int moveSpeedBuffAdd
    {
        get
        {
			return _moveSpeedBuffAdd;
        }
		set
		{
			if( moveType != MoveType.Mini )_moveSpeedBuffAdd = value;
		}
    }

    /// <summary>
    /// 버프를 포함한 이동속도
    /// </summary>
    public int moveSpeedBuffed
    {
        get
        {
			int r = moveSpeedBuffAdd + moveSpeed;
			if (r > moveSpeedMin)
			return r;
			else return moveSpeedMin;
        }
    }

    /// <summary>
    /// 부가효과 포함한 후진속도
    /// </summary>
    public float backSpeed
    {
        get
        {
            return moveSpeedBuffed * 0.5f;
        }
    }

    public float accelerationBuffAdd; // 부가효과 가속도

    /// <summary>
    /// 부가효과 포함한 가속도
    /// </summary>
    public float accelerationBuffed
    {
        get
        {
            return acceleration + accelerationBuffAdd;
        }
    }

    public MoveType moveType = MoveType.Light;
}
